using System.Data;

/// <summary>The header table of a report.</summary>
public class HeaderInformation
{
    /// <summary>An empty "Header" table with the columns that the reports fill: Link, Hdr1, Hdr2, Address1, Address2, ReportName, FromDate, ToDate.</summary>
    public DataTable CreateHeader()
    {
        DataTable dt = new DataTable("Header");
        dt.Columns.Add("Link", typeof(int));
        foreach (string c in new[] { "Hdr1", "Hdr2", "Address1", "Address2", "ReportName", "FromDate", "ToDate" })
        {
            dt.Columns.Add(c);
        }
        return dt;
    }
}
