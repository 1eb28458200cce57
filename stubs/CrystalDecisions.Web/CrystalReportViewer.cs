// Stand-in for SAP Crystal Reports' CrystalDecisions.Web viewer control, written from the project's callers
// (TA_UI_Report_ReportViewer.aspx markup and the Reports_ReportViewer pieces): it renders the tables and parameter values
// of the ReportDocument given as ReportSource as HTML tables. Only the members they use.
using System.Web.UI;
using System.Web.UI.WebControls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Web
{
    public enum ToolPanelViewType
    {
        None
    }

    [ToolboxData("<{0}:CrystalReportViewer runat=server></{0}:CrystalReportViewer>")]
    public class CrystalReportViewer : WebControl
    {
        ParameterFields parameterFieldInfo = new ParameterFields();

        public CrystalReportViewer() : base(HtmlTextWriterTag.Div)
        {
        }

        public bool AutoDataBind { get; set; }
        public ToolPanelViewType ToolPanelView { get; set; }

        // Kept for this request only, as the callers set it on every load.
        public object ReportSource { get; set; }

        public ParameterFields ParameterFieldInfo
        {
            get { return parameterFieldInfo; }
            set { parameterFieldInfo = value ?? new ParameterFields(); }
        }

        /// <summary>
        /// Renders only HTML tables, not the Crystal Reports viewer's paged report and toolbar.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            ReportDocument doc = ReportSource as ReportDocument;
            if (doc != null)
                doc.WriteHtml(writer, parameterFieldInfo);
        }
    }
}
