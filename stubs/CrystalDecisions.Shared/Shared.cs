// Stand-in for SAP Crystal Reports' CrystalDecisions.Shared, written from the project's callers (the
// Reports_ReportViewer pieces): parameter fields and values, export formats, paper sizes. Only the members they use.
using System.Collections.Generic;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType
    {
        NoFormat, WordForWindows, Excel, PortableDocFormat
    }

    public enum PaperSize
    {
        DefaultPaperSize = 0, PaperCsheet = 24, PaperA3 = 8, PaperA4 = 9
    }

    public abstract class ParameterValue
    {
    }

    public class ParameterDiscreteValue : ParameterValue
    {
        public object Value { get; set; }
    }

    public class ParameterValues : List<ParameterValue>
    {
    }

    public class ParameterField
    {
        public ParameterField()
        {
            CurrentValues = new ParameterValues();
        }

        public string Name { get; set; }
        public ParameterValues CurrentValues { get; set; }
    }

    public class ParameterFields : List<ParameterField>
    {
    }
}
