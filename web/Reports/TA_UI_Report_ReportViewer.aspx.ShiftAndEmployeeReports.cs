/*
 * Builds the data sources for the shift, shift allocation, employee details, document expiry,
 * audit trail, month closure, year closure and permission reports on the report viewer page. Each
 * Load method queries rptEmp using filter fields that must already be set on the page, such as
 * dtFrom, dtTo, Level, empId and ParentLevelid. If nothing comes back, it sets blnCheckDataExits
 * to false, shows the "no record" message and returns early. Otherwise it stores a level header
 * table in Session, assigns dtHdr, dtSource and rptFileName, and copies those three into Session
 * under keys specific to the report. The two shift methods also merge permanent and temporary
 * shift data before the source is stored.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Net.Mail;
using System.Globalization;
using System.Resources;

public partial class Reports_ReportViewer : Base.BasePage
{
    public void LoadShiftReport()
   {

        DataSet dsTemp = new DataSet();
        // Gets the active employees for today's date, matching the page filters. Their rows are
        // the candidates checked below for a missing shift on dtFrom.
        dsTemp = rptEmp.SelectEmployeeShiftNotAlloc("", DateTime.Now.ToShortDateString(), empId, 0, employeeName, Level, EmployeeCategory, EmployeeType, "Active", Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard,Convert.ToInt16(ParentLevelid),Convert.ToInt32(Designation),Gender, Convert.ToInt64(strEmpAutoId));
        // ToTable copies only the rows the view filter lets through. Clearing the DataSet and
        // re-adding that copy leaves Tables[0] holding just the employees not marked
        // Report_Exclude.
        dsTemp.Tables[0].DefaultView.RowFilter = "Report_Exclude = False";
        DataTable dt1 = new DataTable();
        dt1 = dsTemp.Tables[0].DefaultView.ToTable();
        dsTemp.Tables.Clear();
        dsTemp.Tables.Add(dt1);
        int TotalNo=0;
        // Collects the employees with no shift on dtFrom. Its column names match the shift report
        // source, so its rows can be appended to or copied into dtShiftSource further down.
        DataTable dt = new DataTable();
        dt.TableName = "dtShiftNotAllocated";
        DataColumn colShiftId = new DataColumn("ShiftId", Type.GetType("System.Int32"));
        DataColumn colEmployeeId = new DataColumn("EmployeeId", Type.GetType("System.Int32"));
        DataColumn colEmployeeCode = new DataColumn("Employee_Code_Id");
        DataColumn colShiftShortName = new DataColumn("Shift_ShortName");
        DataColumn colEmpName = new DataColumn("empname");
        DataColumn colName = new DataColumn("name");
        DataColumn colDepartmentName = new DataColumn("TitleName");
        DataColumn colGender = new DataColumn("Gender");

        dt.Columns.Add(colShiftId);
        dt.Columns.Add(colEmployeeId);
        dt.Columns.Add(colEmployeeCode);
        dt.Columns.Add(colShiftShortName);
        dt.Columns.Add(colEmpName);
        dt.Columns.Add(colName);
        dt.Columns.Add(colDepartmentName);
        dt.Columns.Add(colGender);

        DataRow dr;
        string strFromDay;

      

        foreach (DataRow dr1 in dsTemp.Tables[0].Rows)
        {
            // Builds the per-day column name from dtFrom's day of month, so day 7 gives
            // "Day7Shift". dtFrom is parsed again on every iteration with the current culture.
            strFromDay = "Day" + DateTime.Parse(dtFrom).Day+ "Shift";
            // A count of zero for this employee, day column, year and month means no shift was
            // found, so the employee is listed as not allocated.
            TotalNo = rptEmp.SelectShiftNotAllocatedEmployees(strFromDay, Convert.ToInt32(dr1["empAutoId"]), DateTime.Parse(dtFrom).Year, DateTime.Parse(dtFrom).Month);

            if (TotalNo == 0)
            {
                dr = dt.NewRow();
                // ShiftId 0 is the same marker the permanent and temporary shift data use for "not
                // allocated".
                dr["ShiftId"] = 0;
                dr["EmployeeId"] = Convert.ToInt32(dr1["empAutoId"]);
                dr["Employee_Code_Id"] = dr1["Employee_Id"];
                // This row gets fixed English text, whereas rows that come from the shift queries
                // get the localized Report_ShiftNotAllocated string.
                dr["Shift_shortName"] = "Not Allocated";
                dr["empname"] = dr1["empname"];
                dr["name"] = dr1["name"];
                dr["TitleName"] = dr1["TitleName"];
                dr["Gender"] = dr1["Gender"];
                dr.EndEdit();
                dt.Rows.Add(dr);
            }
        }


       
        DataSet dsAttendance = new DataSet();

        // Permanent and temporary shift assignments for dtFrom, filtered the same way plus the
        // shft shift filter. Rows from both are relabelled and merged below.
        dsAttendance = rptEmp.SelectPermanentShiftReport(dtFrom, Level, empId, employeeName,
            EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid),Convert.ToInt32(Designation),Gender,shft, Convert.ToInt64(strEmpAutoId));
       
        DataSet dsAttendanceTemp = new DataSet();
        dsAttendanceTemp = rptEmp.SelectTempShiftReport(dtFrom, Level, empId, employeeName,
            EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, shft, Convert.ToInt64(strEmpAutoId));

        DataTable dtShiftHeader = new DataTable();

        // An empty table is stored when no parent level is chosen, so the session key is set in
        // both cases.
        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtShiftHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
        Session["Ses_rptHeader_Shift"] = dtShiftHeader;
        }
        else
        {
            Session["Ses_rptHeader_Shift"] = dtShiftHeader;
        }


        DataTable dtShiftSource = new DataTable();
        bool blnSkipPermanentShift = false;

        // Chooses the base source. When the permanent result has no rows but the temporary dataset
        // has tables, the permanent data is skipped. If neither the not-allocated list nor the
        // temporary rows have anything, the method stops with the no-record message. If only the
        // not-allocated list has rows, dtShiftSource stays an empty table and is replaced by dt
        // further down.
        if (dsAttendance.Tables["Table"] == null || dsAttendance.Tables["Table"].Rows.Count == 0)
        {
            if (dsAttendanceTemp != null && dsAttendanceTemp.Tables.Count != 0)
            {
                if (dt.Rows.Count == 0 && dsAttendanceTemp.Tables[0].Rows.Count == 0)
                {
                    blnCheckDataExits = false;
                    MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
                    return;
                }
                else if (dsAttendanceTemp.Tables.Count > 0 && dsAttendanceTemp.Tables[0].Rows.Count > 0)
                {
                    dtShiftSource = dsAttendanceTemp.Tables[0].Copy();
                }
                // Once this flag is set, the temporary copy (or the empty table) is the base, and
                // the permanent relabelling loop below does not run.
                blnSkipPermanentShift = true;
            }
        }

        if (!blnSkipPermanentShift)
        {
            // Works on a copy, so relabelling changes neither the dataset nor the rows the view
            // filters are applied to later.
            dtShiftSource = dsAttendance.Tables["Table"].Copy();

            foreach (DataRow dr1 in dtShiftSource.Rows)
            {
                // ShiftId -1 shows the localized Off label, and 0 shows the localized
                // not-allocated label. Other ids keep the short name returned by the query.
                if (Convert.ToInt32(dr1["ShiftId"]) == -1)
                    dr1["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                else if (Convert.ToInt32(dr1["ShiftId"]) == 0)
                    dr1["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
            }
        }


        DataTable dtTempShiftSource = new DataTable();
        // Temporary rows are copied and relabelled with the same -1 and 0 rules, so merged rows
        // show the same labels.
        if (dsAttendanceTemp.Tables["Table"] != null)
        {
            if (dsAttendanceTemp.Tables["Table"].Rows.Count != 0)
            {
                dtTempShiftSource = dsAttendanceTemp.Tables["Table"].Copy();
                foreach (DataRow dr1 in dtTempShiftSource.Rows)
                {
                    if (Convert.ToInt32(dr1["ShiftId"]) == -1)
                        dr1["Shift_ShortName"] = rm.GetString("lbl_Off", ci);
                    else if (Convert.ToInt32(dr1["ShiftId"]) == 0)
                        dr1["Shift_ShortName"] = rm.GetString("Report_ShiftNotAllocated", ci);
                }

            }
        }

      
        //update filter shift
        foreach (DataRow dr1 in dtShiftSource.Rows)
        {
            // A temporary assignment overrides the base row's shift for the same EmployeeId unless
            // its ShiftId is 0. If several temporary rows match one employee, the last one wins.
            foreach (DataRow dtSrow in dtTempShiftSource.Rows)
            {
                if (Convert.ToInt32(dtSrow["EmployeeId"]) == Convert.ToInt32(dr1["EmployeeId"]))
                {
                    if (Convert.ToInt32(dtSrow["ShiftId"]) != 0)
                    {
                        dr1["Shift_ShortName"] = dtSrow["Shift_ShortName"];
                        dr1["ShiftId"] = dtSrow["ShiftId"];
                    }
                }
            }
        }
        // Adds temporary-only employees to the source. For employee 15, the filter is
        // "EmployeeId=15", and a view count of 0 means that employee is not yet in dtShiftSource.
        foreach (DataRow dtSrow in dtTempShiftSource.Rows)
        {

            dtShiftSource.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(dtSrow["EmployeeId"]) + "";
            if (dtShiftSource.DefaultView.Count == 0)
            {
                dr = dtShiftSource.NewRow();
                dr["ShiftId"] = Convert.ToInt32(dtSrow["ShiftId"]);
                dr["EmployeeId"] = Convert.ToInt32(dtSrow["EmployeeId"]);
                dr["Employee_Code_Id"] = dtSrow["Employee_Code_Id"];
                dr["Shift_shortName"] = dtSrow["Shift_shortName"];
                dr["empname"] = dtSrow["empname"];
                dr["name"] = dtSrow["name"];
                dr["TitleName"] = dtSrow["TitleName"];
                dr["Gender"] = dtSrow["Gender"];
                dr.EndEdit();
                dtShiftSource.Rows.Add(dr);
            }
        }

        // This name is set before the fallback below, so a source copied from dt keeps the name
        // dtShiftNotAllocated instead.
        dtShiftSource.TableName = "Table";

        // With no permanent or temporary rows, the report lists only the not-allocated employees.
        // Otherwise each of them is appended with ShiftId 0 unless a row for that EmployeeId
        // already exists, for example because the employee is marked Off.
        if (dtShiftSource.Rows.Count == 0)
        {
            dtShiftSource = dt.Copy();
        }
        else
        { 
        foreach (DataRow dr1 in dt.Rows)
        {
            dtShiftSource.DefaultView.RowFilter = "EmployeeId=" + Convert.ToInt32(dr1["EmployeeId"]) + "";
            if (dtShiftSource.DefaultView.Count == 0)
            {
                dr = dtShiftSource.NewRow();
                dr["ShiftId"] = 0;
                dr["EmployeeId"] = Convert.ToInt32(dr1["EmployeeId"]);
                dr["Employee_Code_Id"] = dr1["Employee_Code_Id"];
                dr["Shift_shortName"] = "Not Allocated";
                dr["empname"] = dr1["empname"];
                dr["name"] = dr1["name"];
                dr["TitleName"] = dr1["TitleName"];
                dr["Gender"] = dr1["Gender"];
                dr.EndEdit();
                dtShiftSource.Rows.Add(dr);
            }
        }
        }

        
     

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dtShiftSource;

        // This report resolves its file through Getreportpath. The other reports here use
        // Server.MapPath.
        rptFileName = Getreportpath(rm.GetString("rptShift", ci));


        // The session keys carry the _Shift suffix, so this report's data does not overwrite
        // another report's entries.
        Session["Ses_dtHdr_Shift"] = dtHdr;
        Session["Ses_dtSource_Shift"] = dtSource;
        Session["ses_rptFileName_Shift"] = rptFileName;

       
    }

    public void LoadEmployeeShiftAllocationReport()
    {
        DataSet dsAttendance = new DataSet();
        DataTable dtTempShiftAlloc = new DataTable();

        // A ScheduleId in the query string means a scheduled run. The data comes from the stored
        // Filters, ReportName and ReportType, and dtTempShiftAlloc stays an empty table.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsAttendance = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
        
            // Package "158" uses its own allocation query. Later it also gets a report file in a
            // subfolder and a second source table stored in Session.
            if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "158")
            {
                dsAttendance = rptEmp.SelectShiftAllocationReport_Solvimex(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 0, Convert.ToInt64(strEmpAutoId));

            }
            else
            {
                dsAttendance = rptEmp.SelectShiftAllocationReport(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, 0, Convert.ToInt64(strEmpAutoId));            
            
            }
            
            //Temporary Shift
            dtTempShiftAlloc = TempShiftAllocation(dtFrom, dtTo, employeeName, Level, empId, EmployeeCategory,
                EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender);
          
        }

        DataTable dtHeader = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dtHeader = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EmployeeShiftAllocation"] = dtHeader;
        }
        else
        {
            Session["Ses_rptHeader_EmployeeShiftAllocation"] = dtHeader;
        }

        DataTable dt = new DataTable();
        bool blnOnlyTempShift = false;

        // When there are no permanent rows but there are temporary ones, the temporary table
        // becomes the source as it is, and the grid building below is skipped.
        if (dsAttendance.Tables["Table"] == null || dsAttendance.Tables["Table"].Rows.Count == 0)
        {
            if (dtTempShiftAlloc != null && dtTempShiftAlloc.Rows.Count != 0)
            {
                dt = dtTempShiftAlloc;
                blnOnlyTempShift = true;
            }
        }


        if (!blnOnlyTempShift)
        {
            // Both results being empty is the only case in which this report shows the no-record
            // message.
            if ((dsAttendance.Tables["Table"] == null || dsAttendance.Tables["Table"].Rows.Count == 0) &&
                (dtTempShiftAlloc == null || dtTempShiftAlloc.Rows.Count == 0))
            {
                blnCheckDataExits = false;
                MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
                return;
            }


            int intFromDay = 0, intFromMonth = 0, intFromYear = 0, intToMonth = 0, intToDay = 0, intToYear = 0;
            DataTable dtDate = new DataTable();
            // Row 0 holds the start of the range and row 1 the end, with year, month and day in
            // columns 0, 1 and 2. If no rows come back, all six values stay 0, so neither of the
            // day jumps below can match.
            dtDate = rptEmp.GetDateMonthYear(dtFrom, dtTo);
            if (dtDate.Rows.Count > 0)
            {
                intFromDay = Convert.ToInt32(dtDate.Rows[0][2]);
                intFromMonth = Convert.ToInt32(dtDate.Rows[0][1]);
                intFromYear = Convert.ToInt32(dtDate.Rows[0][0]);
                intToMonth = Convert.ToInt32(dtDate.Rows[1][1]);
                intToDay = Convert.ToInt32(dtDate.Rows[1][2]);
                intToYear = Convert.ToInt32(dtDate.Rows[1][0]);
            }
            int i = 0;

            DataTable dtShiftInfoWithOutTime = new DataTable();
            dtShiftInfoWithOutTime = rptEmp.GetShiftShortNameWithOutTime();

            // Output layout has four leading columns (name, id, year, month), then one column per
            // day named "1", "2" and so on, then Gender, for Columns.Count - 4 in all. For
            // example, 40 source columns give j from 0 to 35: day columns "1" to "31" at j = 4 to
            // 34, and Gender at j = 35.
            for (int j = 0; j <= (dsAttendance.Tables[0].Columns.Count) - 5; j++)
            {

                if (j == 0)
                    dt.Columns.Add("Employee Name");
                else if (j == 1)
                    dt.Columns.Add("Employee Id");
                else if (j == 2)
                    dt.Columns.Add("Year");
                else if (j == 3)
                    dt.Columns.Add("Month");
                else if (j == dsAttendance.Tables[0].Columns.Count - 5)
                    dt.Columns.Add("Gender");
                else
                    dt.Columns.Add(Convert.ToString(j - 3));

            }

            foreach (DataRow dr in dsAttendance.Tables[0].Rows)
            {
                i++;
                // i counts processed source rows, so dt.Rows[i - 1] is the row just added for dr.
                dt.Rows.Add();
                for (int j = 0; j <= (dsAttendance.Tables[0].Columns.Count) - 5; j++)
                {

                    // In the row for the start month and year, j jumps from 4 straight to the
                    // start day's column, leaving earlier days empty. With intFromDay 10, j
                    // becomes 13, which is column "10".
                    if (j == 4 && (Convert.ToInt32(dr["Month"]) == intFromMonth && Convert.ToInt32(dr["Year"]) == intFromYear))
                        j = intFromDay + 3;

                    if (j > 3 && j < (dsAttendance.Tables[0].Columns.Count - 5))
                    {
                        // Each day cell holds a shift id, which is replaced by that shift's short
                        // name. "-1" becomes the Off label. An id with no match stays empty in dt.
                        foreach (DataRow dr1 in dtShiftInfoWithOutTime.Rows)
                        {
                            if (Convert.ToString(dr[j]) == Convert.ToString(dr1["Shift_Id"]))
                            {
                                dt.Rows[i - 1][j] = dr1["Shift_ShortName"];
                            }
                            else if (Convert.ToString(dr[j]) == "-1")
                            {
                                dt.Rows[i - 1][j] = rm.GetString("lbl_Off", ci);
                            }
                        }
                    }
                    else if (j == 3)
                    {
                        // Month numbers are turned into English month names with en-US whatever ci
                        // is set to, so 3 becomes "March".
                        DateTimeFormatInfo formatInfo = new CultureInfo("en-US", true).DateTimeFormat;
                        string sMonthName = formatInfo.GetMonthName(Convert.ToInt32(dr[j]));
                        dt.Rows[i - 1][j] = sMonthName;
                    }
                    else if (j == dsAttendance.Tables[0].Columns.Count - 5)
                    {
                        // Gender is read by name, so it does not depend on which source column
                        // index holds it.
                        dt.Rows[i - 1][j] = dr["Gender"];
                    }

                    else
                    { dt.Rows[i - 1][j] = dr[j]; }

                    // In the row for the end month and year, after the end day's column j is set
                    // to Columns.Count - 6. The loop's increment then lands on the Gender column,
                    // so later days stay empty. With intToDay 20, this happens after j = 23.
                    if (intToDay + 3 == j && (Convert.ToInt32(dr["Month"]) == intToMonth && Convert.ToInt32(dr["Year"]) == intToYear))
                        j = (dsAttendance.Tables[0].Columns.Count) - 6;

                }
            }
            // Merges temporary allocations into the grid. Rows match on Employee Id, Year and
            // Month compared as strings.
            bool blnExistRow = false;
            if (dtTempShiftAlloc != null)
            {
                foreach (DataRow drTemp in dtTempShiftAlloc.Rows)
                {
                    blnExistRow = false;
                    foreach (DataRow drData in dt.Rows)
                    {
                        if (Convert.ToString(drTemp["Employee Id"]) == Convert.ToString(drData["Employee Id"]) && Convert.ToString(drTemp["Year"]) == Convert.ToString(drData["Year"]) && Convert.ToString(drTemp["Month"]) == Convert.ToString(drData["Month"]))
                        {
                            blnExistRow = true;
                            // Copies by column index, so this relies on the temporary table having
                            // the same column order as dt. Only columns after the four leading
                            // ones are copied, and only values other than "0" and the empty
                            // string.
                            for (int j = 0; j <= (dtTempShiftAlloc.Columns.Count) - 1; j++)
                            {
                                if (j > 3)
                                {
                                    if (!(Convert.ToString(drTemp[j]) == "0") && !(Convert.ToString(drTemp[j]) == ""))
                                        drData[j] = drTemp[j];
                                }
                            }

                        }


                    }
                    // A temporary row with no matching grid row is added whole through ImportRow.
                    if (!blnExistRow)
                    {
                        dt.ImportRow(drTemp);
                    }
                }
            }
        }

        dt.TableName = "Table";

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dt;


        // The report file comes from a resource key. Package "158" replaces it with the same file
        // under a subfolder.
        rptFileName = Server.MapPath(rm.GetString("shiftAllocationReport", ci));

        if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "158")
        {
            rptFileName = Server.MapPath("Solvimex/"+rm.GetString("shiftAllocationReport", ci));
        }

        Session["Ses_dtHdr_EmployeeShiftAllocation"] = dtHdr;
        Session["Ses_dtSource_EmployeeShiftAllocation"] = dtSource;
        Session["Ses_rptFileName_EmployeeShiftAllocation"] = rptFileName;

        // The second result table goes to its own session key for package "158" only.
        if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "158")
        {
            dtSourceShift = dsAttendance.Tables[1];
            Session["Ses_dtSource2_EmployeeShiftAllocationtbl2"] = dtSourceShift;
        
        }
        
       
    }

    public void LoadEmployeeDetailsReport()
    {
        // An export dataset already in Session is used instead of running a new query.
        if (Session["Export_ExcelData"] != null)
        {
            dsEmp = (DataSet)Session["Export_ExcelData"];
        }
        else
        {
            // expiryDays is 0 when the query parameter is missing, since Convert.ToString of null
            // gives "". A non-numeric value makes Convert.ToInt32 throw.
            int expiryDays = 0;
            if (Convert.ToString(Request.QueryString["expiryDays"]) != "")
            {
                expiryDays = Convert.ToInt32(Request.QueryString["expiryDays"]);
            }
            dsEmp = rptEmp.SelectEmployee(dtFrom, dtTo, empId,shft, employeeName, Level, EmployeeCategory, EmployeeType,
                EmpStatus, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipOpt, strSwipeCard, Convert.ToInt16(ParentLevelid),Convert.ToInt32(Designation),Gender,Convert.ToInt32(strEmpAutoId),expiryDays);

        }

        // The no-record check runs on the cached dataset too. So an export dataset without a
        // "Table" table, or with an empty one, also stops here.
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }


        

        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_EmployeeDetails"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_EmployeeDetails"] = dt;
        }

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        // Only the first table of the result feeds the report.
        dtSource = dsEmp.Tables[0];


        rptFileName = Server.MapPath(rm.GetString("rptEmployee", ci));

        Session["Ses_dtHdr_EmployeeDetails"] = dtHdr;
        Session["Ses_dtSource_EmployeeDetails"] = dtSource;
        Session["Ses_rptFileName_EmployeeDetails"] = rptFileName;
    }

    public void LoadDocumentExpiryReport()
    {
        // Document expiry rows are selected by date range and the usual employee filters. The flow
        // after this matches the employee details report, using the _DocumentExpiry session keys.
        dsEmp = rptEmp.SelectDocumentExpiry(dtFrom,dtTo,empId,shft, employeeName, Level, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }




        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_DocumentExpiry"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_DocumentExpiry"] = dt;
        }

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dsEmp.Tables[0];

        rptFileName = Server.MapPath(rm.GetString("rptDocExpiry", ci));

        Session["Ses_dtHdr_DocumentExpiry"] = dtHdr;
        Session["Ses_dtSource_DocumentExpiry"] = dtSource;
        Session["Ses_rptFileName_DocumentExpiry"] = rptFileName;
    }
    public void LoadAuditTrailReport()
    {

        // The audit trail is filtered only by date range, TableDescription and Operation, not by
        // the employee filters the other reports use.
        dsEmp = rptEmp.SelectAuditTrailReport(dtFrom, dtTo, TableDescription,Operation);
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }




        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_AuditTrail"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_AuditTrail"] = dt;
        }

        DataTable dtAT = new DataTable();

        // A copy is used, so the added column does not change the table held in dsEmp.
        dtAT = dsEmp.Tables["Table"].Copy();
        DataColumn colLink = new DataColumn("Link", Type.GetType("System.Int32"));
        // Every row gets the integer Link value 1, which gives the report a constant field on
        // every record.
        dtAT.Columns.Add(colLink);

        for (int a = 0; a < dtAT.Rows.Count; a++)
        {
            dtAT.Rows[a]["Link"] = 1;
        }
        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dtAT;

        rptFileName = Server.MapPath(rm.GetString("rptAuditTrail", ci));

        Session["Ses_dtHdr_AuditTrail"] = dtHdr;
        Session["Ses_dtSource_AuditTrail"] = dtSource;
        Session["Ses_rptFileName_AuditTrail"] = rptFileName;
    }

    public void LoadMonthClosureReport()
    {
        // Month closure data is selected by MonthClosureId plus the employee filters.
        dsEmp = rptEmp.SelectPayrollReport(Level, employeeName, MonthClosureId, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }




        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_MonthClosure"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_MonthClosure"] = dt;
        }

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dsEmp.Tables[0];

        // Package "156" resolves the payroll report through Getreportpath, and other packages use
        // Server.MapPath. With no packageID in Session, rptFileName is not assigned here and keeps
        // whatever value it already had.
        if (Convert.ToString(Session["packageID"]) != "")
        {
            if (Convert.ToString(Session["packageID"]) == "156")
                rptFileName = Getreportpath(rm.GetString("PayRollrpt", ci));
            else
               rptFileName = Server.MapPath(rm.GetString("PayRollrpt", ci));
        }

        Session["Ses_dtHdr_MonthClosure"] = dtHdr;
        Session["Ses_dtSource_MonthClosure"] = dtSource;
        Session["Ses_rptFileName_MonthClosure"] = rptFileName;
    }
    public void LoadYearClosureReport()
    {
        // Year closure data is selected by YearSettingsId plus the employee filters. The rest
        // follows the same single-table pattern with the _YearClosure keys.
        dsEmp = rptEmp.SelectYearClosureReport(Level, employeeName, YearSettingsId, empId, EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt32(strEmpAutoId));
        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }




        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_YearClosure"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_YearClosure"] = dt;
        }

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dsEmp.Tables[0];

        rptFileName = Server.MapPath(rm.GetString("rptYearClosure", ci));

        Session["Ses_dtHdr_YearClosure"] = dtHdr;
        Session["Ses_dtSource_YearClosure"] = dtSource;
        Session["Ses_rptFileName_YearClosure"] = rptFileName;
    }
    public void LoadPermissionReport()
    {


        // As in the allocation report, a scheduled run reads data from the stored filters.
        // Otherwise the query uses the page filters plus Status.
        if (Request.QueryString["ScheduleId"] != null)
        {
            dsEmp = rptEmp.SelectReportData(Filters, ReportName, ReportType);
        }
        else
        {
            dsEmp = rptEmp.SelectPermissionReport(dtFrom, dtTo, employeeName, Level, empId,
           EmployeeCategory, EmployeeType, Convert.ToString(Session["UserGroupName"]), GradeLevel, Status, strSwipeCard, Convert.ToInt16(ParentLevelid), Convert.ToInt32(Designation), Gender, Convert.ToInt64(strEmpAutoId));

        }




        if (dsEmp.Tables["Table"] == null || dsEmp.Tables["Table"].Rows.Count == 0)
        {
            blnCheckDataExits = false;
            MessagewithClose(rm.GetString("Alert_Thereisnorecord", ci));
            return;
        }




        DataTable dt = new DataTable();

        if (Convert.ToInt16(ParentLevelid) != 0)
        {
            dt = rptEmp.getHeader(Convert.ToInt16(ParentLevelid));
            Session["Ses_rptHeader_Permission"] = dt;
        }
        else
        {
            Session["Ses_rptHeader_Permission"] = dt;
        }

        DataTable reportHeaderTbl = GetReportHeader();

        dtHdr = reportHeaderTbl;
        dtSource = dsEmp.Tables[0];

        // The permission report's file path comes from the PermissionReport resource key, and all
        // three values are stored under the _Permission session keys.
        rptFileName = Server.MapPath(rm.GetString("PermissionReport", ci));

        Session["Ses_dtHdr_Permission"] = dtHdr;
        Session["Ses_dtSource_Permission"] = dtSource;
        Session["Ses_rptFileName_Permission"] = rptFileName;
    }
}
