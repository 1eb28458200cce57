// Stand-in for AjaxControlToolkit's AutoCompleteExtender, written from the project's callers (the LateInstance and
// YearClosure pages declare one): it renders nothing server-side.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control
    {
        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
