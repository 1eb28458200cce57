/*
 * Reads report filters from the query string and session, resolves the caller's level scope, then
 * picks a graphical report loader by the ReportName parameter. Each loader passes the shared
 * filter fields to a GetReports query. When rows come back, it puts the first cell of the first
 * result table into Returnval. For most reports Page_Load then writes that string as the whole
 * response and ends the request, so the page returns raw data rather than rendered markup. All
 * filter fields must be filled in Page_Load before a loader runs, because loaders read fields
 * rather than take parameters.
 */
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Threading;

using CrystalDecisions.CrystalReports.Engine;
using System.Web.UI.HtmlControls; 
using System.Net.Mail;
using System.Text;



public partial class Reports_GetGraphicalReportData : Base.BasePage
{
    /// <summary>
    /// Used only to convert the incoming from and to dates into the session's date format.
    /// </summary>
    cls_Common objCommon = new cls_Common();    
    ReportDocument rptDoc = new ReportDocument();
    /// <summary>
    /// Source of the level header table and of the query behind every report loader.
    /// </summary>
    GetReports rptEmp = new GetReports();
    HeaderInformation hdrTable = new HeaderInformation();
    /// <summary>
    /// Turns ParentLevelid and the session's level rights into the Level string that the loaders
    /// pass on.
    /// </summary>
    Rpt_Common rptcommon = new Rpt_Common();
    EmailConfiguration objEmailConfiguration = new EmailConfiguration();

    string Level = string.Empty;
    string employeeName = string.Empty;
    string empName = string.Empty;
    string empId = string.Empty;
    string strSwipOpt = "";
    string strSwipeCard = "";
    string strMaxDeviationHrs = string.Empty;
    string strPunchType = string.Empty;
    string Gender = string.Empty;
    string ReportType = string.Empty;
    string TotalDays = string.Empty;
    string OverTimeReportType = string.Empty;
    string LeaveReportType = string.Empty;
    string SanctionType = string.Empty;
    string SummaryOrDetail = string.Empty;
    string strReportType = string.Empty;
    /// <summary>
    /// Stays "0" unless session ReportsBasedOn is present and not "False". Loaders pass it through
    /// Convert.ToInt64, so it must remain a numeric string.
    /// </summary>
    string strEmpAutoId = "0";
    DataSet dsEmp = new DataSet();
    /// <summary>
    /// Defaults to "All" and is replaced only when the query string carries punchTypeValue.
    /// </summary>
    string punchTypeValue = "All";

    /// <summary>
    /// Starts true, and each loader sets it false when its query yields no data. Only the
    /// EmployeeShiftAllocation branch reads it afterwards.
    /// </summary>
    bool blnCheckDataExits = true;

    DataSet dsLevelDetails = new DataSet();
    /// <summary>
    /// rm and ci are assigned in Page_Load before dispatch, and every loader uses them to build its
    /// localized no-record alert.
    /// </summary>
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;

    /// <summary>
    /// Holds the text that the Absentees, LateEntry, EarlyExit, EarlyEntry, Discrepancy,
    /// SummaryReport and Punctuality branches write as the entire response body. If the loader
    /// found no data, it stays empty and so does the response.
    /// </summary>
    string Returnval = "";

    /// <summary>
    /// Date format taken from session MDateFormat, applied to dtFrom and dtTo before any query uses
    /// them.
    /// </summary>
    string gstrDateFormat = "";

    protected global::System.Web.UI.HtmlControls.HtmlForm form1;

    /// <summary>
    /// Read from the query string only inside the shift-aware report branches. Otherwise it stays
    /// 0.
    /// </summary>
    int shft;
    int absentType;
    int EmployeeCategory;
    int EmployeeType;
    int NoOfDays;
    int Designation;
    int AllSwipesReportType;
    int RawDataDashboard;
    int ProcessType;

    string rptFileName;
    int ParentLevelid;
    string dtFrom;
    string dtTo;
    string UserGroupName;
    string GradeLevel;
    string ReportName;
    string Normal;
    string Status;
    string LeaveType;
    string MinWorkHours;
    string EmpStatus;
    string TableDescription;
    string Operation;
    string MonthClosureId;
    string YearSettingsId;
    string dtIntime;
    string dtOutTime;
    int chkunplan;
    int MonthlydataLoading;
    int ContAbsentDays;


    /// <summary>
    /// The order matters: base setup, then resources, then query and session parsing, then the
    /// Level override, and last the dispatch that runs a loader, so every loader sees fully parsed
    /// filters.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        System.GC.Collect();
        base.Page_Load(sender, e);

        string strSessionLanguageVariable = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The resource base name is the active language string held in session, looked up in the
        // App_GlobalResources assembly.
        rm = new System.Resources.ResourceManager(strSessionLanguageVariable, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        Level = Request.QueryString["Level"];
        employeeName = Request.QueryString["EmpName"];
        // Undoes the caller's encoding of the name: "%" becomes a space and a doubled quote
        // becomes one. For example "O''Brien%Jr" becomes "O'Brien Jr".
        employeeName = employeeName.Replace("%", " ");
        employeeName = employeeName.Replace("''", "'");

        empId = Request.QueryString["empid"];
        dtFrom = Request.QueryString["dtFrom"];
        dtTo = Request.QueryString["dtTo"];
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

        // Only non-empty dates are converted from gstrDateFormat. An empty value is passed on
        // unchanged to the query.
        if (dtFrom != string.Empty)
        {
            dtFrom = objCommon.DateConvertion(gstrDateFormat, dtFrom);
        }
        if (dtTo != string.Empty)
        {
            dtTo = objCommon.DateConvertion(gstrDateFormat, dtTo);
        }
        // Convert.ToInt32 of an absent query value returns 0, so a missing category, type or day
        // count filters as 0.
        EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"]);
        EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"]);
        ContAbsentDays = Convert.ToInt32(Request.QueryString["continueAbsentDays"]);
       


        // Both an empty and a missing ParentLevelId end as 0, since Convert.ToInt16 of a null
        // string also returns 0. Any other value must fit in a 16-bit integer.
        string temp = Convert.ToString(Request.QueryString["ParentLevelId"]);
        if (temp == "" || temp == string.Empty)
        {
            ParentLevelid = 0;
        }
        else
        {
            ParentLevelid = Convert.ToInt16(temp);
        }

        UserGroupName = Request.QueryString["UserGroupName"];
       
        GradeLevel = Request.QueryString["GradeLevel"];
       
        ReportName = Request.QueryString["ReportName"];
       
        TotalDays = Request.QueryString["TotalDays"];

        strMaxDeviationHrs = Convert.ToString(Request.QueryString["MaxDeviationHrs"]);

        strPunchType = Convert.ToString(Request.QueryString["PunchType"]);

        // absentType keeps its default 0 when the caller leaves it out.
        if (Request.QueryString["absentType"] != null)
        {
            absentType = Convert.ToInt16(Request.QueryString["absentType"]);
        }

        // With no ReportsBasedOn in session, strEmpAutoId keeps "0". "False" forces 0, and any
        // other value uses the session's EmpAutoID.
        if (Session["ReportsBasedOn"] != null)
        {
            if (Convert.ToString(Session["ReportsBasedOn"]) == "False")
            {
                strEmpAutoId = "0";
            }
            else
            {
                strEmpAutoId = Convert.ToString(Session["EmpAutoID"]);
            }
        }

        if (Request.QueryString["ProcessType"] != null)
            ProcessType = Convert.ToInt16(Request.QueryString["ProcessType"]);

        if (Request.QueryString["Planned"] != null)
        {
            chkunplan = Convert.ToInt32(Request.QueryString["Planned"]);
        }

        if (Request.QueryString["SanctionType"] != null)
        {
            SanctionType = Convert.ToString(Request.QueryString["SanctionType"]);
        }
        if (Request.QueryString["ReportType"] != null)
        {
            ReportType = Convert.ToString(Request.QueryString["ReportType"]);
        }
        if (Request.QueryString["AllSwipesReportType"] != null)
            AllSwipesReportType = Convert.ToInt32(Request.QueryString["AllSwipesReportType"]);

        if (Request.QueryString["OverTimeReportType"] != null)
        {
            OverTimeReportType = Convert.ToString(Request.QueryString["OverTimeReportType"]);
        }
        

        if (Request.QueryString["LeaveReportType"] != null)
        {
            LeaveReportType = Convert.ToString(Request.QueryString["LeaveReportType"]);
        }

        if (Request.QueryString["OutTime"] != null)
        {
            dtOutTime = Request.QueryString["OutTime"];
        }
        if (Request.QueryString["InTime"] != null)
        {
            dtIntime = Request.QueryString["InTime"];
        }
        
        Gender = Request.QueryString["Gender"];
        Designation = Convert.ToInt32(Request.QueryString["Designation"]);

        if (Request.QueryString["SwipOpt"] != null)
        {
            strSwipOpt = Convert.ToString(Request.QueryString["SwipOpt"]);
        }
        if (Request.QueryString["SwipeCard"] != null)
        {
            strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
        }
        if (Request.QueryString["MonthlydataLoadingVer"] != null)
        {
            MonthlydataLoading = Convert.ToInt32(Request.QueryString["MonthlydataLoadingVer"]);
        }
        if (Request.QueryString["punchTypeValue"] != null)
        {
            punchTypeValue = Convert.ToString(Request.QueryString["punchTypeValue"]);
        }
        if (Request.QueryString["RawDataDashboard"] != null)
        {
            RawDataDashboard = Convert.ToInt16(Request.QueryString["RawDataDashboard"]);
        }


        // Replaces whatever Level came in the query string, so loaders always filter by the node
        // list built from ParentLevelid and the session's LevelRights.
        Level = rptcommon.getNodes(Convert.ToInt16(ParentLevelid), Convert.ToString(Session["LevelRights"]));

        dsLevelDetails = rptEmp.SelectLevelDetails();

        // Aliases such as "LateEntry" and "Report_Late_Entry" share one branch. A ReportName that
        // matches no case runs no loader and writes nothing here.
        switch (ReportName)
        {
            // Unlike the other branches, this one neither writes Returnval nor ends the response.
            // Its loader only stores a header in session and may register an alert.
            case "EmployeeShiftAllocation":
                   
                   if (!IsPostBack)
                       LoadShiftNotAllocatedReport();
                   if (blnCheckDataExits == false)
                       return;
                
                break;
            case "Absentees":

                // Absentees reads shft only when no ScheduleId is given, whereas the other
                // branches read it whenever shft itself is present.
                if (Request.QueryString["ScheduleId"] == null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                
                // On the first request the loader fills Returnval, which is written out.
                // Response.End then stops the request, so no page markup follows the data.
                if (!IsPostBack)
                {
                    LoadAbsentReport();
                    Response.Write(Returnval);
                    Response.End();
                }

                break;

            case "LateEntry":
            case "Report_Late_Entry":

                if (Request.QueryString["shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                
                if (!IsPostBack)
                {
                    LoadLateEntryReport();
                    Response.Write(Returnval);
                    Response.End();
                }
                break;
            case "EarlyExit":
            case "Report_Early_Exit":

                if (Request.QueryString["shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    LoadEarlyExitReport();
                    Response.Write(Returnval);
                    Response.End();
                }

                break;

            case "EarlyEntry":
            case "Report_EarltEntry":

                if (Request.QueryString["shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                
                if (!IsPostBack)
                {
                    LoadEarlyEntryReport();
                    Response.Write(Returnval);
                    Response.End();
                }
                break;
           
            case "Discrepancy":
            case "Report_Discrepancy":

                if (Request.QueryString["shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);
                
                if (!IsPostBack)
                {
                    LoadDiscrepancyReport();
                    Response.Write(Returnval);
                    Response.End();
                }
                break;

            case "SummaryReport":
            case "Report_SummaryReport":

                // This branch reads the key spelled "Shft" instead of "shft".
                if (Request.QueryString["Shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["Shft"]);
               
                if (!IsPostBack)
                {
                    LoadSummaryReport();
                    Response.Write(Returnval);
                    Response.End();
                }


                break;
            case "Punctuality":
            case "Report_Punctuality":


                if (Request.QueryString["shft"] != null)
                    shft = Convert.ToInt32(Request.QueryString["shft"]);

                if (!IsPostBack)
                {
                    LoadPunctualityReport();
                    Response.Write(Returnval);
                    Response.End();
                }
                break;

        }
    }

    /// <summary>
    /// Stores a level header table in session, then runs the not-allocated query. An empty first
    /// result table clears blnCheckDataExits and registers the no-record alert. Returnval is never
    /// set here.
    /// </summary>
    public void LoadShiftNotAllocatedReport()
    {
        DataSet dstemp = new DataSet();
        DataTable tbl = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            // With a non-zero ParentLevelid the header comes from that level. Otherwise an empty
            // table is stored under the same session key, so the key is always present after this
            // call.
            tbl = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_ShiftNotAllocated"] = tbl;
        }
        else
        {
            Session["Ses_rptHeader_ShiftNotAllocated"] = tbl;
        }

        DataSet dsTemp = new DataSet();
        dsTemp = rptEmp.SelectNotAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType,
                    Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));

      
        // Indexes Tables[0] directly. The other loaders first look up the table named "Table" and
        // check it for null.
        if (dsTemp.Tables[0].Rows.Count <= 0)
        {
            blnCheckDataExits = false;

            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }


       
    }

  
    /// <summary>
    /// Builds Returnval from two result tables: the first cell of the first table with its last
    /// character dropped, then "~", then the first cell of the second table. For example "A,B," and
    /// "5" give "A,B~5". The literal 2 and ContAbsentDays go to the query as its last two
    /// arguments.
    /// </summary>
    public void LoadAbsentReport()
    {
        dsEmp = rptEmp.SelectAbsent(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory,
                EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, absentType, Convert.ToInt64(strEmpAutoId), 2, ContAbsentDays);

        // The null-or-empty test must come before any row is indexed. Otherwise Rows[0] below
        // would fail on an empty result.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = dsEmp.Tables[0].Rows[0][0].ToString();

        // An empty first cell is also treated as no data. This also keeps Remove(Length - 1) from
        // running on a zero-length string.
        if (Returnval == string.Empty)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }


        Returnval = Returnval.Remove(Returnval.Length - 1);

        // Needs a second result table with at least one row.
        Returnval = Returnval + "~" + Convert.ToString(dsEmp.Tables[1].Rows[0][0].ToString());

       
    }

    /// <summary>
    /// Passes MinExceptHours when the caller gives it, or an empty string when not. Also passes
    /// strEmpAutoId and a literal 0 to the late-instance query.
    /// </summary>
    public void LoadLateEntryReport()
    {
        DataSet dsTemp = new DataSet();

        string strMinExceptHrs = "";
        
        if (Request.QueryString["MinExceptHours"] != null)
            strMinExceptHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
       

        dsTemp = rptEmp.SelectLateInstanceReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType,
            Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,
            Convert.ToInt64(strEmpAutoId), 0, strMinExceptHrs);
        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        // Cleared first so that only this query's first cell becomes the response.
        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 

    }

    /// <summary>
    /// The employee id here is session EmpAutoID converted straight to Int32. The ReportsBasedOn
    /// rule that shapes strEmpAutoId does not apply to this report.
    /// </summary>
    public void LoadEarlyExitReport()
    {
        DataSet dsTemp = new DataSet();
        string strMinExceptHrs = "";

        if (Request.QueryString["MinExceptHours"] != null)
            strMinExceptHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
        
        dsTemp = rptEmp.SelectEarlyOutReportNew(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType,
            Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 0, strMinExceptHrs, Convert.ToInt32(Session["EmpAutoID"]));

        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 

    }

    /// <summary>
    /// Same flow as the early-exit loader: an optional MinExceptHours, session EmpAutoID as Int32,
    /// and the first cell of the first table as the response.
    /// </summary>
    public void LoadEarlyEntryReport()
    {
        DataSet dsTemp = new DataSet();
        string strMinExceptHrs = "";

        if (Request.QueryString["MinExceptHours"] != null)
            strMinExceptHrs = Convert.ToString(Request.QueryString["MinExceptHours"]);
        
        dsTemp = rptEmp.SelectEarlyEntryReport(empId, Level, dtFrom, dtTo, employeeName, shft, EmployeeCategory, EmployeeType,
            Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender,
            0, strMinExceptHrs, Convert.ToInt32(Session["EmpAutoID"]));

        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 

    }

   
    /// <summary>
    /// Passes no employee auto id. The two trailing literals 0, 0 go to the discrepancy query with
    /// the common filters.
    /// </summary>
    public void LoadDiscrepancyReport()
    {
        DataSet dsTemp = new DataSet();
        dsTemp = rptEmp.SelectDiscrepancy(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType,
            Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 0, 0);

        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 

    }

    /// <summary>
    /// Filters only by dtFrom, user group, parent level, shift and session EmpAutoID. dtTo and the
    /// employee, category, grade and gender filters do not reach this query.
    /// </summary>
    public void LoadSummaryReport()
    {
        DataSet dsTemp = new DataSet();
        

        dsTemp = rptEmp.SelectSummaryReport(dtFrom, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(ParentLevelid), shft, 0, Convert.ToInt32(Session["EmpAutoID"]));

        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 
    }

    /// <summary>
    /// Uses strEmpAutoId, so ReportsBasedOn governs it as in the late-entry and absentee reports. A
    /// trailing literal 0 follows it.
    /// </summary>
    public void LoadPunctualityReport()
    {
        DataSet dsTemp = new DataSet();
        dsTemp = rptEmp.SelectPunctuality(dtFrom, dtTo, empId, shft, employeeName, Level, EmployeeCategory, EmployeeType,
            Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId), 0);

        if (dsTemp.Tables["Table"] == null || dsTemp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            string strScript = "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_Thereisnorecord", ci) + "');";
            strScript = strScript + "</script>";
            Page.RegisterStartupScript("DisplayMessage", strScript);
            return;
        }

        Returnval = "";
        Returnval = dsTemp.Tables[0].Rows[0][0].ToString(); 
    }

  
}
