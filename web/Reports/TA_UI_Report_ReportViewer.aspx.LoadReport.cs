/*
 * Picks a Crystal Reports layout and its data tables for the requested report name, binds them to
 * the shared report document and hands that document to the page's viewer control. LoadReport
 * first sets viewer-level date and time format parameters. It then copies the layout path and data
 * tables for that report from session entries into page fields, and finally binds those fields to
 * named tables in the loaded layout. Some report names have their own binding branch that returns
 * early; the rest go through a general path that binds Header, Table and Table_1 and adds extra
 * tables chosen by testing the layout file name. The session entries must already be stored before
 * this runs, and the report document stays open until Page_Unload closes and disposes it after
 * rendering.
 */
using System;
using System.Data;
using System.IO;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Resources;

public partial class Reports_ReportViewer : Base.BasePage
{
    #region Metheds
    /// <summary>
    /// Fills the shared report document and the viewer for the named report. The name decides which
    /// session entries are copied into the page fields and which binding branch runs. A name with
    /// no switch case leaves the fields with whatever they held on entry. Callers must have stored
    /// the layout path and tables in session under the matching keys beforehand, because no table
    /// is built here.
    /// </summary>
    public void LoadReport(string strReportName)
    {
        // Leave, UnPlanedLeaveReport and DeviationWorkHours skip this block, so their viewer keeps
        // its existing ParameterFieldInfo. Every other name gets DtFormat and TimeFormat from the
        // session on the viewer before any layout is loaded.
        if (strReportName != "Leave" && strReportName != "UnPlanedLeaveReport" && strReportName != "DeviationWorkHours")
        {
            ParameterFields objParamFields = new ParameterFields();
            ParameterField paramDateformat = new ParameterField();
            ParameterDiscreteValue dvDateformat = new ParameterDiscreteValue();
            paramDateformat.Name = "DtFormat";
            // Convert.ToString returns an empty string for a missing session entry, so the
            // parameter is given a value even when no date format was stored.
            dvDateformat.Value = Convert.ToString(Session["MDateFormat"]);
            // A discrete value must be added to CurrentValues before the field joins the
            // collection; the field name has to match a parameter defined in the layout.
            paramDateformat.CurrentValues.Add(dvDateformat);
            objParamFields.Add(paramDateformat);

            // TimeFormat is built the same way from the MTimeFormat session entry and added to the
            // same collection.
            ParameterField paramTimeformat = new ParameterField();
            ParameterDiscreteValue dvTimeformat = new ParameterDiscreteValue();
            paramTimeformat.Name = "TimeFormat";
            dvTimeformat.Value = Convert.ToString(Session["MTimeFormat"]);
            paramTimeformat.CurrentValues.Add(dvTimeformat);
            objParamFields.Add(paramTimeformat);

            // Replaces the viewer's whole parameter collection. The EmployeeInOut block below may
            // assign a new collection again, and in that case the later assignment is the one the
            // viewer keeps.
            rptViewer.ParameterFieldInfo = objParamFields;
        }
        // Starts as an empty table, so the row-count test near the end skips the Table1 binding
        // for reports that never assign it. EmployeeInOut and MonthlyAttendanceDetail replace it
        // with session data.
        DataTable dtUnplanedReport = new DataTable();
        // EmployeeInOut reads two extra session tables before the switch: sessTable3 for the
        // Table1 subtable and SessTable2 as the main data source.
        if (strReportName == "EmployeeInOut")
        {
            // The as cast yields null when the entry is missing or is not a DataTable. The general
            // row-count test handles null, while the EmployeeInOut-specific Table1 binding later
            // passes along whatever this holds.
            dtUnplanedReport = this.Session["sessTable3"] as DataTable;
            // strReportType is a page field and is separate from the strReportType session entry
            // tested next. The detailed parameter set is built only when the field is not Summary
            // and the session value is non-empty.
            if (strReportType != "Summary")
            {
                if (Convert.ToString(this.Session["strReportType"]) != string.Empty)
                {
                    // A fresh collection, so the DtFormat and TimeFormat set assigned at the start
                    // of the method is dropped for this case. It carries DtFormat, FromDate,
                    // ToDate and Display, with no TimeFormat.
                    ParameterFields objParamFieldsNew = new ParameterFields();
                    ParameterField paramDateformatNew = new ParameterField();
                    ParameterDiscreteValue dvDateformatNew = new ParameterDiscreteValue();
                    paramDateformatNew.Name = "DtFormat";
                    dvDateformatNew.Value = Convert.ToString(Session["MDateFormat"]);
                    paramDateformatNew.CurrentValues.Add(dvDateformatNew);
                    objParamFieldsNew.Add(paramDateformatNew);

                    // FromDate and ToDate come from the first row of the header table, when there
                    // is one.
                    ParameterField paramDateFrom = new ParameterField();
                    ParameterDiscreteValue dvDateFrom = new ParameterDiscreteValue();
                    paramDateFrom.Name = "FromDate";
                    // dtHdr here is the value the field holds on entry, because the switch below
                    // has not yet reloaded it from session. When it is non-null it needs at least
                    // one row, since Rows[0] is read directly and throws on an empty table.
                    if (dtHdr != null)
                    {
                        // The raw cell object is passed without conversion, so the parameter
                        // receives whatever type the FromDate column holds.
                        dvDateFrom.Value = dtHdr.Rows[0]["FromDate"];
                    }
                    // When dtHdr is null, the discrete value is added with no Value assigned.
                    paramDateFrom.CurrentValues.Add(dvDateFrom);
                    objParamFieldsNew.Add(paramDateFrom);

                    // ToDate follows the same rule as FromDate: it uses the ToDate column of the
                    // first header row, or no value when dtHdr is null.
                    ParameterField paramDateTo = new ParameterField();
                    ParameterDiscreteValue dvDateTo = new ParameterDiscreteValue();
                    paramDateTo.Name = "ToDate";
                    if (dtHdr != null)
                    {
                        dvDateTo.Value = dtHdr.Rows[0]["ToDate"];
                    }
                    paramDateTo.CurrentValues.Add(dvDateTo);
                    objParamFieldsNew.Add(paramDateTo);

                    // Display carries the session report type, the same value that had to be
                    // non-empty to reach this block.
                    ParameterField paramDisplay = new ParameterField();
                    ParameterDiscreteValue dvDisplay = new ParameterDiscreteValue();
                    paramDisplay.Name = "Display";
                    dvDisplay.Value = Convert.ToString(Session["strReportType"]);
                    paramDisplay.CurrentValues.Add(dvDisplay);
                    objParamFieldsNew.Add(paramDisplay);

                    // Overrides the collection assigned at the start of the method, for
                    // EmployeeInOut only.
                    rptViewer.ParameterFieldInfo = objParamFieldsNew;


                }
            }
            // The EmployeeInOut case of the switch overwrites this whenever
            // Ses_dtSource_EmployeeInOut exists, so SessTable2 is used only when that entry is
            // missing.
            dtSource = this.Session["SessTable2"] as DataTable;

        }
        // Each case copies the layout path, header table, data table and report header table from
        // session into page fields. A field is assigned only when its session entry exists, so a
        // missing entry leaves the value from earlier steps. Most cases build keys as a prefix
        // plus the report name. The others read fixed keys stored under a different suffix. A name
        // with no case skips the copy entirely.
        switch (strReportName)
        {
            // These four names share one body, and strReportName picks the keys. For
            // DailyDeviation, the layout path comes from Ses_rptFileName_DailyDeviation and the
            // data table from Ses_dtSource_DailyDeviation.
            case "NearestShift":
            case "DailyDeviation":
            case "DetailedAttendanceSummary":
            case "InPunchDeviationHrs":
                #region RPT Files
                // The null test looks up the entry once and the assignment looks it up again. A
                // key that is absent leaves rptFileName unchanged.
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    // The stored path is kept as text. It is later handed to rptDoc.Load and also
                    // searched by the file-name tests in the general path.
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                // The header table supplies the Header table of most layouts, and the dt_Header
                // table of the dedicated branches.
                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    // The direct cast throws InvalidCastException if the entry holds something
                    // other than a DataTable, unlike the as cast used for sessTable3.
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                // dtSource feeds the main data table, whose name differs by branch: Table,
                // RawData, Exception, TimeSheet, Weekly_Work_Hours or dt_TotalWorkingDays.
                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                // The report header table goes to Table_1 in most branches, to table_1 in the
                // licensed DetailedAttendance branch, and to Table in a few layouts.
                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Reads keys ending in _Deviation rather than the case label, so this report uses the
            // entries stored under that shorter suffix.
            case "DeviationWorkHours":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Deviation"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Deviation"]);
                }

                if (this.Session["Ses_dtHdr_Deviation"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Deviation"]);
                }

                if (this.Session["Ses_dtSource_Deviation"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Deviation"]);
                }

                if (this.Session["Ses_rptHeader_Deviation"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Deviation"];
                }
                #endregion
                break;

            // Uses the name-based keys. Its tables are later bound by a dedicated branch to Table,
            // dt_TotalWorkingDays and dt_Header.
            case "CountfactorWorkingdays":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Uses the name-based keys and the general binding path, which binds Header, Table and
            // Table_1 and sets the three standard parameters on the document.
            case "GeneralMonthlyAttendance":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Reads the same _Cumulative entries as WeeklyWorkHours but no details table. Its
            // details table is read later in the general path from a separate session entry.
            case "WeeklyWorkHours_Angler":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Cumulative"]);
                }

                if (this.Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Cumulative"]);
                }

                if (this.Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Cumulative"]);
                }

                if (this.Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Cumulative"];
                }
                #endregion
                break;
            // The header key is written out in full while the other three are built from the name;
            // both forms produce keys ending in _Payslip.
            case "Payslip":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_Payslip"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Payslip"]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // The data table read here replaces the SessTable2 table loaded before the switch
            // whenever this entry exists.
            case "EmployeeInOut":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Uses the name-based keys. The general path binds its tables and sets DtFormat,
            // TimeFormat and UTCDateTime on the document.
            case "LessHoursWorked":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Uses the name-based keys and is handled entirely by the general binding path.
            case "EarlyEntry":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // ForPayroll reads entries stored under the WorkedDaysNew suffix, so its layout path
            // comes from Ses_rptFileName_WorkedDaysNew, not from a key containing ForPayroll.
            case "ForPayroll":
                #region RPT Files
                if (this.Session["Ses_rptFileName_WorkedDaysNew"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_WorkedDaysNew"]);
                }

                if (this.Session["Ses_dtHdr_WorkedDaysNew"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_WorkedDaysNew"]);
                }

                if (this.Session["Ses_dtSource_WorkedDaysNew"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_WorkedDaysNew"]);
                }

                if (this.Session["Ses_rptHeader_WorkedDaysNew"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_WorkedDaysNew"];
                }
                #endregion
                break;
            // The fixed keys here spell out the case name, so they match what the name-based form
            // would produce.
            case "InOutReport":
                #region RPT Files
                if (this.Session["Ses_rptFileName_InOutReport"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_InOutReport"]);
                }

                if (this.Session["Ses_dtHdr_InOutReport"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_InOutReport"]);
                }

                if (this.Session["Ses_dtSource_InOutReport"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_InOutReport"]);
                }

                if (this.Session["Ses_rptHeader_InOutReport"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_InOutReport"];
                }
                #endregion
                break;
            // Reads the EmployeeHistory keys and then follows the general path.
            case "EmployeeHistory":
                #region RPT Files
                if (this.Session["Ses_rptFileName_EmployeeHistory"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_EmployeeHistory"]);
                }

                if (this.Session["Ses_dtHdr_EmployeeHistory"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_EmployeeHistory"]);
                }

                if (this.Session["Ses_dtSource_EmployeeHistory"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_EmployeeHistory"]);
                }
                if (this.Session["Ses_rptHeader_EmployeeHistory"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_EmployeeHistory"];
                }
                #endregion
                break;
            // AllSwipes and MatchedAllSwipes each read their own name-based keys. They have no
            // dedicated branch.
            case "AllSwipes":
                #region
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            case "MatchedAllSwipes":
                #region
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Uses the name-based keys. Absentees has no extra tables beyond the standard four.
            case "Absentees":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;

            // LateEntry, EarlyExit and LateExit follow the same name-based pattern and the general
            // binding path.
            case "LateEntry":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // Its tables go to the Exception branch below, which binds Table_1, Exception and
            // dt_Header and sets only UTCDateTime on the document.
            case "Exception":
                #region
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            case "EarlyExit":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            case "LateExit":
                #region RPT Files
                if (this.Session["Ses_rptFileName_" + strReportName] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_" + strReportName]);
                }

                if (this.Session["Ses_dtHdr_" + strReportName] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_" + strReportName]);
                }

                if (this.Session["Ses_dtSource_" + strReportName] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_" + strReportName]);
                }

                if (this.Session["Ses_rptHeader_" + strReportName] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_" + strReportName];
                }
                #endregion
                break;
            // OverTime mixes three key suffixes: the layout from OverTimeAmount, the header and
            // data tables from OverTimewithAmount, and the report header from OverTime. As a
            // result it shares its data with the OverTimewithAmount case but can use a different
            // layout.
            case "OverTime":
                #region RPT Files
                if (this.Session["Ses_rptFileName_OverTimeAmount"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_OverTimeAmount"]);
                }

                if (this.Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_OverTimewithAmount"]);
                }

                if (this.Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_OverTimewithAmount"]);
                }

                if (this.Session["Ses_rptHeader_OverTime"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_OverTime"];
                }
                #endregion
                break;
            // Uses the same header and data entries as OverTime; only the layout and report header
            // keys differ.
            case "OverTimewithAmount":
                #region RPT Files
                if (this.Session["Ses_rptFileName_OverTimewithAmount"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_OverTimewithAmount"]);
                }

                if (this.Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_OverTimewithAmount"]);
                }

                if (this.Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_OverTimewithAmount"]);
                }

                if (this.Session["Ses_rptHeader_OverTimewithAmount"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_OverTimewithAmount"];
                }
                #endregion
                break;
            // Leave was excluded from the initial format parameters. When its layout path contains
            // Rptleave.rpt, the general path also binds MonthName and adds IntimationType to the
            // viewer.
            case "Leave":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Leave"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Leave"]);
                }

                if (this.Session["Ses_dtHdr_Leave"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Leave"]);
                }

                if (this.Session["Ses_dtSource_Leave"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Leave"]);
                }

                if (this.Session["Ses_rptHeader_Leave"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Leave"];
                }
                #endregion
                break;
            // Also reads the header labels table. The general path binds it to HeaderLabels when
            // the licensed DetailedAttendance branch has not returned first.
            case "DetailedAttendance":
                #region
                if (this.Session["Ses_rptFileName_DetailedAttendance"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_DetailedAttendance"]);
                }

                if (this.Session["Ses_dtHdr_DetailedAttendance"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_DetailedAttendance"]);
                }

                if (this.Session["Ses_dtSource_DetailedAttendance"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_DetailedAttendance"]);
                }

                if (this.Session["Ses_rptHeader_DetailedAttendance"] != null)
                {
                    rptHeader = (DataTable)(this.Session["Ses_rptHeader_DetailedAttendance"]);
                }

                if (this.Session["Ses_rptHeaderLabels_DetailedAttendance"] != null)
                {
                    rptHeaderLabels = (DataTable)(this.Session["Ses_rptHeaderLabels_DetailedAttendance"]);
                }
                #endregion
                break;
            // Adds a second data table, dtSource1, which the monthly branch binds to Table1 only
            // when it is non-null.
            case "MonthlyAttendance":
                #region RPT Files
                if (this.Session["Ses_rptFileName_MonthlyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_MonthlyAttendance"]);
                }

                if (this.Session["Ses_dtHdr_MonthlyAttendance"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_MonthlyAttendance"]);
                }

                if (this.Session["Ses_dtSource_MonthlyAttendance"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_MonthlyAttendance"]);
                }

                // dtSource1 is assigned only when the entry exists, so a value the field already
                // held would be bound to Table1 instead.
                if (this.Session["Ses_dtSource1_MonthlyAttendance"] != null)
                {
                    dtSource1 = (DataTable)(this.Session["Ses_dtSource1_MonthlyAttendance"]);
                }

                if (this.Session["Ses_rptHeader_MonthlyAttendance"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_MonthlyAttendance"];
                }
                #endregion
                break;
            // ContractorAttendanceReport reads its layout, header, data and report header from the
            // GeneralContractorAttendance suffix, but its second data table from the
            // ContractorAttendance suffix. It then shares the MonthlyAttendance binding branch.
            case "ContractorAttendanceReport":
                #region RPT Files
                if (this.Session["Ses_rptFileName_GeneralContractorAttendance"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_GeneralContractorAttendance"]);
                }

                if (this.Session["Ses_dtHdr_GeneralContractorAttendance"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_GeneralContractorAttendance"]);
                }

                if (this.Session["Ses_dtSource_GeneralContractorAttendance"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_GeneralContractorAttendance"]);
                }

                if (this.Session["Ses_dtSource1_ContractorAttendance"] != null)
                {
                    dtSource1 = (DataTable)(this.Session["Ses_dtSource1_ContractorAttendance"]);
                }

                if (this.Session["Ses_rptHeader_GeneralContractorAttendance"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_GeneralContractorAttendance"];
                }
                #endregion
                break;
            // The second data table goes into dtUnplanedReport. The general path binds it to
            // Table1 only when it has at least one row.
            case "MonthlyAttendanceDetail":
                #region RPT Files
                if (this.Session["Ses_rptFileName_MonthlyAttendanceDetail"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_MonthlyAttendanceDetail"]);
                }

                if (this.Session["Ses_dtHdr_MonthlyAttendanceDetail"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_MonthlyAttendanceDetail"]);
                }

                if (this.Session["Ses_dtSource_MonthlyAttendanceDetail"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_MonthlyAttendanceDetail"]);
                }

                if (this.Session["Ses_rptHeader_MonthlyAttendanceDetail"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_MonthlyAttendanceDetail"];
                }

                if (this.Session["Ses_dtSource_MonthlyAttendanceDetailData2"] != null)
                {
                    dtUnplanedReport = (DataTable)(this.Session["Ses_dtSource_MonthlyAttendanceDetailData2"]);
                }
                #endregion
                break;
            // TotalDays, Punctuality and Discrepancy each read their own fixed keys, which equal
            // the name-based form, and use the general path.
            case "TotalDays":
                #region RPT Files
                if (this.Session["Ses_rptFileName_TotalDays"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_TotalDays"]);
                }

                if (this.Session["Ses_dtHdr_TotalDays"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_TotalDays"]);
                }

                if (this.Session["Ses_dtSource_TotalDays"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_TotalDays"]);
                }

                if (this.Session["Ses_rptHeader_TotalDays"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_TotalDays"];
                }
                #endregion
                break;

            case "Punctuality":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Punctuality"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Punctuality"]);
                }

                if (this.Session["Ses_dtHdr_Punctuality"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Punctuality"]);
                }

                if (this.Session["Ses_dtSource_Punctuality"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Punctuality"]);
                }

                if (this.Session["Ses_rptHeader_Punctuality"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Punctuality"];
                }
                #endregion
                break;

            case "Discrepancy":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Discrepancy"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Discrepancy"]);
                }

                if (this.Session["Ses_dtHdr_Discrepancy"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Discrepancy"]);
                }

                if (this.Session["Ses_dtSource_Discrepancy"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Discrepancy"]);
                }

                if (this.Session["Ses_rptHeader_Discrepancy"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Discrepancy"];
                }
                #endregion
                break;

            // Shift and ShiftWise read keys whose suffixes are spelled in the code as shown, with
            // the layout key starting with ses_. Both use the general path.
            case "Shift":
                #region RPT Files
                if (this.Session["ses_rptFileName_Shift"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["ses_rptFileName_Shift"]);
                }

                if (this.Session["Ses_dtHdr_Shift"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Shift"]);
                }

                if (this.Session["Ses_dtSource_Shift"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Shift"]);
                }

                if (this.Session["Ses_rptHeader_Shift"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Shift"];
                }
                #endregion
                break;

            case "ShiftWise":
                #region RPT Files
                if (this.Session["ses_rptFileName_Shiftwise"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["ses_rptFileName_Shiftwise"]);
                }

                if (this.Session["Ses_dtHdr_Shiftwise"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Shiftwise"]);
                }

                if (this.Session["Ses_dtSource_Shiftwise"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Shiftwise"]);
                }

                if (this.Session["Ses_rptHeader_Shiftwise"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Shiftwise"];
                }
                #endregion
                break;

            // Besides the standard four tables, this case may read a second shift table depending
            // on the session package id.
            case "EmployeeShiftAllocation":
                #region RPT Files
                if (this.Session["Ses_rptFileName_EmployeeShiftAllocation"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_EmployeeShiftAllocation"]);
                }

                if (this.Session["Ses_dtHdr_EmployeeShiftAllocation"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_EmployeeShiftAllocation"]);
                }

                if (this.Session["Ses_dtSource_EmployeeShiftAllocation"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_EmployeeShiftAllocation"]);
                }

                if (this.Session["Ses_rptHeader_EmployeeShiftAllocation"] != null)
                {
                    rptHeader = (DataTable)(this.Session["Ses_rptHeader_EmployeeShiftAllocation"]);
                }
                // The extra table is read only when the session package id is exactly the text
                // 158. An empty or missing id fails the first test. The same test is repeated in
                // the general path before the table is bound to Table1.
                if (Convert.ToString(Session["packageID"]) != "")
                {
                    if (Convert.ToString(Session["packageID"]) == "158")
                    {
                        if (this.Session["Ses_dtSource2_EmployeeShiftAllocationtbl2"] != null)
                        {
                            dtSourceShift = (DataTable)(this.Session["Ses_dtSource2_EmployeeShiftAllocationtbl2"]);
                        }

                    }
                }
                #endregion
                break;

            // DailyAttendance, EmployeeDetails, DocumentExpiry and AuditTrail read fixed keys that
            // match their names, and go through the general path.
            case "DailyAttendance":
                #region RPT Files
                if (this.Session["Ses_rptFileName_DailyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_DailyAttendance"]);
                }

                if (this.Session["Ses_dtHdr_DailyAttendance"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_DailyAttendance"]);
                }

                if (this.Session["Ses_dtSource_DailyAttendance"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_DailyAttendance"]);
                }

                if (this.Session["Ses_rptHeader_DailyAttendance"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_DailyAttendance"];
                }
                #endregion
                break;

            case "EmployeeDetails":
                #region RPT Files
                if (this.Session["Ses_rptFileName_EmployeeDetails"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_EmployeeDetails"]);
                }

                if (this.Session["Ses_dtHdr_EmployeeDetails"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_EmployeeDetails"]);
                }

                if (this.Session["Ses_dtSource_EmployeeDetails"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_EmployeeDetails"]);
                }

                if (this.Session["Ses_rptHeader_EmployeeDetails"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_EmployeeDetails"]; 
                }
                #endregion
                break;

            case "DocumentExpiry":
                #region RPT Files
                if (this.Session["Ses_rptFileName_DocumentExpiry"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_DocumentExpiry"]);
                }

                if (this.Session["Ses_dtHdr_DocumentExpiry"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_DocumentExpiry"]);
                }

                if (this.Session["Ses_dtSource_DocumentExpiry"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_DocumentExpiry"]);
                }

                if (this.Session["Ses_rptHeader_DocumentExpiry"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_DocumentExpiry"];
                }
                #endregion
                break;

            case "AuditTrail":
                #region RPT Files
                if (this.Session["Ses_rptFileName_AuditTrail"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_AuditTrail"]);
                }

                if (this.Session["Ses_dtHdr_AuditTrail"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_AuditTrail"]);
                }

                if (this.Session["Ses_dtSource_AuditTrail"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_AuditTrail"]);
                }

                if (this.Session["Ses_rptHeader_AuditTrail"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_AuditTrail"];
                }
                #endregion
                break;
            // MonthClosure and YearClosure read fixed keys named after the case and have no
            // dedicated branch.
            case "MonthClosure":
                #region RPT Files
                if (this.Session["Ses_rptFileName_MonthClosure"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_MonthClosure"]);
                }

                if (this.Session["Ses_dtHdr_MonthClosure"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_MonthClosure"]);
                }

                if (this.Session["Ses_dtSource_MonthClosure"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_MonthClosure"]);
                }

                if (this.Session["Ses_rptHeader_MonthClosure"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_MonthClosure"];
                }
                #endregion
                break;
            case "YearClosure":
                #region RPT Files
                if (this.Session["Ses_rptFileName_YearClosure"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_YearClosure"]);
                }

                if (this.Session["Ses_dtHdr_YearClosure"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_YearClosure"]);
                }

                if (this.Session["Ses_dtSource_YearClosure"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_YearClosure"]);
                }

                if (this.Session["Ses_rptHeader_YearClosure"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_YearClosure"];
                }
                #endregion
                break;

            // Permission, ManualTimeEntry and OnDutyEntry follow the same fixed-key pattern and
            // general binding.
            case "Permission":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Permission"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Permission"]);
                }

                if (this.Session["Ses_dtHdr_Permission"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Permission"]);
                }

                if (this.Session["Ses_dtSource_Permission"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Permission"]);
                }

                if (this.Session["Ses_rptHeader_Permission"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Permission"];
                }
                #endregion
                break;
            case "ManualTimeEntry":
                #region RPT Files
                if (this.Session["Ses_rptFileName_ManualTimeEntry"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_ManualTimeEntry"]);
                }

                if (this.Session["Ses_dtHdr_ManualTimeEntry"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_ManualTimeEntry"]);
                }

                if (this.Session["Ses_dtSource_ManualTimeEntry"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_ManualTimeEntry"]);
                }

                if (this.Session["Ses_rptHeader_ManualTimeEntry"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_ManualTimeEntry"];
                }
                #endregion
                break;
            case "OnDutyEntry":
                #region RPT Files
                if (this.Session["Ses_rptFileName_OnDutyEntry"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_OnDutyEntry"]);
                }

                if (this.Session["Ses_dtHdr_OnDutyEntry"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_OnDutyEntry"]);
                }

                if (this.Session["Ses_dtSource_OnDutyEntry"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_OnDutyEntry"]);
                }

                if (this.Session["Ses_rptHeader_OnDutyEntry"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_OnDutyEntry"];
                }
                #endregion
                break;
            // ShiftNotAllocated and LeavePolicyNotAllocated read their own keys. Any extra table
            // such as MovShiftNotAllocated is bound only by a file-name test in the general path.
            case "ShiftNotAllocated":
                #region RPT Files
                if (this.Session["Ses_rptFileName_ShiftNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_ShiftNotAllocated"]);
                }

                if (this.Session["Ses_dtHdr_ShiftNotAllocated"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_ShiftNotAllocated"]);
                }

                if (this.Session["Ses_dtSource_ShiftNotAllocated"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_ShiftNotAllocated"]);
                }
                if (this.Session["Ses_rptHeader_ShiftNotAllocated"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_ShiftNotAllocated"];
                }
                #endregion
                break;
            case "LeavePolicyNotAllocated":
                #region RPT Files
                if (this.Session["Ses_rptFileName_LeavePolicyNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_LeavePolicyNotAllocated"]);
                }

                if (this.Session["Ses_dtHdr_LeavePolicyNotAllocated"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_LeavePolicyNotAllocated"]);
                }

                if (this.Session["Ses_dtSource_LeavePolicyNotAllocated"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_LeavePolicyNotAllocated"]);
                }
                if (this.Session["Ses_rptHeader_LeavePolicyNotAllocated"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_LeavePolicyNotAllocated"];
                }
                #endregion
                break;
            // SummaryReport reads keys with the Summary suffix. The general path also binds
            // Ses_dtSource_SummaryShift to Table1 when the layout name matches SummaryReport.rpt
            // or SummaryReport_AR.rpt.
            case "SummaryReport":
                #region RPT File
                if (this.Session["Ses_rptFileName_Summary"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Summary"]);
                }

                if (this.Session["Ses_dtHdr_Summary"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Summary"]);
                }

                if (this.Session["Ses_dtSource_Summary"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Summary"]);
                }

                if (this.Session["Ses_rptHeader_Summary"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Summary"];
                }
                #endregion
                break;
            // Its tables are bound by the RawData branch below to Table_1, RawData and dt_Header.
            case "RawData":
                #region
                if (this.Session["Ses_rptFileName_RawData"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_RawData"]);
                }

                if (this.Session["Ses_dtHdr_RawData"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_RawData"]);
                }

                if (this.Session["Ses_dtSource_RawData"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_RawData"]);
                }

                if (this.Session["Ses_rptHeader_RawData"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_RawData"];
                }
                #endregion
                break;
            // Reads its own keys but is bound into a table named RawData, the same table name the
            // RawData branch uses.
            case "RawData_Latest":
                #region
                if (this.Session["Ses_rptFileName_RawData_Latest"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_RawData_Latest"]);
                }

                if (this.Session["Ses_dtHdr_RawData_Latest"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_RawData_Latest"]);
                }

                if (this.Session["Ses_dtSource_RawData_Latest"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_RawData_Latest"]);
                }

                if (this.Session["Ses_rptHeader_RawData_Latest"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_RawData_Latest"];
                }
                #endregion
                break;
            // Besides the shared _Cumulative entries, this case reads a details table, which the
            // weekly branch binds to WeekDayDetails.
            case "WeeklyWorkHours":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Cumulative"]);
                }

                if (this.Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Cumulative"]);
                }

                if (this.Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Cumulative"]);
                }

                if (this.Session["Ses_dtSourceDetails_Cumulative"] != null)
                {
                    dtSourceDetails = (DataTable)(this.Session["Ses_dtSourceDetails_Cumulative"]);
                }

                if (this.Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Cumulative"];
                }
                #endregion
                break;
            // TimeSheet and LeaveAnalysis read keys named after the case; TimeSheet then takes its
            // own binding branch.
            case "TimeSheet":
                #region RPT Files
                if (this.Session["Ses_rptFileName_TimeSheet"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_TimeSheet"]);
                }

                if (this.Session["Ses_dtHdr_TimeSheet"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_TimeSheet"]);
                }

                if (this.Session["Ses_dtSource_TimeSheet"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_TimeSheet"]);
                }

                if (this.Session["Ses_rptHeader_TimeSheet"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_TimeSheet"];
                }
                #endregion
                break;
            case "LeaveAnalysis":
                #region RPT Files
                if (this.Session["Ses_rptFileName_LeaveAnalysis"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_LeaveAnalysis"]);
                }

                if (this.Session["Ses_dtHdr_LeaveAnalysis"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_LeaveAnalysis"]);
                }

                if (this.Session["Ses_dtSource_LeaveAnalysis"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_LeaveAnalysis"]);
                }

                if (this.Session["Ses_rptHeader_LeaveAnalysis"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_LeaveAnalysis"];
                }
                #endregion
                break;

            // DailyWagesPenalty reads entries under a DailyWages suffix. It is one of the two
            // names for which the general path sets no standard parameters on the document.
            case "DailyWagesPenalty":
                #region RPT Files
                if (this.Session["Ses_rptFileName_DailyWages_Welronix"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_DailyWages_Welronix"]);
                }

                if (this.Session["Ses_dtHdr_DailyWages_Welronix"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_DailyWages_Welronix"]);
                }

                if (this.Session["Ses_dtSource_DailyWages_Welronix"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_DailyWages_Welronix"]);
                }

                if (this.Session["Ses_rptHeader_DailyWages_Welronix"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_DailyWages_Welronix"];
                }
                #endregion
                break;
            // PayrollDetail reads entries under a Payroll suffix and uses the general path.
            case "PayrollDetail":
                #region RPT Files
                if (this.Session["Ses_rptFileName_Payroll_Welronix"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_Payroll_Welronix"]);
                }

                if (this.Session["Ses_dtHdr_Payroll_Welronix"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_Payroll_Welronix"]);
                }

                if (this.Session["Ses_dtSource_Payroll_Welronix"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_Payroll_Welronix"]);
                }

                if (this.Session["Ses_rptHeader_Payroll_Welronix"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_Payroll_Welronix"];
                }
                #endregion
                break;
            // CanteenReport reads keys named after the case and uses the general path.
            case "CanteenReport":
                #region RPT Files
                if (this.Session["Ses_rptFileName_CanteenReport"] != null)
                {
                    rptFileName = Convert.ToString(this.Session["Ses_rptFileName_CanteenReport"]);
                }

                if (this.Session["Ses_dtHdr_CanteenReport"] != null)
                {
                    dtHdr = (DataTable)(this.Session["Ses_dtHdr_CanteenReport"]);
                }

                if (this.Session["Ses_dtSource_CanteenReport"] != null)
                {
                    dtSource = (DataTable)(this.Session["Ses_dtSource_CanteenReport"]);
                }

                if (this.Session["Ses_rptHeader_CanteenReport"] != null)
                {
                    rptHeader = (DataTable)this.Session["Ses_rptHeader_CanteenReport"];
                }
                #endregion
                break;
        }
        


        // The license check result decides whether DetailedAttendance gets its own three-table
        // binding. Any other result sends it into the general path.
        int intIndic = 0;
        intIndic = objCommon.CheckPageExistsInLicense(185);
        if (intIndic == 1)
        {
            // Returns here, so rptHeaderLabels is not bound in this case. In the general path,
            // HeaderLabels is filled instead.
            if (strReportName == "DetailedAttendance")
            {
                rptDoc.Load(rptFileName);
                // The report header goes to table_1, the header table to Header and the data to
                // Table. No parameter is set on the document; the layout gets DtFormat and
                // TimeFormat through the viewer parameters set at the start of the method.
                rptDoc.Database.Tables["table_1"].SetDataSource(rptHeader);
                rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
                rptDoc.Database.Tables["Table"].SetDataSource(dtSource);

                // ReportSource is set before DataBind so the viewer binds the newly loaded
                // document.
                rptViewer.ReportSource = rptDoc;
                rptViewer.DataBind();
                return;
            }
        }
        //CountfactorWorkingdays
        if (strReportName == "CountfactorWorkingdays")
        {
            // This layout takes the report header in Table and the header in dt_Header, with the
            // working-days data in dt_TotalWorkingDays. Only UTCDateTime is set on the document;
            // DtFormat and TimeFormat reach it through the viewer parameters set at the start.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["dt_TotalWorkingDays"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "MonthlyAttendance" || strReportName == "ContractorAttendanceReport")
        {
            // Shared by MonthlyAttendance and ContractorAttendanceReport. All three standard
            // parameters are set directly on the document before the viewer binds.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
            rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
            // Table1 is bound only when a second data table is present; otherwise that table
            // receives no data source here.
            if (dtSource1 != null)
            {
                rptDoc.Database.Tables["Table1"].SetDataSource(dtSource1);
            }
            rptDoc.SetParameterValue("DtFormat", Convert.ToString(this.Session["MDateFormat"]));
            rptDoc.SetParameterValue("TimeFormat", Convert.ToString(this.Session["MTimeFormat"]));
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }

        else if (strReportName == "WeeklyWorkHours")
        {
            // dtSourceDetails holds whatever the switch loaded, or its earlier value if the
            // details entry was missing, and is bound to WeekDayDetails either way.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Weekly_Work_Hours"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.Database.Tables["WeekDayDetails"].SetDataSource(dtSourceDetails);
            // Report_Type is a different session key from strReportType. For DetailedReport,
            // DtFormat and TimeFormat are set inside the WeekDayDetails subreport, named by the
            // third argument, while UTCDateTime goes on the main report. Otherwise only
            // UTCDateTime is set.
            if (Convert.ToString(this.Session["Report_Type"]) == "DetailedReport")
            {
                rptDoc.SetParameterValue("DtFormat", Convert.ToString(this.Session["MDateFormat"]), "WeekDayDetails");
                rptDoc.SetParameterValue("TimeFormat", Convert.ToString(this.Session["MTimeFormat"]), "WeekDayDetails");
                rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            }
            else
            {
                rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            }
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "TimeSheet")
        {
            // Sets no parameter on the document and relies on the DtFormat and TimeFormat viewer
            // parameters assigned at the start of the method.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["TimeSheet"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "RawData")
        {

            // RawData binds the report header, the raw data and the header table, then sets only
            // UTCDateTime on the document.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["RawData"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "Exception")
        {

            // Same pattern as RawData, with the data bound to a table named Exception.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Exception"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "RawData_Latest")
        {

            // Same bindings as RawData. The difference is that the viewer's ID is changed to the
            // report name before binding.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["RawData"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            // After this line the viewer control's ID is RawData_Latest for this request.
            rptViewer.ID = strReportName;
            rptViewer.DataBind();
            return;
        }
        else if (strReportName == "Payslip")
        {
            // Binds three tables and sets the viewer ID but neither assigns ReportSource nor
            // returns. Execution therefore continues into the general path, which loads the layout
            // again, binds the tables and parameters there and assigns ReportSource at the end.
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
            rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptViewer.ID = strReportName;
            rptViewer.DataBind();
        }

        // General path for every name that did not return above. rptFileName is used as the switch
        // left it and must hold a layout path, because Contains is called on it next.
        rptDoc.Load(rptFileName);
        // Contains is an ordinal, case-sensitive match, so only paths with this exact spelling
        // lead to the extra Table1 binding.
        if (rptFileName.Contains("EmployeeShiftAllocation"))
        {
            if (Convert.ToString(Session["packageID"]) != "")
            {
                if (Convert.ToString(Session["packageID"]) == "158")
                {
                    // Loads the same layout again before any table is bound, then binds the extra
                    // shift table to Table1.
                    rptDoc.Load(rptFileName);
                    rptDoc.Database.Tables["Table1"].SetDataSource(dtSourceShift);
                }
            }
        }
        rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
        // Tests the ReportName member, not the strReportName parameter, so this choice depends on
        // what that member holds when LoadReport runs.
        if (ReportName != "WeeklyWorkHours_Angler")
        {
            rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
        }
        else if (ReportName == "WeeklyWorkHours_Angler")
        {
            // For the underscore-suffixed weekly report, the report header goes to Table, the
            // summary data to Summary and the details to Details.
            rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Summary"].SetDataSource(dtSource);
            rptDoc.Database.Tables["Details"].SetDataSource(dtSourceDetails);
        }
        // Matches on the layout path rather than on a name. It reloads the layout, binds Table and
        // Summary again and reads the details table from session, then returns before the standard
        // parameters are set on the document.
        if (rptFileName.Contains("WeeklyWorkHours_Angler"))
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Summary"].SetDataSource(dtSource);
            // The direct cast replaces any dtSourceDetails loaded earlier; a missing entry gives
            // null, which is then passed to the Details binding.
            dtSourceDetails = (DataTable)this.Session["Ses_rptFileName_CumulativeDetails"];

            rptDoc.Database.Tables["Details"].SetDataSource(dtSourceDetails);
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            return;
        }

        // A new empty table is used when no report header was loaded, so Table_1 receives a table
        // with no rows rather than null.
        DataTable dtUnplanedReport1 = new DataTable();
        if (rptHeader == null)
        {
            rptHeader = dtUnplanedReport1;
        }
        // Table1 is bound only when the table exists and has rows. A table with 0 rows, such as
        // the one created at the start of the method, skips this binding.
        if (dtUnplanedReport != null)
        {
            if (dtUnplanedReport.Rows.Count > 0)
            {
                rptDoc.Database.Tables["Table1"].SetDataSource(dtUnplanedReport);
            }
        }

        // EmployeeInOut binds Table1 again regardless of row count, including when sessTable3 was
        // missing.
        if (strReportName == "EmployeeInOut")
        {
            rptDoc.Database.Tables["Table1"].SetDataSource(dtUnplanedReport);
        }
        // Again tests the ReportName member: the underscore-suffixed weekly report gets its header
        // in Table, and every other report gets it in Table_1.
        if (ReportName != "WeeklyWorkHours_Angler")
        {
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
        }
        else
        {
            rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
        }
        // IndexOf returns 0 for a match at the very start, so this test needs the file name to
        // come after some prefix. ~/Reports/SummaryReport.rpt gives a positive index and binds,
        // while a bare SummaryReport.rpt gives 0 and skips. The comparison is case-sensitive.
        if (rptFileName.IndexOf("SummaryReport.rpt") > 0 || rptFileName.IndexOf("SummaryReport_AR.rpt") > 0)
        {
            DataTable dtHdrSummary = new DataTable();
            // Reads the shift summary table from session by direct cast; a missing entry yields
            // null, which is then bound to Table1.
            dtHdrSummary = (DataTable)this.Session["Ses_dtSource_SummaryShift"];
            rptDoc.Database.Tables["Table1"].SetDataSource(dtHdrSummary);
        }
        // dtMovShiftNotAllocated is a page field that this method never assigns, so it must
        // already be filled for this layout.
        if (rptFileName.IndexOf("CopyMovementsEntry.rpt") > 0)
        {

            rptDoc.Database.Tables["MovShiftNotAllocated"].SetDataSource(dtMovShiftNotAllocated);
        }

        // Two separate tests with lowercase detailedAttendance, one for the plain layout and one
        // for the _AR layout. Both bind the labels table read in the DetailedAttendance case.
        if (rptFileName.IndexOf("detailedAttendance.rpt") > 0)
        {
            rptDoc.Database.Tables["HeaderLabels"].SetDataSource(rptHeaderLabels);
        }
        if (rptFileName.IndexOf("detailedAttendance_AR.rpt") > 0)
        {
            rptDoc.Database.Tables["HeaderLabels"].SetDataSource(rptHeaderLabels);
        }

        // The leave layouts also need the month name table from session and an IntimationType
        // parameter on the viewer.
        if (rptFileName.Contains("Rptleave.rpt") || rptFileName.Contains("RptUnPlanedleave.rpt"))
        {
            // SetDataSource is given the session object as is, without a cast to DataTable.
            rptDoc.Database.Tables["MonthName"].SetDataSource(this.Session["Session_dtMonthName"]);
            ParameterFields objParamUnplanedFields = new ParameterFields();
            ParameterField paramIntimationType = new ParameterField();
            ParameterDiscreteValue dvIntimationType = new ParameterDiscreteValue();
            paramIntimationType.Name = "IntimationType";
            // The parameter is true when chkunplan is 0 and false for any other value; for
            // example, chkunplan = 1 gives false.
            dvIntimationType.Value = (chkunplan == 0);
            paramIntimationType.CurrentValues.Add(dvIntimationType);
            // Adds to the viewer's existing collection instead of replacing it. For Leave, the
            // collection was not assigned at the start of this method, so it is whatever the
            // viewer already held.
            rptViewer.ParameterFieldInfo.Add(paramIntimationType);

        }
        // Every name reaching this point except EmployeeInOut and DailyWagesPenalty gets DtFormat,
        // TimeFormat and UTCDateTime set directly on the document, in addition to any viewer-level
        // values.
        if (strReportName != "EmployeeInOut" && strReportName != "DailyWagesPenalty")
        {
            string strEmployeeCountryGetDateTime1 = Convert.ToString(this.Session["EmployeeCountryGetDateTime"]);
            rptDoc.SetParameterValue("DtFormat", Convert.ToString(this.Session["MDateFormat"]));
            rptDoc.SetParameterValue("TimeFormat", Convert.ToString(this.Session["MTimeFormat"]));
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
        }
        // EmployeeInOut sets its own parameters. Details takes the date range from the page fields
        // dtFrom and dtTo, not from the header table read earlier. Any other report type gets
        // DtFormat, UTCDateTime and TimeFormat.
        if (strReportName == "EmployeeInOut")
        {
            // Compares the page field strReportType, so the value Details must already be set
            // there.
            if (strReportType == "Details")
            {
                rptDoc.SetParameterValue("FromDate", Convert.ToString(dtFrom));
                rptDoc.SetParameterValue("ToDate", Convert.ToString(dtTo));
                rptDoc.SetParameterValue("Display", Convert.ToString(this.Session["strReportType"]));
                rptDoc.SetParameterValue("DtFormat", Convert.ToString(this.Session["MDateFormat"]));
                rptDoc.SetParameterValue("TimeFormat", Convert.ToString(this.Session["MTimeFormat"]));
            }
            else
            {
                rptDoc.SetParameterValue("DtFormat", Convert.ToString(this.Session["MDateFormat"]));
                rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(this.Session["EmployeeCountryGetDateTime"]));
                rptDoc.SetParameterValue("TimeFormat", Convert.ToString(this.Session["MTimeFormat"]));
            }
        }

        // ReportSource is assigned only after every table and parameter has been set, and the
        // viewer's ID becomes the report name before DataBind.
        rptViewer.ReportSource = rptDoc;
        rptViewer.ID = strReportName;
        rptViewer.DataBind();
    }

    /// <summary>Releases the report document once the page has been rendered.</summary>
    protected void Page_Unload(object sender, EventArgs e)
    {
        // Close runs before Dispose. The document stays open from LoadReport through rendering and
        // is released only here, when the page unloads.
        rptDoc.Close();
        rptDoc.Dispose();
    }
    #endregion
}
