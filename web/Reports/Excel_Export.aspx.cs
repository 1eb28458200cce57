/*
 * Streams a report DataSet taken from the "Export_ExcelData" session slot back to the browser as
 * an HTML table that Excel opens as an .xls download. Page_Load reads the report name, date range
 * and two option numbers from the query string into fields, then hands the DataSet to
 * ExportToExcel. ExportToExcel first lets RemoveUnwantedFields drop or rename columns, then writes
 * in a fixed order: styled HTML head, optional organisation and title rows, one header row, and
 * one row per data row. GetColspanValue sizes the title rows, GenerateExcelHeaders turns column
 * names into captions, and subTotalBind writes per-employee summary rows for Monthly Attendance.
 * Response.End closes the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using DevExpress.Web;
using System.Drawing.Imaging;
using System.Data.OleDb;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Base;


public partial class Reports_Excel_Export : BasePage
{
    /// <summary>
    /// Report data access object; in the code below it is used only to fetch the organisation
    /// header line for the current parent level.
    /// </summary>
    private GetReports rptEmp = new GetReports();
    /// <summary>
    /// Raw report name from the query string. ExportToExcel receives a copy as rptName and may
    /// rename that copy for display, but the header-column skip switch still tests this unrenamed
    /// field.
    /// </summary>
    string ReportName = string.Empty;
    string frmDate = string.Empty;
    string toDate = string.Empty;
    /// <summary>
    /// Chooses the data table: 0 exports Tables[0], any other value exports Tables[1]. For Canteen
    /// it also picks between the detail (0) and summary (1) layouts.
    /// </summary>
    private int rptoption;
    /// <summary>
    /// Extra report variant number; only the Monthly Attendance column limit reads it, where the
    /// value 1 turns that limit off.
    /// </summary>
    private int reportType;
    /// <summary>
    /// Label controls whose Text becomes header captions for the overtime, allowance and special OT
    /// columns, so changing a label's text changes the exported column title.
    /// </summary>
    protected Label HRSOT;
    protected Label OFFOT;
    protected Label HOLOT;
    protected Label ACTHRSOT;
    protected Label ACTOFFOT;
    protected Label ACTHOLOT;
    protected Label SPEC_NormOT1;
    protected Label Modified_Spec_NormOTHrs1;
    protected Label SPEC_NormOT2;
    protected Label Modified_Spec_NormOTHrs2;
    protected Label SPEC_OffOT1;
    protected Label Modified_Spec_OffOTHrs1;
    protected Label SPEC_OffOT2;
    protected Label Modified_Spec_OffOTHrs2;
    protected Label SPEC_HOLOT1;
    protected Label Modified_Spec_HolOTHrs1;
    protected Label SPEC_HOLOT2;
    protected Label Modified_Spec_HolOTHrs2;
    protected Label lblshift;
    protected Label lblshiftModified;
    protected Label lblfood;
    protected Label lblfoodModified;
    protected Label lblmeal;
    protected Label lblmealModified;
    protected Label lblSH;
    protected Label lblSHmodified;
    protected Label lblmonthlyCount;
    /// <summary>
    /// Its Text must equal "1" for per-employee subtotal rows to be written in the Monthly
    /// Attendance export; any other text leaves them out.
    /// </summary>
    protected Label IsSubTot_Rqurd;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Collects the export parameters, then exports only when the session holds a DataSet. A
    /// request without one writes nothing from this method, so the page renders normally.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Getting passing parameters from the URL 
        if (Request.QueryString["ReportName"] != null)
        {
            // Parameters that are absent keep their defaults: an empty string for the names and
            // dates, 0 for the two option numbers.
            ReportName = Convert.ToString(Request.QueryString["ReportName"]);
        }
        if (Request.QueryString["FrmDate"] != null)
        {
            frmDate = Convert.ToString(Request.QueryString["FrmDate"]);
        }
        if (Request.QueryString["toDate"] != null)
        {
            toDate = Convert.ToString(Request.QueryString["toDate"]);



        }
        if (Request.QueryString["rptoption"] != null)
        {
            // Convert.ToInt32 throws on a value that is not a whole number. This happens before
            // the try block, so such an exception is not routed to Message.
            rptoption = Convert.ToInt32(Request.QueryString["rptoption"]);
        }
        if (Request.QueryString["reportType"] != null)
        {
            reportType = Convert.ToInt32(Request.QueryString["reportType"]);
        }

        // The DataSet must have been placed in session under this key before the browser is sent
        // here.
        if (Session["Export_ExcelData"] != null)
        {
            try
            {
                // The slot is cleared before exporting, so reloading or revisiting the page finds
                // nothing and does not produce the same file a second time.
                DataSet dsExport = (DataSet)Session["Export_ExcelData"];
                Session["Export_ExcelData"] = null;
                // ReportName is passed as the report name, while rptoption and reportType reach
                // ExportToExcel through the fields set above.
                ExportToExcel(dsExport, ReportName, frmDate, toDate);
            }
            catch (Exception ex)
            {
                // Any exception raised while building the file is passed to Message as its full
                // text rather than propagated.
                Message(ex.ToString());
            }
        }
    }

    /// <summary>
    /// Builds the entire response. Steps: strip or rename columns; choose the data table and the
    /// OverTimeSanction flag table; set the file name and the title width; send download headers
    /// and the styled head; write optional title rows, then the header row, then the data rows with
    /// optional subtotals; end the response. rptName may be renamed partway through, and every test
    /// after that point sees the display form.
    /// </summary>
    public void ExportToExcel(DataSet dsData, string rptName, string frmDate, string toDate)
    {
        // Preparing data for export 
        dsData = RemoveUnwantedFields(rptName, dsData);

        // CSS For Excel Format 
        string str = "";
        // The Excel namespace on the root element lets Excel read the x: attributes and the
        // worksheet XML block below.
        str = "<HTML xmlns:x='urn:schemas-microsoft-com:office:excel'>";



        // The style block sits inside an HTML comment so browsers ignore it while Excel still
        // reads the mso- properties.
        str += "<HEAD><meta charset='utf-8'><style type=\"text/css\">  <!--table";
        // Excel print settings: the page header fields and landscape orientation.
        str += "  @page {mso-header-data:'&CMultiplication Table\\000ADate\\: &D\\000APage &P';mso-page-orientation:landscape;}";
        // Keeps a <br> inside a cell's text from splitting that text across cells when Excel reads
        // the markup.
        str += "br{mso-data-placement:same-cell;}";
        // Base cell style. The xl classes below are used this way in this method: xl65 for the
        // organisation header, xl67 for the report title, xl68 for column captions, xl69 for the
        // Sl.No. caption, and xl70 for data cells.
        str += ".style0{color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;text-decoration:none;font-family:Calibri;mso-font-charset:134;border:none;mso-protection:locked visible;mso-style-name:'Normal';mso-style-id:0;}";
        str += "td{mso-style-parent:style0;padding-top:1px;padding-right:1px;padding-left:1px;mso-ignore:padding;color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;text-decoration:none;font-family:Calibri;mso-font-charset:134;border:none;mso-protection:locked visible;}";
        str += ".xl65{mso-style-parent:style0;text-align:center;white-space:normal;font-size:14.0pt;font-weight:700;mso-generic-font-family:auto;mso-font-charset:134;border:.5pt solid windowtext;}";
        str += ".xl66{ mso - style - parent:style0; text - align:center; white - space:normal; font - size:16.0pt; mso - font - charset:134; border: .5pt solid windowtext;}";
        str += ".xl67{mso-style-parent:style0;text-align:center;white-space:normal;font-size:12.0pt;font-weight:700;mso-generic-font-family:auto;mso-font-charset:134;\tborder:.5pt solid windowtext;}";
        str += ".xl68{ mso - style - parent:style0; text - align:center; white - space:normal; mso - pattern:auto none; background:#00B0F0;color:#F2F2F2;font-size:12.0pt;font-weight:700;mso-font-charset:134;border:.5pt solid windowtext;}";
        str += ".xl69{mso-style-parent:style0; text - align:center;white-space:normal;mso-pattern:autonone;background:#00B0F0;color:#F2F2F2;font-size:12.0pt;font-weight:700;mso-font-charset:134;border:.5ptsolidwindowtext;}";
        str += ".xl70{mso-style-parent:style0;white-space:normal;mso-font-charset:134;border:.5pt solid windowtext;}";
        str += ".xl71{mso-style-parent:style0;mso-number-format:'dd\\-mm\\-yyyy';white-space:normal;mso-font-charset:134;border:.5pt solid windowtext;}";
        str += "td{ mso - style - parent:style0; padding - top:1px; padding - right:1px; padding - left:1px; mso - ignore:padding; color:#000000;font-size:11.0pt;font-weight:400;font-style:normal;text-decoration:none;font-family:Calibri;mso-font-charset:134;border:none;mso-protection:locked visible;}";
        str += "--></style>";

        // Conditional Excel XML that names the single worksheet "<report name> Report" and adds
        // print settings. Only Office reads it; it has no effect in a browser.
        str += "<!--[if gte mso 9]><xml><x:ExcelWorkbook><x:ExcelWorksheets><x:ExcelWorksheet>";
        str += "<x:Name>" + rptName + " Report</x:Name><x:WorksheetOptions><x:Print><x:ValidPrinterInfo/>";
        str += "</x:Print></x:WorksheetOptions></x:ExcelWorksheet></x:ExcelWorksheets></x:ExcelWorkbook>";
        // Opens the body and a fixed-layout table with nine preset column widths. Columns past the
        // ninth have no <col> entry here.
        str += "</xml><![endif]--></HEAD><body>"
            + "<table width='868' style='width:651.00pt;border-collapse:collapse;table-layout:fixed;' border='0' cellspacing='0' cellpadding='0'>"
            + "<colgroup><col width='45' style='mso-width-source:userset;mso-width-alt:1645;'><col width='90' style='mso-width-source:userset;mso-width-alt:3291;'>"
            + "<col width='200' style='mso-width-source:userset;mso-width-alt:7314;'><col width='171' style='mso-width-source:userset;mso-width-alt:6253;'>"
            + "<col width='55' style='mso-width-source:userset;mso-width-alt:2011;'><col width='78' style='mso-width-source:userset;mso-width-alt:2852;'>"
            + "<col width='32' style='mso-width-source:userset;mso-width-alt:1170;'><col width='88' style='mso-width-source:userset;mso-width-alt:3218;'>"
            + "<col width='109' style='mso-width-source:userset;mso-width-alt:3986;'></colgroup>";

        DataTable dtData;
        // Starts out empty, so the Rows.Count checks further down see 0 for every report except
        // OverTimeSanction when it has a second table.
        DataTable dtOTDtl = new DataTable();

        // OverTimeSanction's second table holds the flags that decide which optional OT and
        // allowance columns appear. The flags are read from its first row only.
        if (rptName == "OverTimeSanction" && dsData.Tables.Count > 1)
        {
            if (dsData.Tables[1] != null)
                dtOTDtl = dsData.Tables[1];
        }


        // Any nonzero rptoption needs the DataSet to contain a second table. For OverTimeSanction
        // with rptoption 0, Tables[0] holds the data and Tables[1] holds the flags.
        if (rptoption == 0)
        {
            dtData = dsData.Tables[0];
        }
        else
        {
            dtData = dsData.Tables[1];
        }
        string FileName = string.Empty;

        // 9 is the default returned for report names GetColspanValue does not list; further down
        // it is replaced by the actual column count.
        int Colspan = GetColspanValue(rptName);


        // Canteen names its file after the layout and fixes the title width: 8 for the detail
        // layout, 6 for the summary. An rptoption other than 0 or 1 leaves FileName empty.
        if (rptName == "Canteen")
        {
            switch (rptoption)
            {
                case 0:
                    FileName = string.Format("Canteen - Occasion wise Detail Report-{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
                    Colspan = 8;
                    break;
                case 1:
                    FileName = string.Format("Canteen - Occasion wise Summary Report-{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
                    Colspan = 6;
                    break;
            }
        }
        else
        {
            // The report name goes straight into the format string, followed by "Report-" and
            // today's short date. '/' becomes '-' and all spaces are removed, so "Raw Data"
            // produces a name that starts "RawDataReport-".
            FileName = string.Format(rptName + "Report-{0:d}", DateTime.Now).Replace("/", "-").Replace(" ", "");
        }




        // The attachment disposition makes the browser download the response as <FileName>.xls
        // instead of showing it.
        string contentType = "attachment; filename=" + FileName + ".xls";
        // Clears any page output already buffered, so the file starts with the HTML head written
        // next.
        Response.ClearContent();
        Response.AddHeader("content-disposition", contentType);
        Response.ContentType = "application/vnd.ms-excel";


        Response.Write(str);


        DataTable dt = new DataTable();

        // Unlisted reports span the title over every data column plus the Sl.No. column. For
        // example, a table with 12 columns gets colspan 13. Listed reports keep their fixed width,
        // even when that width happens to differ from the column count.
        if (Colspan == 9)
            Colspan = dtData.Columns.Count + 1;
        // OverTimeSanction gets neither the organisation row nor the title row, so its Colspan of
        // 30 is never used.
        if (rptName != "OverTimeSanction")
        {
            // Convert.ToInt32 turns a missing session value into 0, which skips the organisation
            // row.
            if (Convert.ToInt32(Session["parentLevelId"]) != 0)
            {
                // Only the first cell of the first returned row is printed. An empty result skips
                // the row.
                dt = rptEmp.getHeader(Convert.ToInt32(Session["parentLevelId"]));
                if (dt.Rows.Count > 0)
                {
                    Response.Write("<tr height='28' style='height:21.00pt;'>");
                    Response.Write("<td width = '1060.47' height = '28' class='xl65' style='height:21.00pt;width:795.35pt;border-right:.5pt solid windowtext;border-bottom:.5pt solid windowtext;' colspan=" + Colspan + ">" + Convert.ToString(dt.Rows[0][0]) + "</td>");
                    Response.Write("</tr>");
                }
            }
            Response.Write("<tr height='25' style='height:19.50pt;'>");

            // Turns compact names into display text for the title. This happens after
            // RemoveUnwantedFields and GetColspanValue have already matched the raw names. For
            // example, raw "EarlyExit" matched no case in GetColspanValue and so got the
            // column-count width, while the data loop's "Early Exit" limit applies after this
            // rename.
            if (rptName == "OnDutyEntry")
                rptName = "OnDuty Entry";
            else if (rptName == "LateEntry")
                rptName = "Late Entry";
            else if (rptName == "EarlyExit")
                rptName = "Early Exit";
            else if (rptName == "ShiftNotAllocated")
                rptName = "Shift Not Allocated";

            // Title cell spanning Colspan columns. For report "Late Entry" with dates A and B, it
            // reads "Late Entry Report From - A To B". Canteen instead names its detail or summary
            // layout.
            switch (rptName)
            {
                case "Canteen":
                    if (rptoption == 0)
                        Response.Write("<td height='26' class='xl67' style='height: 19.50pt; border - right:.5pt solid windowtext; border - bottom:.5pt solid windowtext;' colspan=" + Colspan + " x:str>Canteen - Occasion wise Detail  Report From - " + frmDate + " To " + toDate + "</td>");
                    else if (rptoption == 1)
                        Response.Write("<td height='26' class='xl67' style='height: 19.50pt; border - right:.5pt solid windowtext; border - bottom:.5pt solid windowtext;' colspan=" + Colspan + " x:str>Canteen - Occasion wise Summary  Report From - " + frmDate + " To " + toDate + "</td>");
                    break;
                default:
                    Response.Write("<td height='26' class='xl67' style='height: 19.50pt; border - right:.5pt solid windowtext; border - bottom:.5pt solid windowtext;' colspan=" + Colspan + " x:str>" + rptName + " Report From - " + frmDate + " To " + toDate + "</td>");
                    break;
            }
            Response.Write("</tr>");
        }


        // Header row. Each column that is not skipped produces exactly one caption cell, and the
        // first cell is always the Sl.No. caption.
        Response.Write("<tr height='21' style='height:15.75pt;mso-height-source:userset;mso-height-alt:315;'>");

        int SLNo = 1;

        Response.Write("<td height='21' class='xl69' style='height: 15.75pt;' x:str>Sl.No.</td>");
        // Counts captions already written, not columns visited. Skipped columns `continue` before
        // the increment, so once a limit is passed, every later column is skipped as well.
        int j = 0;
        foreach (DataColumn dc in dtData.Columns)
        {
            // Tests the raw ReportName field. None of the names handled here is changed by the
            // display renaming above.
            switch (ReportName)
            {
                case "Daily Wages Penalty Summary":
                case "Daily Wages Penalty Detail":
                    // MonthNo is hidden for both penalty reports and does not count toward j.
                    if (dc.ColumnName.ToUpper() == "MONTHNO")
                        continue;
                    break;
                case "Worked Days":
                    if (dc.ColumnName.ToUpper() == "TOTAL DAYS WORKED1")
                        continue;
                    break;
                case "Monthly Attendance":
                    // With packageID "161" and reportType other than 1, only 25 captions are kept
                    // (j values 0 to 24). This matches the row loop's `i > 24` cut-off.
                    if (reportType != 1 && Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "161" && j > 24)
                        continue;
                    break;
                case "Labour - Monthly Attendance":
                    // Keeps 16 captions (j values 0 to 15). With Sl.No. added that makes 17 cells,
                    // the colspan GetColspanValue assigns to this report.
                    if (j > 15)
                        continue;
                    break;
                case "OverTimeSanction":
                    // Keeps at most 31 captions, matching the row loop's `i > 30` cut-off.
                    if (j > 30)
                        continue;
                    break;
            }
            j = j + 1;

            // The three base OT columns take their captions from labels and skip the flag switch
            // further down.
            if (rptName == "OverTimeSanction")
            {
                if (dc.ColumnName.ToUpper() == "HRSOT" || dc.ColumnName.ToUpper() == "OFFOT" || dc.ColumnName.ToUpper() == "HOLOT")
                {
                    switch (dc.ColumnName.ToUpper())
                    {
                        case "HRSOT":
                            Response.Write("<td class='xl68'>" + Convert.ToString(HRSOT.Text) + "</td>");
                            break;
                        case "OFFOT":
                            Response.Write("<td class='xl68'>" + Convert.ToString(OFFOT.Text) + "</td>");
                            break;
                        case "HOLOT":
                            Response.Write("<td class='xl68'>" + Convert.ToString(HOLOT.Text) + "</td>");
                            break;
                    }
                    continue;
                }
            }
            // Canteen columns get fixed captions here. "LEVEL NAME" and "LEVELNAME" both become
            // Department Name. All other Canteen columns go through GenerateExcelHeaders.
            if (rptName == "Canteen")
            {
                if (dc.ColumnName.ToUpper() == "PUNCHDATE" || dc.ColumnName.ToUpper() == "PUNCHTYPENAME" || dc.ColumnName.ToUpper() == "DEPTWISEPUNCHCOUNT" || dc.ColumnName.ToUpper() == "LEVEL NAME" || dc.ColumnName.ToUpper() == "LEVELNAME" || dc.ColumnName.ToUpper() == "SHIFT_SHORTNAME" || dc.ColumnName.ToUpper() == "EMPLOYEE_FIRSTNAME" || dc.ColumnName.ToUpper() == "CLK_PUNCHDATETIME" || dc.ColumnName.ToUpper() == "CLK_PUNCHTYPE" || dc.ColumnName.ToUpper() == "CLK_DATE" || dc.ColumnName.ToUpper() == "EMPLOYEE_CODE_ID")
                {
                    switch (dc.ColumnName.ToUpper())
                    {
                        case "EMPLOYEE_CODE_ID":
                            Response.Write("<td class='xl68'>Employee ID</td>");
                            break;
                        case "PUNCHDATE":
                            Response.Write("<td class='xl68'>Date</td>");
                            break;
                        case "PUNCHTYPENAME":
                            Response.Write("<td class='xl68'>Occasion Description</td>");
                            break;
                        case "DEPTWISEPUNCHCOUNT":
                            Response.Write("<td class='xl68'>No. of Employee(s)</td>");
                            break;
                        case "LEVEL NAME":
                            Response.Write("<td class='xl68'>Department Name</td>");
                            break;
                        case "LEVELNAME":
                            Response.Write("<td class='xl68'>Department Name</td>");
                            break;
                        case "SHIFT_SHORTNAME":
                            Response.Write("<td class='xl68'>Shift</td>");
                            break;
                        case "EMPLOYEE_FIRSTNAME":
                            Response.Write("<td class='xl68'>Employee Name</td>");
                            break;
                        case "CLK_PUNCHDATETIME":
                            Response.Write("<td class='xl68'>Punch Time</td>");
                            break;
                        case "CLK_PUNCHTYPE":
                            Response.Write("<td class='xl68'>Occasion</td>");
                            break;
                        case "CLK_DATE":
                            Response.Write("<td class='xl68'>Date</td>");
                            break;
                    }
                    continue;
                }
            }
            // RemoveUnwantedFields strips the in/out time columns only under the name
            // "MonthlyAttendance". Under "Monthly Attendance" those columns reach this point, and
            // for package "161" they receive numbered captions.
            if (rptName == "Monthly Attendance")
            {
                if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "161")
                {
                    if (dc.ColumnName.ToUpper() == "INTIME1" || dc.ColumnName.ToUpper() == "OUTTIME1" || dc.ColumnName.ToUpper() == "INTIME2" || dc.ColumnName.ToUpper() == "OUTTIME2" || dc.ColumnName.ToUpper() == "INTIME3" || dc.ColumnName.ToUpper() == "OUTTIME3" || dc.ColumnName.ToUpper() == "INTIME4" || dc.ColumnName.ToUpper() == "OUTTIME4" || dc.ColumnName.ToUpper() == "INTIME5" || dc.ColumnName.ToUpper() == "OUTTIME5" || dc.ColumnName.ToUpper() == "ACUTALWORKEDHOURS")
                    {
                        switch (dc.ColumnName.ToUpper())
                        {
                            case "INTIME1":
                                Response.Write("<td class='xl68'>In Time 1</td>");
                                break;
                            case "OUTTIME1":
                                Response.Write("<td class='xl68'>Out Time 1</td>");
                                break;
                            case "INTIME2":
                                Response.Write("<td class='xl68'>In Time 2</td>");
                                break;
                            case "OUTTIME2":
                                Response.Write("<td class='xl68'>Out Time 2</td>");
                                break;
                            case "INTIME3":
                                Response.Write("<td class='xl68'>In Time 3</td>");
                                break;
                            case "OUTTIME3":
                                Response.Write("<td class='xl68'>Out Time 3</td>");
                                break;
                            case "INTIME4":
                                Response.Write("<td class='xl68'>In Time 4</td>");
                                break;
                            case "OUTTIME4":
                                Response.Write("<td class='xl68'>Out Time 4</td>");
                                break;
                            case "INTIME5":
                                Response.Write("<td class='xl68'>In Time 5</td>");
                                break;
                            case "OUTTIME5":
                                Response.Write("<td class='xl68'>Out Time 5</td>");
                                break;
                            case "ACUTALWORKEDHOURS":
                                Response.Write("<td class='xl68'>Acutal Worked Hours</td>");
                                break;
                        }
                        continue;
                    }
                }
            }
            // For Over Time, HRSOT, OFFOT and HOLOT are captioned as the modified OT values, and
            // the ACT columns as the plain OT values.
            if (rptName == "Over Time")
            {
                if (dc.ColumnName.ToUpper() == "ACTHOLOT" || dc.ColumnName.ToUpper() == "ACTOFFOT" || dc.ColumnName.ToUpper() == "ACTHRSOT" || dc.ColumnName.ToUpper() == "HRSOT" || dc.ColumnName.ToUpper() == "OFFOT" || dc.ColumnName.ToUpper() == "HOLOT")
                {
                    switch (dc.ColumnName.ToUpper())
                    {
                        case "HRSOT":
                            Response.Write("<td class='xl68'>Modified Week day OT</td>");
                            break;
                        case "OFFOT":
                            Response.Write("<td class='xl68'>Modified Week Off OT</td>");
                            break;
                        case "HOLOT":
                            Response.Write("<td class='xl68'>Modified Holiday OT</td>");
                            break;
                        case "ACTHRSOT":
                            Response.Write("<td class='xl68'>Week day OT</td>");
                            break;
                        case "ACTOFFOT":
                            Response.Write("<td class='xl68'>Weekly Off OT</td>");
                            break;
                        case "ACTHOLOT":
                            Response.Write("<td class='xl68'>Holiday OT</td>");
                            break;
                    }
                    continue;
                }
            }
            // Each optional pair (the OT value and its modified value) gets a caption only when
            // its flag in the first flag row is nonzero. Names are matched case-sensitively here.
            // If the flag table has no rows, no captions are written past this point except the
            // three base OT columns above.
            if (rptName == "OverTimeSanction")
            {
                if (dtOTDtl != null && dtOTDtl.Rows.Count > 0)
                {
                    switch (dc.ColumnName)
                    {
                        case "SPEC_NormOT1":
                        case "Modified_Spec_NormOTHrs1":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["isShownSpecialOT"]) != 0)
                            {
                                // GenerateExcelHeaders supplies the caption from the matching
                                // label, so each pair's text comes from the page's labels.
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SPEC_NormOT2":
                        case "Modified_Spec_NormOTHrs2":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["NormalSPOT2"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SPEC_OffOT1":
                        case "Modified_Spec_OffOTHrs1":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["OffSPOT1"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SPEC_OffOT2":
                        case "Modified_Spec_OffOTHrs2":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["OffSPOT2"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SPEC_HOLOT1":
                        case "Modified_Spec_HolOTHrs1":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["HolidaySPOT1"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SPEC_HOLOT2":
                        case "Modified_Spec_HolOTHrs2":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["HolidaySPOT2"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "Shift_Allow":
                        case "Modified_Shift_Allow":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["ShiftAllow"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "Food_Allow":
                        case "Modified_Food_Allow":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["FoodAllow"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "Meal_Allow":
                        case "Modified_Meal_Allow":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["MealAllow"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        case "SH_Allow":
                        case "Modified_SH_Allow":
                            if (Convert.ToInt32(dtOTDtl.Rows[0]["SHAllow"]) != 0)
                            {
                                GenerateExcelHeaders(dc);
                            }
                            break;
                        default:
                            // Columns outside the optional pairs always get a caption.
                            GenerateExcelHeaders(dc);
                            break;
                    }
                }
                // No OverTimeSanction column reaches the generic call below; every one was
                // handled, or skipped, inside this block.
                continue;
            }

            // Every column not given a caption above gets one from the general name table in
            // GenerateExcelHeaders.
            GenerateExcelHeaders(dc);
        }
        Response.Write("</tr>");

        {
            // Track the employee whose rows are being written (empIdloop) and the first different
            // employee seen (empIdloopNext). The subtotal logic uses the pair to spot where one
            // employee's rows end.
            string empIdloop = "";
            string empIdloopNext = "";
            foreach (DataRow dr in dtData.Rows)
            {
                // One table row per data row. Cells are cut off by position, so the header and
                // body line up only when the hidden columns lie past the limit.
                Response.Write("<tr height='40' style='height:16.00pt;'>");
                for (int i = 0; i < dtData.Columns.Count; i++)
                {
                    // Per-report column limits on i. Each matches its colspan minus the Sl.No.
                    // cell. For example, `i > 9` keeps 10 cells, which with Sl.No. gives the 11
                    // GetColspanValue assigns to the penalty, Early Entry and Early Exit reports.
                    if (rptName == "Daily Wages Penalty Summary" && i > 9)
                        break;
                    if (rptName == "Daily Wages Penalty Detail" && i > 9)
                        break;
                    if (rptName == "Labour - Monthly Attendance" && i > 15)
                        break;
                    // "Early Exit" only matches here after the display rename of "EarlyExit".
                    if (rptName == "Early Entry" && i > 9)
                        break;
                    if (rptName == "Early Exit" && i > 9)
                        break;
                    // Worked Days and Punctuality keep 6 cells (7 with Sl.No.), Raw Data keeps 7
                    // (8), and General Monthly keeps 13 (14).
                    if (rptName == "Worked Days" && i > 5)
                        break;
                    if (rptName == "Punctuality" && i > 5)
                        break;
                    if (rptName == "General Monthly" && i > 12)
                        break;
                    if (rptName == "Monthly Attendance")
                    {
                        if (reportType != 1 && Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "161" && i > 24)
                            break;
                    }
                    if (rptName == "Raw Data" && i > 6)
                        break;
                    if (rptName == "OverTimeSanction" && i > 30)
                        break;

                    // OverTimeSanction chooses cells by position, not by name. Pairs 10-11, 12-13
                    // and so on up to 28-29 are tied to the flag columns in the same order the
                    // header switch uses. The data columns must therefore keep that order for
                    // captions and values to line up.
                    if (rptName == "OverTimeSanction")
                    {
                        if (dtOTDtl != null && dtOTDtl.Rows.Count > 0)
                        {
                            switch (i)
                            {
                                case 10:
                                case 11:
                                    // Body cells appear only when the flag equals 1, while the
                                    // header tests for nonzero. With flag values of 0 or 1, both
                                    // tests pick the same columns.
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["isShownSpecialOT"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 12:
                                case 13:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["NormalSPOT2"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 14:
                                case 15:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["OffSPOT1"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 16:
                                case 17:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["OffSPOT2"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 18:
                                case 19:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["HolidaySPOT1"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 20:
                                case 21:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["HolidaySPOT2"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 22:
                                case 23:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["ShiftAllow"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 24:
                                case 25:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["FoodAllow"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 26:
                                case 27:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["MealAllow"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;
                                case 28:
                                case 29:
                                    if (Convert.ToInt32(dtOTDtl.Rows[0]["SHAllow"]) == 1)
                                    {
                                        Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    }
                                    break;

                                default:
                                    Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                                    break;
                            }
                        }
                        // The continue skips the EMPLOYEE_ID, subtotal and Sl.No. handling below,
                        // so none of it runs for OverTimeSanction. When the flag table is empty,
                        // each row is an empty <tr>.
                        continue;
                    }

                    // The first EMPLOYEE_ID seen becomes empIdloop. A different value later is
                    // kept in empIdloopNext, and empIdloop is left alone until the subtotal for
                    // the previous employee has been written.
                    if (dtData.Columns[i].ColumnName == "EMPLOYEE_ID")
                    {
                        if (empIdloop != "" && empIdloop != dr[i].ToString())
                        {
                            empIdloopNext = dr[i].ToString();
                        }
                        else
                            empIdloop = dr[i].ToString();
                    }

                    // Subtotals need the label set to "1", the name "Monthly Attendance", and both
                    // IDs known. They come from Tables[1] of the DataSet, whichever table the rows
                    // come from.
                    if (IsSubTot_Rqurd.Text == "1")
                    {
                        if (rptName == "Monthly Attendance" && empIdloop != "" && empIdloopNext != "")
                        {
                            if (empIdloop != empIdloopNext)
                            {
                                // Writes the previous employee's summary, then makes the new
                                // employee current. When EMPLOYEE_ID is column 0, the summary
                                // fills the <tr> already opened for this row and closes it. The
                                // <tr> written next then carries the new employee's cells.
                                subTotalBind(dsData.Tables[1], empIdloop);
                                empIdloop = empIdloopNext;
                                empIdloopNext = "";
                                Response.Write("<tr>");
                            }

                        }
                    }

                    // The running serial number goes in front of the first data cell, so it lines
                    // up under the Sl.No. caption.
                    if (i == 0)
                        Response.Write("<td height='20' class='xl70' style='height: 16.00pt;' x:num>" + SLNo + "</td>");

                    // Values are written with ToString() and no formatting, so their look depends
                    // on each column's type and the server culture.
                    Response.Write("<td class='xl70'>" + dr[i].ToString() + "</td>");
                }

                // Counts rows written. After the loop, SLNo - 1 equals the number of data rows.
                SLNo++;
                Response.Write("</tr>");
            }

            // The last employee has no following ID to trigger a summary, so it is written here
            // once all rows are done. A new <tr> is opened first because every data row closed its
            // own.
            if (IsSubTot_Rqurd.Text == "1")
            {
                if (rptName == "Monthly Attendance" && SLNo - 1 == dtData.Rows.Count && empIdloop != "")
                {
                    Response.Write("<tr>");
                    subTotalBind(dsData.Tables[1], empIdloop);
                }
            }

            Response.Write("</BODY></HTML>");
            // Sends what is buffered and stops the request. Nothing written by the page afterwards
            // reaches the file.
            Response.End();
        }



    }

    /// <summary>
    /// Writes the summary row or rows for one employee. The summary table is filtered by employee
    /// ID; each matching row becomes a blank silver cell spanning 6 columns plus one silver cell
    /// spanning 12 that holds every remaining column as "label: value;". The caller must have
    /// opened a &lt;tr&gt;, and this method closes it.
    /// </summary>
    private void subTotalBind(DataTable dt, string empID)
    {
        // Single quotes in the ID are doubled so the RowFilter expression stays a valid string
        // literal. The filter stays set on the table's default view after return, and the next
        // call replaces it.
        dt.DefaultView.RowFilter = "EMPLOYEE_ID = '" + empID.Replace("'", "''") + "'";
        DataTable dts = new DataTable();
        // ToTable copies only the filtered rows into a new table, so removing EMPLOYEE_ID below
        // leaves the source table untouched.
        dts = dt.DefaultView.ToTable();

        if (dts.Columns.Contains("EMPLOYEE_ID"))
        {
            dts.Columns.Remove("EMPLOYEE_ID");
        }

        // No matching rows writes only the closing </tr>, which ends the caller's row as an empty
        // row.
        foreach (DataRow r in dts.Rows)
        {
            // The first summary row uses the <tr> the caller opened. Each later row closes the
            // previous one and opens its own.
            if (r != dts.Rows[0])
                Response.Write("</tr><tr>");
            Response.Write("<td class='xl70' colspan='6' style='background-color:silver'>" +"" + "</td>");
            string strval="";
            string concatval = "";
            // Builds the summary text across all columns. Known column names get short labels, and
            // any other column shows its own name.
            for (int j = 0; j < dts.Columns.Count; j++)
            {
                string ldrLable;
                string colname = dts.Columns[j].ColumnName;
                switch (colname)
                {
                    case "Prsnt_Days":
                        ldrLable = "P";
                        break;
                    case "Absnt_Days":
                        ldrLable = "A";
                        break;
                    case "Wkoff_Days":
                        ldrLable = "WO";
                        break;
                    case "H_Days":
                        ldrLable = "H";
                        break;
                    case "LOP_Days":
                        ldrLable = "LOP";
                        break;
                    case "Leave_Days":
                        ldrLable = "L";
                        break;
                    case "Totcalen_Days":
                        ldrLable = "CD";
                        break;
                    case "TotLate_Hours":
                        ldrLable = "Late Hours";
                        break;
                    case "TotEarlyOut_Hours":
                        ldrLable = "Early Exit Hours";
                        break;
                    case "TotOT_Hours":
                        ldrLable = "OT Hours";
                        break;
                    case "TotWrk_Hours":
                        ldrLable = "Worked Hours";
                        break;
                    default:
                        ldrLable = dts.Columns[j].ColumnName;
                        break;

                }
                    
                    // Appends one "label: value;" part. For example, Prsnt_Days 20 and Absnt_Days
                    // 2 give "P: 20;   A: 2;   ".
                    strval = concatval + ldrLable + ": " + r[j].ToString() +";   ";
                    concatval = strval;

                    // The joined text is written once, after the last column. A table with no
                    // columns besides EMPLOYEE_ID gets only the blank cell.
                    if (j == dts.Columns.Count - 1)
                    {
                        Response.Write("<td class='xl70' colspan='12' style='background-color:silver'>" + concatval + "</td>");
                    }
           
            }

        }
        // Closes the last summary row, handing a closed row back to the caller.
        Response.Write("</tr>");
    }

    /// <summary>
    /// Changes Tables[0] of the given DataSet in place, removing columns not meant for the file and
    /// renaming others to display text, then returns that same DataSet. Matching is on the raw
    /// report name, and unlisted names pass through unchanged. Every removal is guarded by
    /// Contains, so missing columns are skipped. DataColumnCollection lookups fall back to
    /// case-insensitive matching, so a name like "name" also finds "Name".
    /// </summary>
    private DataSet RemoveUnwantedFields(string rptName, DataSet dsEmp)
    {
        switch (rptName)
        {
            // Absent reports show the Name column as Department and drop Gender. This case reads
            // Tables[0] without a count check, so the DataSet must hold at least one table.
            case "Absent":
            case "Absentees":
                if (dsEmp.Tables[0].Columns.Contains("Name"))
                {
                    dsEmp.Tables[0].Columns["Name"].ColumnName = "Department";
                }
                if (dsEmp.Tables[0].Columns.Contains("Gender"))
                    dsEmp.Tables[0].Columns.Remove("Gender");
                break;

            case "Leave_Angler":
            case "Leave":
                // Leave reports change columns only when the first table has rows. An empty result
                // keeps its original column names.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("Remarks"))
                        dsEmp.Tables[0].Columns.Remove("Remarks");
                    if (dsEmp.Tables[0].Columns.Contains("display"))
                        dsEmp.Tables[0].Columns.Remove("display");
                    if (dsEmp.Tables[0].Columns.Contains("applicationDate"))
                        dsEmp.Tables[0].Columns.Remove("applicationDate");
                    if (dsEmp.Tables[0].Columns.Contains("name"))
                        dsEmp.Tables[0].Columns["name"].ColumnName = "Department Name";
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("fromDate"))
                        dsEmp.Tables[0].Columns["fromDate"].ColumnName = "From Date";
                    if (dsEmp.Tables[0].Columns.Contains("todate"))
                        dsEmp.Tables[0].Columns["todate"].ColumnName = "To Date";
                    if (dsEmp.Tables[0].Columns.Contains("NumberOfDays"))
                        dsEmp.Tables[0].Columns["NumberOfDays"].ColumnName = "Number Of Days";
                    if (dsEmp.Tables[0].Columns.Contains("leavetype"))
                        dsEmp.Tables[0].Columns["leavetype"].ColumnName = "Leave Type";
                    if (dsEmp.Tables[0].Columns.Contains("Leave_SessionFrom"))
                        dsEmp.Tables[0].Columns["Leave_SessionFrom"].ColumnName = "From Session";
                    if (dsEmp.Tables[0].Columns.Contains("Leave_SessionTo"))
                        dsEmp.Tables[0].Columns["Leave_SessionTo"].ColumnName = "To Session";
                    if (dsEmp.Tables[0].Columns.Contains("Leave_SessionTo"))
                        dsEmp.Tables[0].Columns["Leave_SessionTo"].ColumnName = "To Session";
                }
                break;

            case "MonthlyAttendance":
            case "Present":
                // DefaultView.Table is the same DataTable as Tables[0], so these removals change
                // the table that ExportToExcel later reads. This case drops the in/out times, OT,
                // lunch, break, shift and processing columns for the two listed names.
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("EARLYOUT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("EARLYOUT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LATEIN1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LATEIN1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("NORMOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("NORMOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OFFOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OFFOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("HOLOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("HOLOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Intime1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Intime1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Intime2"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Intime2");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Intime3"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Intime3");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Intime4"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Intime4");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OutTime1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OutTime1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OutTime2"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OutTime2");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OutTime3"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OutTime3");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OutTime4"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OutTime4");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OutTime5"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OutTime5");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("AcutalWorkedHours"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("AcutalWorkedHours");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Intime5"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Intime5");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("Department"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("Department");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SECONDSESSION"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SECONDSESSION");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("BREAKHOURS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("BREAKHOURS");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LUNCHHOURS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LUNCHHOURS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("BRANCHNAME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("BRANCHNAME");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_NormOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_NormOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_NormOT2"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_NormOT2");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OFFOT"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OFFOT");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_OffOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_OffOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_OffOT2"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_OffOT2");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("HOLOT"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("HOLOT");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_HOLOT1"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_HOLOT1");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SPEC_HOLOT2"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SPEC_HOLOT2");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SUPPOSEDWORKHOURS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SUPPOSEDWORKHOURS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("TOTALMINSWORKED"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("TOTALMINSWORKED");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("StatusCode"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("StatusCode");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("NORMOTMIN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("NORMOTMIN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OFFOTMIN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OFFOTMIN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("HOLOTMIN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("HOLOTMIN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LATEINMIN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LATEINMIN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("EARLYOUTMIN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("EARLYOUTMIN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("TOTDEFWORKHRS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("TOTDEFWORKHRS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("TOTSUPWORKHRS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("TOTSUPWORKHRS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OVERTIMESTATUS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OVERTIMESTATUS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("NIGHTORMORN"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("NIGHTORMORN");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LUNCHINTIME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LUNCHINTIME");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LUNCHOUTTIME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LUNCHOUTTIME");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("INNOTATION"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("INNOTATION");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OUTNOTATION"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OUTNOTATION");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SHIFT_STARTTIME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SHIFT_STARTTIME");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("SHIFT_ENDTIME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("SHIFT_ENDTIME");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("BREAKHOURSMINS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("BREAKHOURSMINS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("LUNCHHOURSMINS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("LUNCHHOURSMINS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("WEEKDAY_WORKHRS"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("WEEKDAY_WORKHRS");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("WEEKNUMBER"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("WEEKNUMBER");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("FNATTENDANCECODE"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("FNATTENDANCECODE");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("ANATTENDANCECODE"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("ANATTENDANCECODE");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("DESIGNATION"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("DESIGNATION");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("processDate"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("processDate");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("processDay"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("processDay");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("processMonth"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("processMonth");
                }
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("OVERTIME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("OVERTIME");
                }

                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("BRANCHNAME"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns["BRANCHNAME"].ColumnName = "Level";
                }
                // The FirstSession column is shown as Attendance.
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("FirstSession"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns["FirstSession"].ColumnName = "Attendance";
                }


                // NORMOT is removed last here. MonthNo is then dropped through Columns directly,
                // which acts on the same table.
                if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("NORMOT"))
                {
                    dsEmp.Tables[0].DefaultView.Table.Columns.Remove("NORMOT");
                }
                if (dsEmp.Tables[0].Columns.Contains("MonthNo"))
                    dsEmp.Tables[0].Columns.Remove("MonthNo");
                break;

            case "LateEntry":
                // Late Entry drops its ID, Gender, minutes and format columns, but only when the
                // first table has rows.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("Peocess_Rec_ID"))
                        dsEmp.Tables[0].Columns.Remove("Peocess_Rec_ID");
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("LateInMins"))
                        dsEmp.Tables[0].Columns.Remove("LateInMins");
                    if (dsEmp.Tables[0].Columns.Contains("format"))
                        dsEmp.Tables[0].Columns.Remove("format");
                }
                break;
            case "Punctuality":
                // Punctuality drops its shift, level, title and format columns, but only when the
                // first table has rows.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("shift_shortName"))
                        dsEmp.Tables[0].Columns.Remove("shift_shortName");
                    if (dsEmp.Tables[0].Columns.Contains("shift_Id"))
                        dsEmp.Tables[0].Columns.Remove("shift_Id");
                    if (dsEmp.Tables[0].Columns.Contains("Level Name"))
                        dsEmp.Tables[0].Columns.Remove("Level Name");
                    if (dsEmp.Tables[0].Columns.Contains("TitleName"))
                        dsEmp.Tables[0].Columns.Remove("TitleName");
                    if (dsEmp.Tables[0].Columns.Contains("format"))
                        dsEmp.Tables[0].Columns.Remove("format");
                }
                break;
            case "EarlyExit":
                // Early Exit drops its ID, Gender, level, format, shift and minutes columns, but
                // only when the first table has rows.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("Process_Rec_ID"))
                        dsEmp.Tables[0].Columns.Remove("Process_Rec_ID");
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("LevelId"))
                        dsEmp.Tables[0].Columns.Remove("LevelId");
                    if (dsEmp.Tables[0].Columns.Contains("format"))
                        dsEmp.Tables[0].Columns.Remove("format");
                    if (dsEmp.Tables[0].Columns.Contains("shift_id"))
                        dsEmp.Tables[0].Columns.Remove("shift_id");
                    if (dsEmp.Tables[0].Columns.Contains("EarlyOutMins"))
                        dsEmp.Tables[0].Columns.Remove("EarlyOutMins");
                }
                break;
            case "OnDutyEntry":
            case "OnDuty":

                // On Duty drops Gender and its ID, and renames the level, to-date, to-time and
                // entry-date columns for display.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("Onduty_ID"))
                        dsEmp.Tables[0].Columns.Remove("Onduty_ID");
                    if (dsEmp.Tables[0].Columns.Contains("name"))
                        dsEmp.Tables[0].Columns["name"].ColumnName = "Level Name";
                    if (dsEmp.Tables[0].Columns.Contains("Onduty_ToDate"))
                        dsEmp.Tables[0].Columns["Onduty_ToDate"].ColumnName = "Out Date";
                    if (dsEmp.Tables[0].Columns.Contains("Onduty_ToTime"))
                        dsEmp.Tables[0].Columns["Onduty_ToTime"].ColumnName = "Out Time";
                    if (dsEmp.Tables[0].Columns.Contains("Onduty_EntryDate"))
                        dsEmp.Tables[0].Columns["Onduty_EntryDate"].ColumnName = "Entry Date";
                }

                break;
            case "ShiftNotAllocated":
                // Shift Not Allocated checks the row count but not the table count, so the DataSet
                // must contain a table.
                if (dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("TotalMinsWorked"))
                        dsEmp.Tables[0].Columns.Remove("TotalMinsWorked");
                    if (dsEmp.Tables[0].Columns.Contains("TotalLessMins"))
                        dsEmp.Tables[0].Columns.Remove("TotalLessMins");
                    if (dsEmp.Tables[0].Columns.Contains("SHIFT_SHORTNAME"))
                        dsEmp.Tables[0].Columns.Remove("SHIFT_SHORTNAME");
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("TOTALMINSALLOCATED"))
                        dsEmp.Tables[0].Columns.Remove("TOTALMINSALLOCATED");
                    if (dsEmp.Tables[0].Columns.Contains("BRANCHNAME"))
                        dsEmp.Tables[0].Columns.Remove("BRANCHNAME");
                }
                break;
            case "Discrepancy":
                // Discrepancy drops the clock ID, format and Gender columns, and renames the
                // employee, time, date and level columns.
                if (dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("clk_id"))
                        dsEmp.Tables[0].Columns.Remove("clk_id");
                    if (dsEmp.Tables[0].Columns.Contains("clk_EmpId"))
                        dsEmp.Tables[0].Columns["clk_EmpId"].ColumnName = "Employee ID";
                    if (dsEmp.Tables[0].Columns.Contains("clk_InTime"))
                        dsEmp.Tables[0].Columns["clk_InTime"].ColumnName = "In Time";
                    if (dsEmp.Tables[0].Columns.Contains("clk_OutTime"))
                        dsEmp.Tables[0].Columns["clk_OutTime"].ColumnName = "Out Time";
                    if (dsEmp.Tables[0].Columns.Contains("ClockDate"))
                        dsEmp.Tables[0].Columns["ClockDate"].ColumnName = "Shift Date";
                    if (dsEmp.Tables[0].Columns.Contains("format"))
                        dsEmp.Tables[0].Columns.Remove("format");
                    if (dsEmp.Tables[0].Columns.Contains("Gender"))
                        dsEmp.Tables[0].Columns.Remove("Gender");
                    if (dsEmp.Tables[0].Columns.Contains("Level Name"))
                        dsEmp.Tables[0].Columns["Level Name"].ColumnName = "Level";
                }
                break;
            case "Attendance Summary":
                // Attendance Summary removes the same detail columns as the Monthly Attendance
                // case, through Columns directly, and only when rows exist. It then shows
                // FirstSession as Attendance.
                if (dsEmp.Tables.Count > 0 && dsEmp.Tables[0].Rows.Count > 0)
                {
                    if (dsEmp.Tables[0].Columns.Contains("EARLYOUT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("EARLYOUT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("LATEIN1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LATEIN1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("NORMOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("NORMOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OFFOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OFFOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("HOLOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("HOLOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("Intime1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Intime1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("Intime2"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Intime2");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("Intime3"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Intime3");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("Intime4"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Intime4");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OutTime1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OutTime1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OutTime2"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OutTime2");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OutTime3"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OutTime3");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OutTime4"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OutTime4");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OutTime5"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OutTime5");
                    }

                    if (dsEmp.Tables[0].Columns.Contains("AcutalWorkedHours"))
                    {
                        dsEmp.Tables[0].Columns.Remove("AcutalWorkedHours");
                    }

                    if (dsEmp.Tables[0].Columns.Contains("Intime5"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Intime5");
                    }

                    if (dsEmp.Tables[0].Columns.Contains("Department"))
                    {
                        dsEmp.Tables[0].Columns.Remove("Department");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SECONDSESSION"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SECONDSESSION");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("BREAKHOURS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("BREAKHOURS");
                    }

                    if (dsEmp.Tables[0].Columns.Contains("LUNCHHOURS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LUNCHHOURS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("BRANCHNAME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("BRANCHNAME");
                    }
                    if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("NORMOT"))
                    {
                        dsEmp.Tables[0].DefaultView.Table.Columns.Remove("NORMOT");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_NormOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_NormOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_NormOT2"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_NormOT2");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OFFOT"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OFFOT");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_OffOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_OffOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_OffOT2"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_OffOT2");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("HOLOT"))
                    {
                        dsEmp.Tables[0].Columns.Remove("HOLOT");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_HOLOT1"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_HOLOT1");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SPEC_HOLOT2"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SPEC_HOLOT2");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SUPPOSEDWORKHOURS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SUPPOSEDWORKHOURS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("TOTALMINSWORKED"))
                    {
                        dsEmp.Tables[0].Columns.Remove("TOTALMINSWORKED");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("StatusCode"))
                    {
                        dsEmp.Tables[0].Columns.Remove("StatusCode");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("NORMOTMIN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("NORMOTMIN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OFFOTMIN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OFFOTMIN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("HOLOTMIN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("HOLOTMIN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("LATEINMIN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LATEINMIN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("EARLYOUTMIN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("EARLYOUTMIN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("TOTDEFWORKHRS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("TOTDEFWORKHRS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("TOTSUPWORKHRS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("TOTSUPWORKHRS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OVERTIMESTATUS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OVERTIMESTATUS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("NIGHTORMORN"))
                    {
                        dsEmp.Tables[0].Columns.Remove("NIGHTORMORN");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("LUNCHINTIME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LUNCHINTIME");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("LUNCHOUTTIME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LUNCHOUTTIME");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("INNOTATION"))
                    {
                        dsEmp.Tables[0].Columns.Remove("INNOTATION");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OUTNOTATION"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OUTNOTATION");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SHIFT_STARTTIME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SHIFT_STARTTIME");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("SHIFT_ENDTIME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("SHIFT_ENDTIME");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("BREAKHOURSMINS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("BREAKHOURSMINS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("LUNCHHOURSMINS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("LUNCHHOURSMINS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("WEEKDAY_WORKHRS"))
                    {
                        dsEmp.Tables[0].Columns.Remove("WEEKDAY_WORKHRS");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("WEEKNUMBER"))
                    {
                        dsEmp.Tables[0].Columns.Remove("WEEKNUMBER");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("FNATTENDANCECODE"))
                    {
                        dsEmp.Tables[0].Columns.Remove("FNATTENDANCECODE");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("ANATTENDANCECODE"))
                    {
                        dsEmp.Tables[0].Columns.Remove("ANATTENDANCECODE");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("DESIGNATION"))
                    {
                        dsEmp.Tables[0].Columns.Remove("DESIGNATION");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("processDate"))
                    {
                        dsEmp.Tables[0].Columns.Remove("processDate");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("processDay"))
                    {
                        dsEmp.Tables[0].Columns.Remove("processDay");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("processMonth"))
                    {
                        dsEmp.Tables[0].Columns.Remove("processMonth");
                    }
                    if (dsEmp.Tables[0].Columns.Contains("OVERTIME"))
                    {
                        dsEmp.Tables[0].Columns.Remove("OVERTIME");
                    }

                    if (dsEmp.Tables[0].Columns.Contains("MonthNo"))
                        dsEmp.Tables[0].Columns.Remove("MonthNo");

                    if (dsEmp.Tables[0].Columns.Contains("BRANCHNAME"))
                    {
                        dsEmp.Tables[0].Columns["BRANCHNAME"].ColumnName = "Level";
                    }
                    if (dsEmp.Tables[0].DefaultView.Table.Columns.Contains("FirstSession"))
                    {
                        dsEmp.Tables[0].DefaultView.Table.Columns["FirstSession"].ColumnName = "Attendance";
                    }
                }

                break;
        }
        // Returns the same DataSet it was given, now changed. Callers see identical changes
        // whether they use the returned value or their original reference.
        return dsEmp;
    }

    /// <summary>
    /// Sets how many cells the title rows span for reports with a known layout. The default 9 marks
    /// an unlisted report; ExportToExcel replaces it with the column count plus one. Most listed
    /// widths equal the number of data cells the row loop keeps plus the Sl.No. cell.
    /// </summary>
    private static int GetColspanValue(string rptName)
    {
        int Colspan = 9;

        switch (rptName)
        {
            case "Less Hours Worked - Summary":
                Colspan = 10;
                break;
            case "All Swipes":
                // All Swipes variants use fixed widths of 17, 14 or 16, because the row loop has
                // no column limit for them.
                Colspan = 17;
                break;
            case "All Swipes First and Last Punch Details":
            case "All Swipes Report With Matched Punches":
            case "Other All Swipes Details":
                Colspan = 14;
                break;
            case "All Swipes Report Without Matched Punches":
                Colspan = 16;
                break;
            case "Labour - Monthly Attendance":
                Colspan = 17;
                break;
            case "General Monthly":
                Colspan = 14;
                break;
            case "Raw Data":
                Colspan = 8;
                break;
            case "Worked Days":
            case "Punctuality":
                Colspan = 7;
                break;
            case "Less Hours Worked - Detail":
            case "Early Exit":
            case "Early Entry":
            case "Daily Wages Penalty Detail":
            case "Daily Wages Penalty Summary":
                Colspan = 11;
                break;
            case "OverTimeSanction":
                // Only used by the title rows, which are not written for OverTimeSanction.
                Colspan = 30;
                break;
        }

        return Colspan;
    }

    /// <summary>
    /// Writes one xl68 caption cell for a data column. The column name is upper-cased and looked up
    /// among known names; several source names can share one caption. Captions for allowance,
    /// special OT and ACT columns come from label text. Names with no match are written as they
    /// stand, so new columns still get a caption.
    /// </summary>
    private void GenerateExcelHeaders(DataColumn dc)
    {

        string HeaderVal = "";

        switch (dc.ColumnName.ToUpper())
        {
            case "SHIFT_ALLOW":
                // Allowance captions come from labels, so the page must have set their text before
                // exporting.
                HeaderVal = Convert.ToString(lblshift.Text); break;
            case "FOOD_ALLOW":
                HeaderVal = Convert.ToString(lblfood.Text); break;
            case "MEAL_ALLOW":
                HeaderVal = Convert.ToString(lblmeal.Text); break;
            case "SH_ALLOW":
                HeaderVal = Convert.ToString(lblSH.Text); break;
            case "MONTH OF DEDUCTION":
                HeaderVal = "Month"; break;
            case "TOTALLATEIN":
                HeaderVal = "Late Hours"; break;
            case "TOTALEARLYOUT":
                HeaderVal = "Early Exit Hours"; break;
            case "LATEINDEDUCTION":
            case "EARLYOUTDEDUCTION":
                HeaderVal = "Deduction Wages"; break;

            case "SLNO":
                HeaderVal = " Sl.No."; break;
            case "EMPLOYEE NAME":
            case "EMPNAME":
            case "EMPLOYEENAME":
            case "EMPLOYEE_FIRSTNAME":
            case "EMPLOYEE_NAME":
                HeaderVal = "Employee Name"; break;
            case "EMPLOYEE ID":
            case "EMPLOYEE_ID":
            case "EMPLOYEE_CODE_ID":
            case "CARDNO":
            case "ONDUTY_EMPLOYEE_ID":
            case "MANUALTIMEENTRY_EMPLOYEE_ID":
                // Some captions start with a space. Together with the space written before every
                // caption, these cells begin with two spaces.
                HeaderVal = " Employee ID"; break;
            case "DESIGNATION":
            case "TITLENAME":
                HeaderVal = " Designation"; break;
            case "LEVEL NAME":
            case "BRANCHNAME":
            case "LEVELNAME":
            case "DEPTNAME":
                HeaderVal = " Level Name"; break;
            case "SHIFTOUT":
                HeaderVal = "Shift Out Time"; break;
            case "EARLYOUT":
            case "EARLYBY":
                HeaderVal = "Early by Hrs"; break;
            case "GENDER":
                HeaderVal = "Gender"; break;
            case "TOTAL DAYS WORKED":
                HeaderVal = "Total Days Worked (Present)"; break;
            case "SHIFT_SHORTNAME":
            case "SHFTSHRTNAME":
            case "SHIFT_SHARTNAME":
            case "SSN":
                HeaderVal = "Shift Timing"; break;
            case "DATE":
                HeaderVal = "Date"; break;
            case "IN READER ID":
                HeaderVal = "In ReaderID"; break;
            case "IN DATE":
            case "INDATE":
            case "MANUALTIMEENTRY_INDATE":   
                HeaderVal = "In Date"; break;
            case "IN TIME":
            case "INTIME":
            case "MANUALTIMEENTRY_INTIME":
                HeaderVal = "In Time"; break;
            case "IN PUNCH TYPE":
            case "CLK_INPUNCHTYPE":
                HeaderVal = "In Punch Type"; break;
            case "OUT PUNCH TYPE":
            case "CLK_OUTPUNCHTYPE":
                HeaderVal = "Out Punch Type"; break;
            case "OUT READER ID":
                HeaderVal = "Out ReaderID"; break;
            case "OUT DATE":
            case "MANUALTIMEENTRY_OUTDATE":
            case "OUTDATE":
            case "ONDUTY_TODATE":  
                HeaderVal = "Out Date"; break;
            case "OUT TIME":
            case "OUTTIME":
            case "ONDUTY_TOTIME":
            case "MANUALTIMEENTRY_OUTTIME":
                HeaderVal = "Out Time"; break;
            case "REMARKS":
                HeaderVal = "Remarks"; break;
            case "HRSWORK":
                HeaderVal = "Hours Worked"; break;
            case "EXCESS":
                HeaderVal = "Excess / Discrepancy Hours(hh:mm)"; break;
            case "TERMINAL_NAME":
                HeaderVal = "Terminal ID"; break;
            case "SHIFT_TOTALWORKINGHOURS":
                HeaderVal = "Defined Work Hours"; break;
            case "TOTALLESSHRS":
                HeaderVal = "Less Hours"; break;
            case "PUNCHDATE":
                HeaderVal = "Punch Date"; break;
            case "PUNCHTIME":
                HeaderVal = "Punch Time"; break;
            case "PUNCHTYPE":
                HeaderVal = "Punch Type (Value)"; break;
            case "PROCESS":
            case "ONDUTY_STATUS":
            case "MANUALTIMEENTRY_STATUS":  
            case "OVERTIMESTATUS":
                // Process, on-duty, manual-entry and overtime status columns all share the single
                // caption "Status".
                HeaderVal = "Status"; break;
            case "BREAKHOURS":
                HeaderVal = "TBH"; break;
            case "LUNCHHOURS":
                HeaderVal = "TLH"; break;

            case "OVERTIMEHOURS":
                HeaderVal = "OT"; break;
            case "LATEIN":
                HeaderVal = "Late In"; break;
            case "FIRSTSESSION":
            case "FIRST SESSION":
                HeaderVal = "First Session"; break;
            case "SECONDSESSION":
            case "SECOND SESSION":
                HeaderVal = "Second Session"; break;
            case "SHIFTIN":
                HeaderVal = "Shift Time"; break;
            case "OUTPUNCH":
            case "INPUNCH":
                HeaderVal = "Punch Type"; break;
            case "PRESENT":
                HeaderVal = "Present"; break;
            case "ABSENT":
                HeaderVal = "Absent"; break;
            case "TOTAL LATE DAYS":
                HeaderVal = "Total Late Days"; break;
            case "TOTAL LATE HOURS":
                HeaderVal = "Total Late Hours"; break;
            case "TOTAL EARLY EXIT DAYS":
                HeaderVal = "Total Early Exit Days"; break;
            case "TOTAL EARLY EXIT HOURS":
                HeaderVal = "Total Early Exit Hours"; break;
            case "TOTAL OT DAYS":
                HeaderVal = "Total OT Days"; break;
            case "TOTAL OT HOURS":
                HeaderVal = "Total OT Hours"; break;
            case "OFFOT":
                HeaderVal = "WO-OT Hours"; break;
            case "HOLOT":
                HeaderVal = "H-OT Hours"; break;
            case "NORMOT":
                HeaderVal = "WD-OT Hours"; break;
            case "NORM OT HRS":
                HeaderVal = "Norm OT Hrs"; break;
            case "WEEKOFF OT HRS":
                HeaderVal = "WeekOff OT Hrs"; break;
            case "HOLIDAY OT HRS":
                HeaderVal = "Holiday OT Hrs"; break;
            case "OTHERS":
                HeaderVal = "Others"; break;
            case "TOTAL_HOURSWORKINMINS":
                HeaderVal = "Total Hours Worked"; break;
            case "SHIFT_STARTTIME":
                HeaderVal = "Shift In Time"; break;


            case "ONDUTY_FROMDATE":
                HeaderVal = "From Date"; break;
            case "ONDUTY_FROMTIME":
                HeaderVal = "From Time"; break;
            case "ONDUTY_REASON":
            case "MANUALTIMEENTRY_REASON":
                HeaderVal = "Reason"; break;
            case "CREATED_BY":
                HeaderVal = "Created By"; break;
            case "CREATED_DATETIME":
                HeaderVal = "Created on"; break;
            case "TOTALMINSALLOCATED":
                HeaderVal = "Total Hours Allocated"; break;
            case "TOTALLESSHRSCOUNTDAYS":
                HeaderVal = "Less Hours - Days"; break;
            case "WorkingDays":
                HeaderVal = "Working Days"; break;
            case "ACTHRSOT":
                // The ACT and special OT captions depend on label text in the same way as the
                // allowances. An empty label text produces an empty caption cell, not the column
                // name.
                HeaderVal = Convert.ToString(ACTHRSOT.Text); break;
            case "HRSOT":
                HeaderVal = "Modified Week Day OT Hrs"; break;
            case "ACTOFFOT":
                HeaderVal = Convert.ToString(ACTOFFOT.Text); break;
            case "ACTHOLOT":
                HeaderVal = Convert.ToString(ACTHOLOT.Text); break;
            case "SPEC_NORMOT1":
                HeaderVal = Convert.ToString(SPEC_NormOT1.Text); break;
            case "MODIFIED_SPEC_NORMOTHRS1":
                HeaderVal = Convert.ToString(Modified_Spec_NormOTHrs1.Text); break;
            case "SPEC_NORMOT2":
                HeaderVal = Convert.ToString(SPEC_NormOT2.Text); break;
            case "MODIFIED_SPEC_NORMOTHRS2":
                HeaderVal = Convert.ToString(Modified_Spec_NormOTHrs2.Text); break;
            case "SPEC_OFFOT1":
                HeaderVal = Convert.ToString(SPEC_OffOT1.Text); break;
            case "MODIFIED_SPEC_OFFOTHRS1":
                HeaderVal = Convert.ToString(Modified_Spec_OffOTHrs1.Text); break;
            case "SPEC_OFFOT2":
                HeaderVal = Convert.ToString(SPEC_OffOT2.Text); break;
            case "MODIFIED_SPEC_OFFOTHRS2":
                HeaderVal = Convert.ToString(Modified_Spec_OffOTHrs2.Text); break;
            case "SPEC_HOLOT1":
                HeaderVal = Convert.ToString(SPEC_HOLOT1.Text); break;
            case "MODIFIED_SPEC_HOLOTHRS1":
                HeaderVal = Convert.ToString(Modified_Spec_HolOTHrs1.Text); break;
            case "SPEC_HOLOT2":
                HeaderVal = Convert.ToString(SPEC_HOLOT2.Text); break;
            case "MODIFIED_SPEC_HOLOTHRS2":
                HeaderVal = Convert.ToString(Modified_Spec_HolOTHrs2.Text); break;
            case "MODIFIED_SHIFT_ALLOW":
                HeaderVal = Convert.ToString(lblshiftModified.Text); break;
            case "MODIFIED_FOOD_ALLOW":
                HeaderVal = Convert.ToString(lblfoodModified.Text); break;
            case "MODIFIED_MEAL_ALLOW":
                HeaderVal = Convert.ToString(lblmealModified.Text); break;
            case "MODIFIED_SH_ALLOW":
                HeaderVal = Convert.ToString(lblSHmodified.Text); break;

            case "AF ATTENDANCE":
                HeaderVal = "AN Attendance"; break;

            case "HRSEXTRA":
                HeaderVal = "Extra Hours"; break;
            case "MODIFIED_BY":
                HeaderVal = "Modify By"; break;
            case "MODIFIED_DATETIME":
                HeaderVal = "Modify On"; break;
            case "NOTALLOCATEDDATES":
                HeaderVal = "Not Allocated Dates"; break;
        }


        // An empty HeaderVal means no case matched, so the raw column name is used as the caption.
        if (HeaderVal != "")
        {
            Response.Write("<td class='xl68'> " + HeaderVal + "</td>");
        }
        else
        {
            Response.Write("<td class='xl68'> " + dc.ColumnName + "</td>");
        }


    }



}
