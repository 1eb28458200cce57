/*
 * Builds the data behind a set of attendance, payroll, payslip, leave and deviation reports. Each
 * Load method either fetches a DataSet through rptEmp or reuses one already cached in Session, and
 * stops with a "no record" message and blnCheckDataExits = false when nothing comes back.
 * Otherwise it fills the page's dtHdr, dtSource, rptHeader and rptFileName state and copies it
 * into report-specific Session keys for the viewer to read. Some methods take their header row
 * from GetReportHeader and others build it from hdrTable.CreateHeader. TempShiftAllocation instead
 * pivots shift ids into a month grid of shift short names.
 */
using System;
using System.IO;
using System.Data;
using System.Resources;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;


public partial class Reports_ReportViewer : Base.BasePage
{
    /// <summary>
    /// Returns null when the query finds no rows or any step throws; in the throw case the
    /// exception message is also written straight to the response. The output table has the
    /// source's column count minus four columns: four identity columns, one column per day named by
    /// its number, then Gender.
    /// </summary>
    private DataTable TempShiftAllocation(string dtFrom, string dtTo, string employeeName, string levelId, string EmployeeId, int employeeCategory, int employeeType, string userGroupName, string gradeLevel, string strSwipeCard, int ParentId, int DesignationId, string Gender)
    {
        DataTable dtTemp = new DataTable();
        try
        {
            DataSet dTemp = new DataSet();
            // The user group passed on is the one held in Session, not the userGroupName argument.
            dTemp = rptEmp.SelectTempShiftAllocationReport(dtFrom, dtTo, employeeName, levelId, EmployeeId, employeeCategory, employeeType, Convert.ToString(Session["UserGroupName"]), gradeLevel, strSwipeCard, ParentId, DesignationId, Gender, 1, Convert.ToInt64(strEmpAutoId));
            if (dTemp.Tables["Table"] == null || dTemp.Tables["Table"].Rows.Count == 0)
            {
                dtTemp = null;
            }
            else
            {
                // The day, month and year of both range ends are used to blank the days before the
                // start and after the end, in the rows for the first and last month.
                int iSD, iSM, iSY, endD, endM, endY, m = 0;
                iSD = DateTime.Parse(dtFrom).Day;
                iSM = DateTime.Parse(dtFrom).Month;
                iSY = DateTime.Parse(dtFrom).Year;
                endD = DateTime.Parse(dtTo).Day;
                endM = DateTime.Parse(dtTo).Month;
                endY = DateTime.Parse(dtTo).Year;

                DataTable dtPrefix = new DataTable();
                dtPrefix = rptEmp.GetShiftShortNameWithOutTime();
                // With a 40-column source, i runs from 0 to 35. Indexes 4 to 34 become the day
                // columns "1" to "31", and index 35 becomes "Gender".
                for (int i = 0; i <= dTemp.Tables[0].Columns.Count - 5; i++)
                {
                    if (i == 0)
                        dtTemp.Columns.Add("Employee Name");
                    else if (i == 1)
                        dtTemp.Columns.Add("Employee Id");
                    else if (i == 2)
                        dtTemp.Columns.Add("Year");
                    else if (i == 3)
                        dtTemp.Columns.Add("Month");
                    else if (i == dTemp.Tables[0].Columns.Count - 5)
                        dtTemp.Columns.Add("Gender");
                    else
                        dtTemp.Columns.Add(Convert.ToString(i - 3));
                }

                // m counts the rows added so far, so m - 1 is the index of the output row matching
                // drow.
                foreach (DataRow drow in dTemp.Tables[0].Rows)
                {
                    m++;
                    dtTemp.Rows.Add();
                    for (int j = 0; j <= dTemp.Tables[0].Columns.Count - 5; j++)
                    {
                        // In the start month, the first day column jumps straight to the start
                        // day's column. With a start day of 15, j becomes 18, the column "15", so
                        // days 1 to 14 stay empty.
                        if (j == 4 && Convert.ToInt32(drow["Month"]) == iSM && Convert.ToInt32(drow["Year"]) == iSY)
                        {
                            j = iSD + 3;
                        }

                        // Day cells are translated rather than copied. The stored value is matched
                        // against every Shift_Id and replaced by its short name, and "-1" becomes
                        // the localized off label. A value with no match leaves the cell empty.
                        if (j > 3 && j < dTemp.Tables[0].Columns.Count - 5)
                        {
                            foreach (DataRow drPrefix in dtPrefix.Rows)
                            {
                                if (Convert.ToString(drow[j]) == Convert.ToString(drPrefix["Shift_Id"]))
                                    dtTemp.Rows[m - 1][j] = drPrefix["Shift_ShortName"];
                                else if (Convert.ToString(drow[j]) == "-1")
                                    dtTemp.Rows[m - 1][j] = rm.GetString("lbl_Off", ci);
                            }
                        }
                        else
                            if (j == 3)
                            {
                                // The month number is turned into an English month name whatever
                                // the page culture is, so 3 becomes "March".
                                System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.CultureInfo("en-US", true).DateTimeFormat;
                                string month = mfi.GetMonthName(Convert.ToInt32(drow[j]));
                                dtTemp.Rows[m - 1][j] = month;
                            }
                            else if (j == dTemp.Tables[0].Columns.Count - 5)
                            {
                                // Gender is read by column name, because its position in the
                                // source need not match its output position.
                                dtTemp.Rows[m - 1][j] = drow["Gender"];
                            }
                            else
                                dtTemp.Rows[m - 1][j] = drow[j];

                        // In the end month, after the end day's cell is written, j jumps to two
                        // before the Gender index. The loop's increment then lands on Gender. With
                        // an end day of 10, j = 13 jumps to 34, and 35 writes Gender.
                        if (endD + 3 == j && Convert.ToInt32(drow["Month"]) == endM && Convert.ToInt32(drow["Year"]) == endY)
                        {
                            j = dTemp.Tables[0].Columns.Count - 6;
                        }
                    }
                }
            }
        }
        catch (Exception ee)
        {
            Response.Write(ee.Message);
            dtTemp = null;
        }

        return dtTemp;
    }

    /// <summary>
    /// With a ScheduleId in the query string, the data comes from the scheduled report's saved
    /// filters rather than from the page's filter fields.
    /// </summary>
    public void LoadGeneralMonthlyAttendanceReport()
    {
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectGeneralMonthlyAttendanceReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt32(strEmpAutoId));
        }

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        else
        {
            DataSet ds = new DataSet();
            DataTable dt;
            // A non-zero ParentLevelid selects an organization header from the database; otherwise
            // an empty header table is stored, so the Session key is always set.
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_GeneralMonthlyAttendance"] = dt;
            }
            else
            {
                dt = new DataTable();
                Session["Ses_rptHeader_GeneralMonthlyAttendance"] = dt;
            }

            DataTable dtHdr1 = GetReportHeader();
            dtHdr = dtHdr1;
            dtSource = dsEmp.Tables[0];
            // The resource string holds a virtual path, which MapPath turns into the physical path
            // of the report file.
            rptFileName = Server.MapPath(rm.GetString("rptGeneralMonthlyAttendance", ci));
            Session["Ses_dtHdr_GeneralMonthlyAttendance"] = dtHdr;
            Session["Ses_dtSource_GeneralMonthlyAttendance"] = dtSource;
            Session["Ses_rptFileName_GeneralMonthlyAttendance"] = rptFileName;
        }
    }

    /// <summary>
    /// Works like the monthly attendance loader, but the report source is the result's second
    /// table.
    /// </summary>
    public void LoadPayslip()
    {
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectPayslipReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt32(strEmpAutoId));
        }
            // Only the first table is checked for rows, even though dtSource below is taken from
            // Tables[1].
            if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
            {
                blnCheckDataExits = false;
                MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
                return;
            }
            else
            {
                DataSet ds = new DataSet();
                DataTable dt;
                if (Convert.ToInt16(ParentLevelid) != 0)
                {
                    dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                    Session["Ses_rptHeader_Payslip"] = dt;
                }
                else
                {
                    dt = new DataTable();
                    Session["Ses_rptHeader_Payslip"] = dt;
                }

                DataTable dtHdr1 = GetReportHeader();
                dtHdr = dtHdr1;
                dtSource = dsEmp.Tables[1];
                rptFileName = Server.MapPath(rm.GetString("rptPayslip", ci));
                Session["Ses_dtHdr_Payslip"] = dtHdr;
                Session["Ses_dtSource_Payslip"] = dtSource;
                Session["Ses_rptFileName_Payslip"] = rptFileName;
            }
    }

    /// <summary>
    /// Builds its own one-row header instead of calling GetReportHeader, and takes its data only
    /// from a DataSet already cached in Session under "NearestShiftDetails".
    /// </summary>
    public void NearestShiftDetails()
    {
        DataTable dtHdr = new DataTable();
        dtHdr = hdrTable.CreateHeader();
        dtHdr.TableName = "Header";
        DataRow dr = dtHdr.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "Nearest Shift Report";

        // The first row of the returned table supplies the displayed from and to values in its
        // first two columns. An empty result leaves both blank.
        dtDate = rptEmp.GetDateMonth(dtFrom, dtTo);

        if (dtDate.Rows.Count > 0)
        {
            dr["FromDate"] = dtDate.Rows[0][0];
            dr["ToDate"] = dtDate.Rows[0][1];
        }
        else
        {
            dr["ToDate"] = "";
            dr["FromDate"] = "";
        }

        dtHdr.Rows.Add(dr);

        // Convert.ToString yields an empty string for a missing Session entry, so this tests
        // whether a cached DataSet exists.
        if (Convert.ToString(Session["NearestShiftDetails"]) != string.Empty)
        {
            dsEmp = (DataSet)Session["NearestShiftDetails"];

        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        DataTable rptHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_NearestShift"] = rptHeader;
        }
        else
        {
            Session["Ses_rptHeader_NearestShift"] = rptHeader;
        }

        rptFileName = Server.MapPath(rm.GetString("NearestShiftReport", ci));

        // The local dtHdr hides the page field of the same name, so it is copied into this.dtHdr
        // before being stored.
        this.dtHdr = dtHdr;
        Session["Ses_rptFileName_NearestShift"] = rptFileName;
        Session["Ses_dtHdr_NearestShift"] = this.dtHdr;
        Session["Ses_dtSource_NearestShift"] = dsEmp.Tables[0];

    }

    /// <summary>
    /// The isDetailed query value picks the detailed or the summary layout and is also passed to
    /// the query. Missing means 0; a non-numeric value makes Convert.ToInt16 throw.
    /// </summary>
    public void LoadDailyWagesPenalty()
    {
        int isDetailed = 0;

        if (Request.QueryString["isDetailed"] != null)
        {
            isDetailed = Convert.ToInt16(Request.QueryString["isDetailed"]);
        }

        // A DataSet cached in Session takes priority over a fresh database query.
        if (Convert.ToString(Session["DailyWagesPenalty"]) != "")
        {
            dsEmp = (DataSet)Session["DailyWagesPenalty"];
        }
        else
        {
            dsEmp = rptEmp.GetDailyWagesDetails(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt64(strEmpAutoId), isDetailed);
        }

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        else
        {
            DataSet ds = new DataSet();
            DataTable dt;
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_DailyWages_Welronix"] = dt;
            }
            else
            {
                dt = new DataTable();
                Session["Ses_rptHeader_DailyWages_Welronix"] = dt;
            }

            DataTable dtHdr1 = GetReportHeader();
            dtHdr = dtHdr1;
            DataTable ssrsDailyWages_Welronix = new DataTable();
            ssrsDailyWages_Welronix = dsEmp.Tables[0];

            // Only the value 1 selects the detailed layout; any other value gets the summary
            // layout.
            if (isDetailed == 1)
            {
                rptFileName = Getreportpath(rm.GetString("RptDailyWagesWelronix_Detailed", ci));
            }
            else
            {
                rptFileName = Getreportpath(rm.GetString("RptDailyWagesWelronix_Summary", ci));
            }

            // When the report file is absent, none of this report's Session keys are written. That
            // leaves blnCheckDataExits false, as on an empty result.
            if (!File.Exists(rptFileName))
            {
                blnCheckDataExits = false;
                MessagewithClose("Report file is missing");
                return;
            }

            Session["Ses_dtSource_DailyWages_Welronix"] = ssrsDailyWages_Welronix;
            Session["Ses_dtHdr_DailyWages_Welronix"] = dtHdr;
            Session["Ses_rptFileName_DailyWages_Welronix"] = rptFileName;
        }
    }

    /// <summary>
    /// Follows the same cache-or-query, header and file-existence steps as LoadDailyWagesPenalty,
    /// with one fixed report file.
    /// </summary>
    public void LoadPayrollDetails()
    {
        if (Convert.ToString(Session["PayrollDetails_Welronix"]) != "")
        {
            dsEmp = (DataSet)Session["PayrollDetails_Welronix"];
        }
        else
        {
            dsEmp = rptEmp.GetPayrollDetails(dtFrom, dtTo, employeeName, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));
        }

        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        else
        {
            DataSet ds = new DataSet();
            DataTable dt;
            if (Convert.ToInt16(ParentLevelid) != 0)
            {
                dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
                Session["Ses_rptHeader_Payroll_Welronix"] = dt;
            }
            else
            {
                dt = new DataTable();
                Session["Ses_rptHeader_Payroll_Welronix"] = dt;
            }

            DataTable dtHdr1 = GetReportHeader();
            dtHdr = dtHdr1;

            rptFileName = Getreportpath(rm.GetString("RptPayroll_Welronix", ci));

            if (!File.Exists(rptFileName))
            {
                blnCheckDataExits = false;
                MessagewithClose("Report file is missing");
                return;
            }

            Session["Ses_dtHdr_Payroll_Welronix"] = dtHdr;
            Session["Ses_rptFileName_Payroll_Welronix"] = rptFileName;
            Session["Ses_dtSource_Payroll_Welronix"] = dsEmp.Tables[0];
        }
    }

    /// <summary>
    /// The ReportType query value, defaulting to 1, is only passed to the query; the header row's
    /// Link stays 1.
    /// </summary>
    public void LoadDeviationWorkHours()
    {
        // A non-numeric ReportType makes Convert.ToInt32 throw before any header is built.
        int Link = Request.QueryString["ReportType"] == null ? 1 : Convert.ToInt32(Request.QueryString["ReportType"]);
        DataTable dtHdr = new DataTable();

        dtHdr = hdrTable.CreateHeader();
        dtHdr.TableName = "Header";
        DataRow dr = dtHdr.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "ARMIS And Cumulative Work Hours Deviation Report";
        // A blank range end shows as an empty header field. A non-blank end is parsed with the
        // current culture and shown as two-digit day, abbreviated month and four-digit year.
        if (dtFrom != "")
        {
            DateTime dtfrmDevi;
            dtfrmDevi = DateTime.Parse(dtFrom);
            dr["FromDate"] = dtfrmDevi.ToString("dd-MMM-yyyy");
        }
        else
        {
            dr["FromDate"] = "";
        }
        if (dtTo != "")
        {
            DateTime dttoDevi;
            dttoDevi = DateTime.Parse(dtTo);
            dr["ToDate"] = dttoDevi.ToString("dd-MMM-yyyy");
        }
        else
        {
            dr["ToDate"] = "";
        }
        dtHdr.Rows.Add(dr);

        // Needs Session["UserGroupName"] to be set, because ToString is called on it directly.
        dsEmp = rptEmp.SelectMonthlyDeviationHrs(empId, Level, dtFrom, dtTo, empName, EmployeeCategory, EmployeeType, Session["UserGroupName"].ToString(), Convert.ToString(Session["GradeLevel"]), strSwipeCard, Convert.ToInt32(strEmpAutoId), Link, Convert.ToInt16(ParentLevelid));
        if (dsEmp.Tables[0].Rows.Count > 0)
        {
            // When no parent level is chosen, the lowest level id from getMinLevel is used. If
            // that query returns no row or a null, the root stays 0.
            int RootLevel = Convert.ToInt32(ParentLevelid);
            if (RootLevel == 0)
            {
                DataSet dsG = new DataSet();
                dsG = rptEmp.getMinLevel();
                if (dsG.Tables[0].Rows.Count > 0)
                {
                    if (dsG.Tables[0].Rows[0]["minID"] != DBNull.Value)
                    {
                        RootLevel = Convert.ToInt16(dsG.Tables[0].Rows[0]["minID"]);
                    }
                }
            }
            // The organization header comes from the first parent level returned for the root, not
            // from ParentLevelid directly. So unlike the other loaders, this one also fetches a
            // header when ParentLevelid is 0.
            int level1 = 0;
            org_levelsEventData orgLevel = new org_levelsEventData();
            orgLevel.GetOrgParentLevels_FromID(RootLevel);
            DataSet ds1 = new DataSet();
            ds1 = orgLevel.GetOrgParentLevels();
            if (ds1.Tables[0].Rows.Count > 0)
            {
                level1 = Convert.ToInt16(ds1.Tables[0].Rows[0]["levelID"]);
            }

            DataTable rptHeader = new DataTable();
            rptHeader = rptEmp.getHeader(level1);
            this.rptHeader = rptHeader;

            this.dtHdr = dtHdr;
            // A copy is stored, so later changes to dsEmp do not reach the Session entry.
            this.dtSource = dsEmp.Tables["Table"].Copy();
            rptFileName = Server.MapPath(rm.GetString("DeviationWorkHours", ci));
            this.dtHdr = dtHdr;
            Session["Ses_rptFileName_Deviation"] = this.rptFileName;
            Session["Ses_dtHdr_Deviation"] = this.dtHdr;
            Session["Ses_dtSource_Deviation"] = this.dtSource;
            Session["Ses_rptHeader_Deviation"] = this.rptHeader;

        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
    }

    /// <summary>
    /// The header row carries fixed company and office text, and the range dates are formatted with
    /// the pattern held in Session["MDateFormat"].
    /// </summary>
    public void LoadDailyDeviationReport()
    {
        DataTable dtHdr = new DataTable();
        dtHdr = hdrTable.CreateHeader();
        dtHdr.TableName = "Header";
        DataRow dr = dtHdr.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "Briletia Laboratories Limited";
        dr["Hdr2"] = "BRILETIA";
        dr["Address1"] = "HeadOffice";
        dr["Address2"] = "Hyderabad";
        dr["ReportName"] = "Daily Minimum Work Hours Deviation Report";

        if (dtFrom != "")
        {
            DateTime dtfrmDevi;
            dtfrmDevi = DateTime.Parse(dtFrom);
            dr["FromDate"] = dtfrmDevi.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
        {
            dr["FromDate"] = "";
        }
        if (dtTo != "")
        {
            DateTime dttoDevi;
            dttoDevi = DateTime.Parse(dtTo);
            dr["ToDate"] = dttoDevi.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
        {
            dr["ToDate"] = "";
        }
        dtHdr.Rows.Add(dr);
        short size = 0;
        // A DataSet cached under "dsDailyDeviation" is reused; otherwise the report is queried
        // with size 0.
        if (Session["dsDailyDeviation"] == null)
        {
            dsEmp = rptEmp.SelectDailyDeviationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, UserGroupName, GradeLevel, strSwipeCard, Convert.ToInt64(strEmpAutoId), Convert.ToInt16(ParentLevelid), Designation, Gender, size);
        }
        else if (Session["dsDailyDeviation"] != null)
        {
            dsEmp = (DataSet)Session["dsDailyDeviation"];
        }
        else
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        int RootLevel = Convert.ToInt16(ParentLevelid);
        if (RootLevel == 0)
        {
            DataSet dsG = new DataSet();
            dsG = rptEmp.getMinLevel();
            if (dsG.Tables[0].Rows.Count > 0)
            {
                if (dsG.Tables[0].Rows[0]["minID"] != DBNull.Value)
                {
                    RootLevel = Convert.ToInt16(dsG.Tables[0].Rows[0]["minID"]);
                }
            }
        }
        org_levelsEventData orgLevel = new org_levelsEventData();
        orgLevel.GetOrgParentLevels_FromID(RootLevel);
        DataSet ds1 = new DataSet();
        ds1 = orgLevel.GetOrgParentLevels();
        int level1 = 0;
        if (ds1.Tables[0].Rows.Count > 0)
        {
            level1 = Convert.ToInt16(ds1.Tables[0].Rows[0]["levelID"]);
        }
        DataSet dt = new DataSet();
        DataTable rptHeader = new DataTable();
        // Session["reportHeader"] receives either the chosen level's header or an empty table, and
        // this.rptHeader points to the same table.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["reportHeader"] = rptHeader;
        }
        else
        {
            Session["reportHeader"] = rptHeader;
        }
        DataTable dt2 = new DataTable();
        dt2 = rptHeader;
        this.rptHeader = dt2;
        DataTable dtemp = new DataTable();
        // The rows are copied before a Link column is added, so the cached DataSet keeps its
        // original schema.
        dtemp = dsEmp.Tables["Table"].Copy();
        DataColumn dcLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
        dtemp.Columns.Add(dcLink);
        // Each source row gets Link = 1, the same value as the single header row.
        for (int i = 0; i < dtemp.Rows.Count; i++)
        {
            dtemp.Rows[i]["Link"] = 1;
        }

        // The empty check runs on the copy, after the cache or query step, so a cached DataSet
        // with no rows also ends with the "no record" message.
        if (dtemp.Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }
        else
        {
            this.dtHdr = dtHdr;
            dtSource = dtemp;
            rptFileName = Server.MapPath(rm.GetString("rptDailyDeviation", ci));

            Session["Ses_rptFileName_DailyDeviation"] = rptFileName;
            Session["Ses_dtHdr_DailyDeviation"] = this.dtHdr;
            Session["Ses_dtSource_DailyDeviation"] = dtSource;
            Session["Ses_rptHeader_DailyDeviation"] = this.rptHeader;
        }
    }
   
    /// <summary>
    /// Builds the header first, then the query's date lists are reformatted in place before the
    /// table is copied. A Link column is added, and the report file is chosen by whether any
    /// leave-type filter is set. The query result is not checked for rows.
    /// </summary>
    public void LoadLeaveAnalysisReport()
    {
        DataTable rptHeader = new DataTable();
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            rptHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_LeaveAnalysis"] = rptHeader;
        }
        else
        {
            Session["Ses_rptHeader_LeaveAnalysis"] = rptHeader;
        }

        DataTable dtHdr = new DataTable();
        dtHdr = hdrTable.CreateHeader();
        dtHdr.TableName = "Header";
        DataRow dr = dtHdr.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        // Address2 carries the Remarks text from Session, not an address.
        dr["Address2"] = Convert.ToString(Session["Remarks"]);
        dr["ReportName"] = "Leave Analysis Report";
        if (dtFrom != "")
        {
            DateTime dtfrmLeave;
            dtfrmLeave = DateTime.Parse(dtFrom);
            dr["FromDate"] = dtfrmLeave.ToString("dd-MMM-yyyy");
        }
        else
        {
            dr["FromDate"] = "";
        }
        if (dtTo != "")
        {
            DateTime dttoLeave;
            dttoLeave = DateTime.Parse(dtTo);
            dr["ToDate"] = dttoLeave.ToString("dd-MMM-yyyy");
        }
        else
        {
            dr["ToDate"] = "";
        }
        dtHdr.Rows.Add(dr);

        DataSet DSA = new DataSet();

        DSA = rptEmp.SelectLeaveAnalysis(dtFrom, dtTo, empId, employeeName, Level, UserGroupName, GradeLevel, strLeavePlanned, strLeaveWI, strLeaveWOI, Convert.ToInt64(strEmpAutoId));
        // Each list column holds comma-separated entries that are shortened per entry and joined
        // again with ", ".
        foreach (System.Data.DataRow DRow in DSA.Tables[0].Rows)
        {
            string strPermiDates = string.Empty;
            string strLeaveDates = string.Empty;
            string strNewLeaveText = string.Empty;

            if (DRow["PermiDate"] != System.DBNull.Value)
            {
                string str = DRow["PermiDate"].ToString();
                string[] strarr = str.Split(',');

                for (int i = 0; i < strarr.Length; i++)
                {
                    // Each trimmed entry is cut down to its first two characters plus everything
                    // from index 11, so "abcdefghijklmn" becomes "ablmn". An entry shorter than 11
                    // characters makes Substring throw.
                    string selText = strarr[i].Trim().Substring(0, 2) + strarr[i].Trim().Substring(11);
                    if (strPermiDates == string.Empty)
                    {
                        strPermiDates = selText;
                        DRow["PermiDate"] = strPermiDates;
                    }
                    else
                    {
                        strPermiDates = strPermiDates + ", " + selText;
                        DRow["PermiDate"] = strPermiDates;
                    }
                }
            }

            if (DRow["LeaveDate"] != System.DBNull.Value)
            {
                string str1 = DRow["LeaveDate"].ToString();
                string[] strarr1 = str1.Split(',');
                for (int i = 0; i < strarr1.Length; i++)
                {
                    string strLeaveText = string.Empty;

                    // An empty entry, such as one after a trailing comma, gives empty text. It is
                    // still appended with a ", " separator unless nothing has been collected yet.
                    if (strarr1[i] != string.Empty)
                    {
                        // The length test uses the untrimmed entry. Long entries give two leading
                        // characters, "-", the two characters at index 14, and everything from
                        // index 25. Shorter ones are cut like permission entries.
                        if (strarr1[i].Length > 20)
                        {
                            string strLeaveType1 = strarr1[i].Trim().Substring(0, 2);
                            string strLeaveType2 = strarr1[i].Trim().Substring(14, 2) + strarr1[i].Trim().Substring(25);
                            strLeaveText = strLeaveType1 + "-" + strLeaveType2;
                        }
                        else
                        {
                            strLeaveText = strarr1[i].Trim().Substring(0, 2) + strarr1[i].Trim().Substring(11);
                        }
                    }

                    if (strLeaveDates == string.Empty)
                    {
                        strLeaveDates = strLeaveText;
                        DRow["LeaveDate"] = strLeaveDates;
                    }
                    else
                    {
                        strLeaveDates = strLeaveDates + ", " + strLeaveText;
                        DRow["LeaveDate"] = strLeaveDates;
                    }
                }
            }

            if (DRow["AbsentDate"] != System.DBNull.Value)
            {
                string strAbsent = DRow["AbsentDate"].ToString();
                string[] strarr2 = strAbsent.Split(',');

                // More than 12 absences are replaced by a count. Fifteen entries become "Absent
                // Occurences : 15"; twelve or fewer stay as listed.
                if (strarr2.Length > 12)
                {
                    DRow["AbsentDate"] = "Absent Occurences : " + strarr2.Length;
                }
            }
        }

        int RootLevel = Convert.ToInt16(ParentLevelid);
        if (RootLevel == 0)
        {
            DataSet dsG = new DataSet();
            dsG = rptEmp.getMinLevel();
            if (dsG.Tables[0].Rows.Count > 0)
            {
                if (dsG.Tables[0].Rows[0]["minID"] != System.DBNull.Value)
                {
                    RootLevel = Convert.ToInt16(dsG.Tables[0].Rows[0]["minID"]);
                }
            }
        }

        org_levelsEventData orgLevel = new org_levelsEventData();
        orgLevel.GetOrgParentLevels_FromID(RootLevel);
        DataSet ds1 = new DataSet();
        ds1 = orgLevel.GetOrgParentLevels();
        int level1 = 0;
        if (ds1.Tables[0].Rows.Count > 0)
        {
            level1 = Convert.ToInt16(ds1.Tables[0].Rows[0]["levelID"]);
        }
        DataTable dtDailyDev = new DataTable();
        dtDailyDev = DSA.Tables["Table"].Copy();

        DataColumn dcLink = new DataColumn("Link", System.Type.GetType("System.Int32"));
        dtDailyDev.Columns.Add(dcLink);
        for (int i = 0; i < dtDailyDev.Rows.Count; i++)
            dtDailyDev.Rows[i]["Link"] = 1;

        Session["Ses_dtHdr_LeaveAnalysis"] = dtHdr;
        Session["Ses_dtSource_LeaveAnalysis"] = dtDailyDev;


        // The plain layout is used only when all three leave-type filters are empty; any one of
        // them set selects the _WI layout.
        if (strLeavePlanned == "" && strLeaveWI == "" && strLeaveWOI == "")
        {
            Session["Ses_rptFileName_LeaveAnalysis"] = Server.MapPath("LeaveAnalysis.rpt");
        }
        else
        {
            Session["Ses_rptFileName_LeaveAnalysis"] = Server.MapPath("LeaveAnalysis_WI.rpt");
        }
    }

    /// <summary>
    /// The header's Session entry is written before the data check, so it is set even when the
    /// method ends with the "no record" message.
    /// </summary>
    public void LoadInPunchDeviationHrs()
    {
        DataTable dtHdr = new DataTable();
        dtHdr = hdrTable.CreateHeader();
        dtHdr.TableName = "Header";
        DataRow dr = dtHdr.NewRow();
        dr["Link"] = 1;
        dr["Hdr1"] = "";
        dr["Hdr2"] = "";
        dr["Address1"] = "";
        dr["Address2"] = "";
        dr["ReportName"] = "In Punch Deviation Hours Report";

        if (dtFrom != "")
        {
            DateTime dtfrmDevi;
            dtfrmDevi = DateTime.Parse(dtFrom);
            dr["FromDate"] = dtfrmDevi.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
        {
            dr["FromDate"] = "";
        }
        if (dtTo != "")
        {
            DateTime dttoDevi;
            dttoDevi = DateTime.Parse(dtTo);
            dr["ToDate"] = dttoDevi.ToString(Convert.ToString(Session["MDateFormat"]));
        }
        else
        {
            dr["ToDate"] = "";
        }
        dtHdr.Rows.Add(dr);

        DataSet ds = new DataSet();
        DataTable dt;
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_InPunchDeviationHrs"] = dt;
        }
        else
        {
            dt = new DataTable();
            Session["Ses_rptHeader_InPunchDeviationHrs"] = dt;
        }

        // Colons in the punch-type filter are replaced with apostrophes before it is passed to the
        // query.
        DataSet dsDailyDevInPunch = rptEmp.GetFirstInPunchDifference(empId, Level, dtFrom, dtTo, employeeName, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Convert.ToInt32(strEmpAutoId), strMaxDeviationHrs, strPunchType.Replace(":", "'"), Convert.ToInt16(ParentLevelid));
        if (dsDailyDevInPunch.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }

        this.dtHdr = dtHdr;
        this.dtSource = dsDailyDevInPunch.Tables[0];
        rptFileName = Server.MapPath(rm.GetString("InPunchDeviationHrsReport", ci));
        this.dtHdr = dtHdr;
        Session["Ses_dtHdr_InPunchDeviationHrs"] = this.dtHdr;
        Session["Ses_dtSource_InPunchDeviationHrs"] = this.dtSource;
        Session["Ses_rptFileName_InPunchDeviationHrs"] = rptFileName;
    }
}
