using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using BusinessAccessLayer;
using NPOI.HSSF.Util;

using Base;
using System.Data;
using CrystalDecisions.Web;
using DevExpress.XtraCharts;
using CrystalDecisions.Shared;
using DevExpress.Web;
using DevExpress.Export;
using DevExpress.XtraPrinting;



public partial class Reports_ReportViewer : BasePage
{
    #region FunctionRegion

    public void LoadReport(string strReportName)
    {
        if (strReportName != "Leave" && strReportName != "UnPlanedLeaveReport" && strReportName != "DeviationWorkHours" )
        {

            ParameterFields paramFields = new ParameterFields();
            ParameterField field = new ParameterField();
            ParameterDiscreteValue discreteValueDate = new ParameterDiscreteValue();
            field.Name = "DtFormat";

            discreteValueDate.Value = Convert.ToString(Session["MDateFormat"]);
            field.CurrentValues.Add(discreteValueDate);
            paramFields.Add(field);

            ParameterField field1 = new ParameterField();
            ParameterDiscreteValue discreteValue1 = new ParameterDiscreteValue();
            
            field1.Name = "TimeFormat";
            discreteValue1.Value = Convert.ToString(Session["MTimeFormat"]);
            field1.CurrentValues.Add(discreteValue1);
            paramFields.Add(field1);

            rptViewer.ParameterFieldInfo = paramFields;
        }
        DataTable dt1 = new DataTable();
        DataTable dt2 = new DataTable();
        DataTable dt3 = new DataTable();
        DataTable dt = new DataTable();
        if (strReportName == "EmployeeInOut")
        {
            dt3 = (Session["sessTable3"] as DataTable);
            dtSource = (Session["SessTable2"] as DataTable);
            if (strReportType != "Summary" && Convert.ToString(Session["strReportType"]) != string.Empty)
            {

                ParameterFields paramFields1 = new ParameterFields();
                ParameterField field2 = new ParameterField();
                ParameterDiscreteValue discreteValue2 = new ParameterDiscreteValue();
                field2.Name = "DtFormat";
                discreteValue2.Value = Convert.ToString(Session["MDateFormat"]);
                field2.CurrentValues.Add(discreteValue2);
                paramFields1.Add(field2);

                ParameterField field3 = new ParameterField();
                ParameterDiscreteValue discreteValue3 = new ParameterDiscreteValue();
                field3.Name = "FromDate";
                if (dtHdr != null)
                {
                   discreteValue3.Value = (dtHdr.Rows[0]["FromDate"]);
                }
                field3.CurrentValues.Add(discreteValue3);
                paramFields1.Add(field3);

                ParameterField field4 = new ParameterField();
                ParameterDiscreteValue discreteValue4 = new ParameterDiscreteValue();
                field4.Name = "ToDate";
                if (dtHdr != null)
                {
                    discreteValue4.Value = (dtHdr.Rows[0]["ToDate"]);
                }
                    
                field4.CurrentValues.Add(discreteValue4);
                paramFields1.Add(field4);

                ParameterField field5 = new ParameterField();
                ParameterDiscreteValue discreteValue5 = new ParameterDiscreteValue();
                field5.Name = "Display";
                discreteValue5.Value = Convert.ToString(Session["strReportType"]);
                field5.CurrentValues.Add(discreteValue5);
                paramFields1.Add(field5);

                rptViewer.ParameterFieldInfo = paramFields1;

            }
        }
        string ReportName = strReportName;
        switch (ReportName)
        {
            case "NearestShift":
                if (Session["Ses_rptFileName_NearestShift"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_NearestShift"]);
                }
                if (Session["Ses_dtHdr_NearestShift"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_NearestShift"];
                }
                if (Session["Ses_dtSource_NearestShift"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_NearestShift"];
                }
                if (Session["Ses_rptHeader_NearestShift"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_NearestShift"];
                }
               break;
            case "DailyDeviation":
                if (Session["Ses_rptFileName_DailyDeviation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DailyDeviation"]);
                }
                if (Session["Ses_dtHdr_DailyDeviation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DailyDeviation"];
                }
                if (Session["Ses_dtSource_DailyDeviation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DailyDeviation"];
                }
                if (Session["Ses_rptHeader_DailyDeviation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DailyDeviation"];
                }
                break;
            case "DeviationWorkHours":
                if (Session["Ses_rptFileName_Deviation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Deviation"]);
                }
                if (Session["Ses_dtHdr_Deviation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Deviation"];
                }
                if (Session["Ses_dtSource_Deviation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Deviation"];
                }
                if (Session["Ses_rptHeader_Deviation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Deviation"];
                }
                break;
            case "CountfactorWorkingdays":
                if (Session["Ses_rptFileName_CountfactorWorkingdays"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_CountfactorWorkingdays"]);
                }
                if (Session["Ses_dtHdr_CountfactorWorkingdays"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_CountfactorWorkingdays"];
                }
                if (Session["Ses_dtSource_CountfactorWorkingdays"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_CountfactorWorkingdays"];
                }
                if (Session["Ses_rptHeader_CountfactorWorkingdays"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_CountfactorWorkingdays"];
                }
                break;
            case "GeneralMonthlyAttendance":
                if (Session["Ses_rptFileName_GeneralMonthlyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_GeneralMonthlyAttendance"]);
                }
                if (Session["Ses_dtHdr_GeneralMonthlyAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_GeneralMonthlyAttendance"];
                }
                if (Session["Ses_dtSource_GeneralMonthlyAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_GeneralMonthlyAttendance"];
                }
                if (Session["Ses_rptHeader_GeneralMonthlyAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_GeneralMonthlyAttendance"];
                }
                break;
            case "WeeklyWorkHours_Angler":
                if (Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Cumulative"]);
                }
                if (Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Cumulative"];
                }
                if (Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Cumulative"];
                }
                if (Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Cumulative"];
                }
                break;
            case "Payslip":
                if (Session["Ses_rptFileName_Payslip"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Payslip"]);
                }
                if (Session["Ses_drHdr_Payaslip"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_PaySlip"];
                }
                if (Session["Ses_dtSource_Payslip"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Payslip"];
                }
                if (Session["Ses_rptHeader_Payslip"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Payslip"];
                }
                break;
            case "EmployeeInOut":
                if (Session["Ses_rptFileName_EmployeeInOut"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeInOut"]);
                }
                if (Session["Ses_dtHdr_EmployeeInOut"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeInOut"];
                }
                if (Session["Ses_dtSource_EmployeeInOut"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeInOut"];
                }
                if (Session["Ses_rptHeader_EmployeeInOut"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeInOut"];
                }
                break;
            case "LessHoursWorked":
                if (Session["Ses_rptFileName_LessHoursWorked"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LessHoursWorked"]);
                }
                if (Session["Ses_dtHdr_LessHoursWorked"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LessHoursWorked"];
                }
                if (Session["Ses_dtSource_LessHoursWorked"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LessHoursWorked"];
                }
                if (Session["Ses_rptHeader_LessHoursWorked"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LessHoursWorked"];
                }
                break;

            case "EarlyEntry":
                if (Session["Ses_rptFileName_EarlyEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EarlyEntry"]);
                }
                if (Session["Ses_dtHdr_EarlyEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EarlyEntry"];
                }
                if (Session["Ses_dtSource_EarlyEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EarlyEntry"];
                }
                if (Session["Ses_rptHeader_EarlyEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EarlyEntry"];
                }
                break;

            case "ForPayroll":
                if (Session["Ses_rptFileName_WorkedDaysNew"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_WorkedDaysNew"]);
                }
                if (Session["Ses_dtHdr_WorkedDaysNew"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_WorkedDaysNew"];
                }
                if (Session["Ses_dtSource_WorkedDaysNew"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_WorkedDaysNew"];
                }
                if (Session["Ses_rptHeader_WorkedDaysNew"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_WorkedDaysNew"];
                }
                break;
            case "InOutReport":
                if (Session["Ses_rptFileName_InOutReport"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_InOutReport"]);
                }
                if (Session["Ses_dtHdr_InOutReport"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_InOutReport"];
                }
                if (Session["Ses_dtSource_InOutReport"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_InOutReport"];
                }
                if (Session["Ses_rptHeader_InOutReport"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_InOutReport"];
                }
                break;

            case "EmployeeHistory":
                if (Session["Ses_rptFileName_EmployeeHistory"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeHistory"]);
                }
                if (Session["Ses_dtHdr_EmployeeHistory"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeHistory"];
                }
                if (Session["Ses_dtSource_EmployeeHistory"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeHistory"];
                }
                if (Session["Ses_rptHeader_EmployeeHistory"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeHistory"];
                }
                break;
            case "AllSwipes":
                if (Session["Ses_rptFileName_AllSwipes"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_AllSwipes"]);
                }
                if (Session["Ses_dtHdr_AllSwipes"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_AllSwipes"];
                }
                if (Session["Ses_dtSource_AllSwipes"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_AllSwipes"];
                }
                if (Session["Ses_rptHeader_AllSwipes"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_AllSwipes"];
                }
                break;
            case "MatchedAllSwipes":
                if (Session["Ses_rptFileName_MatchedAllSwipes"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MatchedAllSwipes"]);
                }
                if (Session["Ses_dtHdr_MatchedAllSwipes"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MatchedAllSwipes"];
                }
                if (Session["Ses_dtSource_MatchedAllSwipes"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MatchedAllSwipes"];
                }
                if (Session["Ses_rptHeader_MatchedAllSwipes"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MatchedAllSwipes"];
                }
                break;
            case "Absentees":
                if (Session["Ses_rptFileName_Absentees"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Absentees"]);
                }
                if (Session["Ses_dtHdr_Absentees"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Absentees"];
                }
                if (Session["Ses_dtSource_Absentees"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Absentees"];
                }
                if (Session["Ses_rptHeader_Absentees"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Absentees"];
                }
                break;
            case "LateEntry":
                if (Session["Ses_rptFileName_LateEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LateEntry"]);
                }
                if (Session["Ses_dtHdr_LateEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LateEntry"];
                }
                if (Session["Ses_dtSource_LateEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LateEntry"];
                }
                if (Session["Ses_rptHeader_LateEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LateEntry"];
                }
                break;
            case "Exception":
                if (Session["Ses_rptFileName_Exception"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Exception"]);
                }
                if (Session["Ses_dtHdr_Exception"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Exception"];
                }
                if (Session["Ses_dtSource_Exception"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Exception"];
                }
                if (Session["Ses_rptHeader_Exception"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Exception"];
                }
                break;
            case "EarlyExit":
                if (Session["Ses_rptFileName_EarlyExit"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EarlyExit"]);
                }
                if (Session["Ses_dtHdr_EarlyExit"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EarlyExit"];
                }
                if (Session["Ses_dtSource_EarlyExit"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EarlyExit"];
                }
                if (Session["Ses_rptHeader_EarlyExit"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EarlyExit"];
                }
                break;
            case "LateExit":
                if (Session["Ses_rptFileName_LateExit"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LateExit"]);
                }
                if (Session["Ses_dtHdr_LateExit"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LateExit"];
                }
                if (Session["Ses_dtSource_LateExit"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LateExit"];
                }
                if (Session["Ses_rptHeader_LateExit"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LateExit"];
                }
                break;
            case "OverTime":
                if (Session["Ses_rptFileName_OverTimeAmount"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OverTimeAmount"]);
                }
                if (Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OverTimewithAmount"];
                }
                if (Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OverTimewithAmount"];
                }
                if (Session["Ses_rptHeader_OverTime"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OverTime"];
                }
                break;
            case "OverTimewithAmount":
                if (Session["Ses_rptFileName_OverTimewithAmount"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OverTimewithAmount"]);
                }
                if (Session["Ses_dtHdr_OverTimewithAmount"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OverTimewithAmount"];
                }
                if (Session["Ses_dtSource_OverTimewithAmount"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OverTimewithAmount"];
                }
                if (Session["Ses_rptHeader_OverTimewithAmount"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OverTimewithAmount"];
                }
                break;
            case "Leave":
                if (Session["Ses_rptFileName_Leave"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Leave"]);
                }
                if (Session["Ses_dtHdr_Leave"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Leave"];
                }
                if (Session["Ses_dtSource_Leave"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Leave"];
                }
                if (Session["Ses_rptHeader_Leave"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Leave"];
                }
                break;
            case "DetailedAttendance":
                if (Session["Ses_rptFileName_DetailedAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DetailedAttendance"]);
                }
                if (Session["Ses_dtHdr_DetailedAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DetailedAttendance"];
                }
                if (Session["Ses_dtSource_DetailedAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DetailedAttendance"];
                }
                if (Session["Ses_rptHeader_DetailedAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DetailedAttendance"];
                }
                if (Session["Ses_rptHeaderLabels_DetailedAttendance"] != null)
                {
                    rptHeaderLabels = (DataTable)Session["Ses_rptHeaderLabels_DetailedAttendance"];
                }
                break;
            case "MonthlyAttendance":
                if (Session["Ses_rptFileName_MonthlyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthlyAttendance"]);
                }
                if (Session["Ses_dtHdr_MonthlyAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthlyAttendance"];
                }
                if (Session["Ses_dtSource_MonthlyAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthlyAttendance"];
                }
                if (Session["Ses_dtSource1_MonthlyAttendance"] != null)
                {
                    dtSource1 = (DataTable)Session["Ses_dtSource1_MonthlyAttendance"];
                }
                if (Session["Ses_rptHeader_MonthlyAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthlyAttendance"];
                }
                break;
            case "ContractorAttendanceReport":
                if (Session["Ses_rptFileName_GeneralContractorAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_GeneralContractorAttendance"]);
                }
                if (Session["Ses_dtHdr_GeneralContractorAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_GeneralContractorAttendance"];
                }
                if (Session["Ses_dtSource_GeneralContractorAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_GeneralContractorAttendance"];
                }
                if (Session["Ses_dtSource1_ContractorAttendance"] != null)
                {
                    dtSource1 = (DataTable)Session["Ses_dtSource1_ContractorAttendance"];
                }
                if (Session["Ses_rptHeader_GeneralContractorAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_GeneralContractorAttendance"];
                }
                break;
            case "MonthlyAttendanceDetail":
                if (Session["Ses_rptFileName_MonthlyAttendanceDetail"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthlyAttendanceDetail"]);
                }
                if (Session["Ses_dtHdr_MonthlyAttendanceDetail"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthlyAttendanceDetail"];
                }
                if (Session["Ses_dtSource_MonthlyAttendanceDetail"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthlyAttendanceDetail"];
                }
                if (Session["Ses_rptHeader_MonthlyAttendanceDetail"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthlyAttendanceDetail"];
                }
                if (Session["Ses_dtSource_MonthlyAttendanceDetailData2"] != null)
                {
                    dt1 = (DataTable)Session["Ses_dtSource_MonthlyAttendanceDetailData2"];
                }
                break;
            case "TotalDays":
                if (Session["Ses_rptFileName_TotalDays"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_TotalDays"]);
                }
                if (Session["Ses_dtHdr_TotalDays"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_TotalDays"];
                }
                if (Session["Ses_dtSource_TotalDays"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_TotalDays"];
                }
                if (Session["Ses_rptHeader_TotalDays"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_TotalDays"];
                }
                break;
            case "Punctuality":
                if (Session["Ses_rptFileName_Punctuality"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Punctuality"]);
                }
                if (Session["Ses_dtHdr_Punctuality"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Punctuality"];
                }
                if (Session["Ses_dtSource_Punctuality"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Punctuality"];
                }
                if (Session["Ses_rptHeader_Punctuality"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Punctuality"];
                }
                break;
            case "Discrepancy":
                if (Session["Ses_rptFileName_Discrepancy"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Discrepancy"]);
                }
                if (Session["Ses_dtHdr_Discrepancy"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Discrepancy"];
                }
                if (Session["Ses_dtSource_Discrepancy"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Discrepancy"];
                }
                if (Session["Ses_rptHeader_Discrepancy"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Discrepancy"];
                }
                break;
            case "Shift":
                if (Session["ses_rptFileName_Shift"] != null)
                {
                    rptFileName = Convert.ToString(Session["ses_rptFileName_Shift"]);
                }
                if (Session["Ses_dtHdr_Shift"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Shift"];
                }
                if (Session["Ses_dtSource_Shift"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Shift"];
                }
                if (Session["Ses_rptHeader_Shift"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Shift"];
                }
                break;
            case "ShiftWise":
                if (Session["ses_rptFileName_Shiftwise"] != null)
                {
                    rptFileName = Convert.ToString(Session["ses_rptFileName_Shiftwise"]);
                }
                if (Session["Ses_dtHdr_Shiftwise"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Shiftwise"];
                }
                if (Session["Ses_dtSource_Shiftwise"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Shiftwise"];
                }
                if (Session["Ses_rptHeader_Shiftwise"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Shiftwise"];
                }
                break;
            case "EmployeeShiftAllocation":
                if (Session["Ses_rptFileName_EmployeeShiftAllocation"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeShiftAllocation"]);
                }
                if (Session["Ses_dtHdr_EmployeeShiftAllocation"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeShiftAllocation"];
                }
                if (Session["Ses_dtSource_EmployeeShiftAllocation"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeShiftAllocation"];
                }
                if (Session["Ses_rptHeader_EmployeeShiftAllocation"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeShiftAllocation"];
                }

                if (Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "158")
                {
                    {
                        if (Session["Ses_dtSource2_EmployeeShiftAllocationtbl2"] != null)
                        {
                            dtSourceShift = (DataTable)Session["Ses_dtSource2_EmployeeShiftAllocationtbl2"];
                        }
                    }
                }
                break;
            case "DailyAttendance":
                if (Session["Ses_rptFileName_DailyAttendance"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DailyAttendance"]);
                }
                if (Session["Ses_dtHdr_DailyAttendance"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DailyAttendance"];
                }
                if (Session["Ses_dtSource_DailyAttendance"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DailyAttendance"];
                }
                if (Session["Ses_rptHeader_DailyAttendance"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DailyAttendance"];
                }
                break;
            case "EmployeeDetails":
                if (Session["Ses_rptFileName_EmployeeDetails"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_EmployeeDetails"]);
                }
                if (Session["Ses_dtHdr_EmployeeDetails"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_EmployeeDetails"];
                }
                if (Session["Ses_dtSource_EmployeeDetails"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_EmployeeDetails"];
                }
                if (Session["Ses_rptHeader_EmployeeDetails"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_EmployeeDetails"];
                }
                break;
            case "DocumentExpiry":
                if (Session["Ses_rptFileName_DocumentExpiry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DocumentExpiry"]);
                }
                if (Session["Ses_dtHdr_DocumentExpiry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DocumentExpiry"];
                }
                if (Session["Ses_dtSource_DocumentExpiry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DocumentExpiry"];
                }
                if (Session["Ses_rptHeader_DocumentExpiry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DocumentExpiry"];
                }
                break;
            case "AuditTrail":
                if (Session["Ses_rptFileName_AuditTrail"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_AuditTrail"]);
                }
                if (Session["Ses_dtHdr_AuditTrail"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_AuditTrail"];
                }
                if (Session["Ses_dtSource_AuditTrail"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_AuditTrail"];
                }
                if (Session["Ses_rptHeader_AuditTrail"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_AuditTrail"];
                }
                break;
            case "MonthClosure":
                if (Session["Ses_rptFileName_MonthClosure"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_MonthClosure"]);
                }
                if (Session["Ses_dtHdr_MonthClosure"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_MonthClosure"];
                }
                if (Session["Ses_dtSource_MonthClosure"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_MonthClosure"];
                }
                if (Session["Ses_rptHeader_MonthClosure"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_MonthClosure"];
                }
                break;
            case "YearClosure":
                if (Session["Ses_rptFileName_YearClosure"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_YearClosure"]);
                }
                if (Session["Ses_dtHdr_YearClosure"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_YearClosure"];
                }
                if (Session["Ses_dtSource_YearClosure"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_YearClosure"];
                }
                if (Session["Ses_rptHeader_YearClosure"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_YearClosure"];
                }
                break;
            case "Permission":
                if (Session["Ses_rptFileName_Permission"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Permission"]);
                }
                if (Session["Ses_dtHdr_Permission"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Permission"];
                }
                if (Session["Ses_dtSource_Permission"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Permission"];
                }
                if (Session["Ses_rptHeader_Permission"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Permission"];
                }
                break;
            case "ManualTimeEntry":
                if (Session["Ses_rptFileName_ManualTimeEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_ManualTimeEntry"]);
                }
                if (Session["Ses_dtHdr_ManualTimeEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_ManualTimeEntry"];
                }
                if (Session["Ses_dtSource_ManualTimeEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_ManualTimeEntry"];
                }
                if (Session["Ses_rptHeader_ManualTimeEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_ManualTimeEntry"];
                }
                break;
            case "OnDutyEntry":
                if (Session["Ses_rptFileName_OnDutyEntry"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_OnDutyEntry"]);
                }
                if (Session["Ses_dtHdr_OnDutyEntry"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_OnDutyEntry"];
                }
                if (Session["Ses_dtSource_OnDutyEntry"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_OnDutyEntry"];
                }
                if (Session["Ses_rptHeader_OnDutyEntry"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_OnDutyEntry"];
                }
                break;

            case "ShiftNotAllocated":
                if (Session["Ses_rptFileName_ShiftNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_ShiftNotAllocated"]);
                }
                if (Session["Ses_dtHdr_ShiftNotAllocated"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_ShiftNotAllocated"];
                }
                if (Session["Ses_dtSource_ShiftNotAllocated"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_ShiftNotAllocated"];
                }
                if (Session["Ses_rptHeader_ShiftNotAllocated"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_ShiftNotAllocated"];
                }
                break;
            case "LeavePolicyNotAllocated":
                if (Session["Ses_rptFileName_LeavePolicyNotAllocated"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LeavePolicyNotAllocated"]);
                }
                if (Session["Ses_dtHdr_LeavePolicyNotAllocated"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LeavePolicyNotAllocated"];
                }
                if (Session["Ses_dtSource_LeavePolicyNotAllocated"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LeavePolicyNotAllocated"];
                }
                if (Session["Ses_rptHeader_LeavePolicyNotAllocated"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LeavePolicyNotAllocated"];
                }
                break;
            case "SummaryReport":
                if (Session["Ses_rptFileName_Summary"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Summary"]);
                }
                if (Session["Ses_dtHdr_Summary"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Summary"];
                }
                if (Session["Ses_dtSource_Summary"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Summary"];
                }
                if (Session["Ses_rptHeader_Summary"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Summary"];
                }
                break;
            case "RawData":
                if (Session["Ses_rptFileName_RawData"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_RawData"]);
                }
                if (Session["Ses_dtHdr_RawData"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_RawData"];
                }
                if (Session["Ses_dtSource_RawData"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_RawData"];
                }
                if (Session["Ses_rptHeader_RawData"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_RawData"];
                }
                break;
            case "RawData_Latest":
                if (Session["Ses_rptFileName_RawData_Latest"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_RawData_Latest"]);
                }
                if (Session["Ses_dtHdr_RawData_Latest"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_RawData_Latest"];
                }
                if (Session["Ses_dtSource_RawData_Latest"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_RawData_Latest"];
                }
                if (Session["Ses_rptHeader_RawData_Latest"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_RawData_Latest"];
                }
                break;
            case "WeeklyWorkHours":
                if (Session["Ses_rptFileName_Cumulative"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Cumulative"]);
                }
                if (Session["Ses_dtHdr_Cumulative"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Cumulative"];
                }
                if (Session["Ses_dtSource_Cumulative"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Cumulative"];
                }
                if (Session["Ses_dtSourceDetails_Cumulative"] != null)
                {
                    dtSourceDetails = (DataTable)Session["Ses_dtSourceDetails_Cumulative"];

                }
                if (Session["Ses_rptHeader_Cumulative"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Cumulative"];
                }
                break;
            case "TimeSheet":
                if (Session["Ses_rptFileName_TimeSheet"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_TimeSheet"]);
                }
                if (Session["Ses_dtHdr_TimeSheet"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_TimeSheet"];
                }
                if (Session["Ses_dtSource_TimeSheet"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_TimeSheet"];
                }
                if (Session["Ses_rptHeader_TimeSheet"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_TimeSheet"];
                }
                break;
            case "LeaveAnalysis":
                if (Session["Ses_rptFileName_LeaveAnalysis"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_LeaveAnalysis"]);
                }
                if (Session["Ses_dtHdr_LeaveAnalysis"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_LeaveAnalysis"];
                }
                if (Session["Ses_dtSource_LeaveAnalysis"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_LeaveAnalysis"];
                }
                if (Session["Ses_rptHeader_LeaveAnalysis"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_LeaveAnalysis"];
                }
                break;

            case "DailyWagesPenalty":
                if (Session["Ses_rptFileName_DailyWages_Welronix"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_DailyWages_Welronix"]);
                }
                if (Session["Ses_dtHdr_DailyWages_Welronix"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_DailyWages_Welronix"];
                }
                if (Session["Ses_dtSource_DailyWages_Welronix"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_DailyWages_Welronix"];
                }
                if (Session["Ses_rptHeader_DailyWages_Welronix"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_DailyWages_Welronix"];
                }
                break;
            case "PayrollDetail":
                if (Session["Ses_rptFileName_Payroll_Welronix"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_Payroll_Welronix"]);
                }
                if (Session["Ses_dtHdr_Payroll_Welronix"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_Payroll_Welronix"];
                }
                if (Session["Ses_dtSource_Payroll_Welronix"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_Payroll_Welronix"];
                }
                if (Session["Ses_rptHeader_Payroll_Welronix"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_Payroll_Welronix"];
                }
                break;
            case "CanteenReport":
                if (Session["Ses_rptFileName_CanteenReport"] != null)
                {
                    rptFileName = Convert.ToString(Session["Ses_rptFileName_CanteenReport"]);
                }
                if (Session["Ses_dtHdr_CanteenReport"] != null)
                {
                    dtHdr = (DataTable)Session["Ses_dtHdr_CanteenReport"];
                }
                if (Session["Ses_dtSource_CanteenReport"] != null)
                {
                    dtSource = (DataTable)Session["Ses_dtSource_CanteenReport"];
                }
                if (Session["Ses_rptHeader_CanteenReport"] != null)
                {
                    rptHeader = (DataTable)Session["Ses_rptHeader_CanteenReport"];
                }
                break;
        }


        int chkInstalled = 0;
        chkInstalled = objCommon.CheckPageExistsInLicense(185);
        if (chkInstalled == 1 && strReportName == "DetailedAttendance")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
            rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "CountfactorWorkingdays")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["dt_TotalWorkingDays"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "MonthlyAttendance" || strReportName == "ContractorAttendanceReport")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
            rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
            if (dtSource1 != null)
            {
                rptDoc.Database.Tables["Table1"].SetDataSource(dtSource1);
            }
            rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]));
            rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]));
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "WeeklyWorkHours")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Weekly_Work_Hours"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.Database.Tables["WeekDayDetails"].SetDataSource(dtSourceDetails);

            if (Convert.ToString(Session["Report_Type"]) == "DetailedReport")
            {
                rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]), "WeekDayDetails");
                rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]), "WeekDayDetails");
                rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            }
            else
            {
                rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            }

            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "TimeSheet")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["TimeSheet"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);

            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "RawData")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["RawData"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);
            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "Exception")
        {
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["Exception"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);

            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else if (strReportName == "RawData_Latest")
        {
            
            rptDoc.Load(rptFileName);
            rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
            rptDoc.Database.Tables["RawData"].SetDataSource(dtSource);
            rptDoc.Database.Tables["dt_Header"].SetDataSource(dtHdr);

            rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
            rptViewer.ReportSource = rptDoc;
            rptViewer.ID = strReportName;
            rptViewer.DataBind();
            rptDoc.Clone();
        }
        else
        {
            if (strReportName == "Payslip")
            {

                rptDoc.Load(rptFileName);
                rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);
                rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
                rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);

                rptViewer.ID = strReportName;
                rptViewer.DataBind();
                rptDoc.Clone();
            }

            rptDoc.Load(rptFileName);

            if (rptFileName.Contains("EmployeeShiftAllocation") && Convert.ToString(Session["packageID"]) != "" && Convert.ToString(Session["packageID"]) == "158")
            {
                rptDoc.Load(rptFileName);
                rptDoc.Database.Tables["Table1"].SetDataSource(dtSourceShift);
            }

            rptDoc.Database.Tables["Header"].SetDataSource(dtHdr);

            if (ReportName != "WeeklyWorkHours_Angler")
            {
                rptDoc.Database.Tables["Table"].SetDataSource(dtSource);
            }
            else if (ReportName == "WeeklyWorkHours_Angler")
            {
                rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
                rptDoc.Database.Tables["Summary"].SetDataSource(dtSource);
                rptDoc.Database.Tables["Details"].SetDataSource(dtSourceDetails);
            }

            if (rptFileName.Contains("WeeklyWorkHours_Angler"))
            {
                rptDoc.Load(rptFileName);
                // source header                    
                rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
                rptDoc.Database.Tables["Summary"].SetDataSource(dtSource);

                dtSourceDetails = (DataTable)Session["Ses_rptFileName_CumulativeDetails"];
                // source detail 
                rptDoc.Database.Tables["Details"].SetDataSource(dtSourceDetails);

                rptViewer.ReportSource = rptDoc;
                rptViewer.DataBind();
                rptDoc.Clone();
            }
            else
            {
                dt = new DataTable();

                if (rptHeader == null)
                { rptHeader = dt; }
                if (dt1 != null && dt1.Rows.Count > 0)
                {
                    rptDoc.Database.Tables["Table1"].SetDataSource(dt1);
                }
                if (strReportName == "EmployeeInOut")
                {
                    rptDoc.Database.Tables["Table1"].SetDataSource(dt3);
                }
                if (ReportName != "WeeklyWorkHours_Angler")
                {
                    rptDoc.Database.Tables["Table_1"].SetDataSource(rptHeader);
                }
                else
                {
                    rptDoc.Database.Tables["Table"].SetDataSource(rptHeader);
                }
                if (rptFileName.IndexOf("SummaryReport.rpt") > 0 || rptFileName.IndexOf("SummaryReport_AR.rpt") > 0)
                {
                    dt2 = new DataTable();
                    dt2 = (DataTable)Session["Ses_dtSource_SummaryShift"];
                    rptDoc.Database.Tables["Table1"].SetDataSource(dt2);
                }
                if (rptFileName.IndexOf("CopyMovementsEntry.rpt") > 0)
                {
                    rptDoc.Database.Tables["MovShiftNotAllocated"].SetDataSource(dtMovShiftNotAllocated);
                }
                if (rptFileName.IndexOf("detailedAttendance.rpt") > 0)
                {
                    rptDoc.Database.Tables["HeaderLabels"].SetDataSource(rptHeaderLabels);
                }
                if (rptFileName.IndexOf("detailedAttendance_AR.rpt") > 0)
                {
                    rptDoc.Database.Tables["HeaderLabels"].SetDataSource(rptHeaderLabels);
                }
                if (rptFileName.Contains("Rptleave.rpt") || rptFileName.Contains("RptUnPlanedleave.rpt"))
                {
                    
                    rptDoc.Database.Tables["MonthName"].SetDataSource(Session["Session_dtMonthName"]);
                    ParameterFields paramFields1 = new ParameterFields();
                    ParameterField field2 = new ParameterField();
                   
                    ParameterDiscreteValue discreteValue5 = new ParameterDiscreteValue();
                    field2.Name = "IntimationType";
                    discreteValue5.Value = chkunplan == 0;
                    field2.CurrentValues.Add(discreteValue5);
                    rptViewer.ParameterFieldInfo.Add(field2);                       
                }

                if (strReportName != "EmployeeInOut" && strReportName != "DailyWagesPenalty")
                {
                    rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]));
                    rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]));
                    rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(System.DateTime.Now.ToString()));
                }
                

                if (strReportName == "EmployeeInOut")
                {
                    if (strReportType == "Details")
                    {
                        rptDoc.SetParameterValue("FromDate", Convert.ToString(dtFrom));
                        rptDoc.SetParameterValue("ToDate", Convert.ToString(dtTo));
                        rptDoc.SetParameterValue("Display", Convert.ToString(Session["strReportType"]));
                        rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]));
                        rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]));
                    }
                    else
                    {
                        rptDoc.SetParameterValue("DtFormat", Convert.ToString(Session["MDateFormat"]));
                        rptDoc.SetParameterValue("UTCDateTime", Convert.ToString(Session["EmployeeCountryGetDateTime"]));
                        rptDoc.SetParameterValue("TimeFormat", Convert.ToString(Session["MTimeFormat"]));
                    }
                }
                rptViewer.ReportSource = rptDoc;
                rptViewer.ID = strReportName;
                rptViewer.DataBind();
                rptDoc.Clone();
            }
        }

    }

    #endregion



}
