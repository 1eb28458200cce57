// Stand-in for AjaxControlToolkit's AutoCompleteExtender, written from the project's callers (the LateInstance and
// YearClosure pages declare one): it accepts its markup properties and renders nothing server-side.
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : Control, IAttributeAccessor
    {
        readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        public string TargetControlID { get; set; }
        public string ServiceMethod { get; set; }
        public string ServicePath { get; set; }
        public int MinimumPrefixLength { get; set; }
        public int CompletionInterval { get; set; }
        public int CompletionSetCount { get; set; }
        public bool EnableCaching { get; set; }

        // Any other extender attribute written in markup (CSS classes, client handlers, ...).
        public string GetAttribute(string key)
        {
            string v;
            return attributes.TryGetValue(key, out v) ? v : null;
        }

        public void SetAttribute(string key, string value)
        {
            attributes[key] = value;
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
