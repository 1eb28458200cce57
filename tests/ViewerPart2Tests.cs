using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>R1 (issue 11): the report viewer's leave, permission, entry, shift, employee, closure and payroll reports over the seeded
    /// rows (issue 11's block of db/seed.sql and the leaves, permissions, shifts and balances seeded before it) and the attendance the service processed.
    /// Each report must list exactly the employees the seeded rows are about, with a value of their rows.</summary>
    public class ViewerPart2Tests : IClassFixture<ServiceFixture>
    {
        private const string Viewer = "Reports/TA_UI_Report_ReportViewer.aspx?";
        private const string Filter = "&dtFrom=2026-11-01&dtTo=2026-11-30&empid=&shft=0&EmpName=&Level=&EmpCategory=0&EmpType=0&ParentLevelId=0" +
            "&UserGroupName=SuperAdmin&GradeLevel=G1&SwipeCard=&Designation=0&Gender=Both";
        private static readonly string[] Codes = { "E001", "E002", "E003", "E004", "E005" };

        /// <summary>The report's query string as its filter page builds it: the filter, with the report's own values in place of the filter's.</summary>
        private static string Query(string report, string from, string to)
        {
            string filter = Filter.Replace("2026-11-01", from).Replace("2026-11-30", to);
            foreach (string pair in report.Split('&'))
            {
                filter = Regex.Replace(filter, "&" + pair.Split('=')[0] + "=[^&]*", "");
            }
            return Viewer + "ReportName=" + report + filter;
        }

        private static string Open(string report, string from = "2026-11-01", string to = "2026-11-30")
        {
            using (Site site = Site.LoggedIn("viewer11", "viewer123"))
            {
                return site.Get(Query(report, from, to));
            }
        }

        [Theory]
        [InlineData("Leave&LeaveReportType=Details&LeaveType=&Status=All", "E001 E002 E003 E005", "Family function")]
        [InlineData("Leave&LeaveReportType=Summary&LeaveType=CL&Status=Approved", "E001 E002 E003", ">Casual Leave<")]
        [InlineData("Leave_Angler&LeaveReportType=Details&LeaveType=&Status=All&Normal=True&Planned=1", "E002 E003", ">November 2026<")]
        [InlineData("LeaveAnalysis&strLeavePlanned=&strLeaveWI=&strLeaveWOI=", "E001 E002 E003 E005", ">12 (09:00-10:00)<")]
        [InlineData("LeaveAnalysis&strLeavePlanned=&strLeaveWI=WI&strLeaveWOI=", "E001 E002 E003 E005", ">13(CL)<")]
        [InlineData("Permission&Status=All", "E001 E005", "School visit")]
        [InlineData("ManualTimeEntry&Status=Approved", "E002", "Forgot to punch out")]
        [InlineData("LeavePolicyNotAllocated", "E001 E004 E005", "Leave Policy Not Allocated Report")]
        [InlineData("EmployeeHistory", "E001 E002 E003 E004 E005", ">asha@demo.local<")]
        [InlineData("DocumentExpiry", "E001", ">P1234567<")]
        [InlineData("MonthClosure&MonthClosureId=1", "E001 E002 E004", ">66560.00<")]
        [InlineData("YearClosure&YearSettingsId=1", "E001 E002 E003 E004 E005", ">10.00<")]
        [InlineData("Payslip", "E001 E002 E004", ">Late penalty<")]
        [InlineData("PayrollDetail", "E001 E002 E004", ">30720.00<")]
        [InlineData("DailyWagesPenalty&isDetailed=1", "E004", ">800.00<")]
        [InlineData("DailyWagesPenalty&isDetailed=0", "E004", ">800.00<")]
        [InlineData("Shiftwise&shft=1&Level=1", "E001 E002 E003 E004 E005", ">General<", "2026-11-02", "2026-11-02")]
        [InlineData("Shift&shft=0", "E001 E002 E003 E004 E005", ">Morning<", "2026-11-17", "2026-11-17")]
        [InlineData("Shift&shft=0", "E001 E002 E003 E004 E005", ">Not Allocated<", "2025-12-15", "2025-12-15")]
        [InlineData("EmployeeShiftAllocation", "E001 E002 E003 E004 E005", ">Morning<", "2026-11-14", "2026-11-18")]
        [InlineData("Report_Employee_Shift_Allocation&ReportType=0", "E001 E002 E003 E004 E005", ">Off<", "2026-11-14", "2026-11-18")]
        [InlineData("Report_Employee_Shift_Allocation&ReportType=1", "E001 E002 E003 E004 E005", "Shift Not Allocated Report", "2025-12-20", "2026-01-10")]
        [InlineData("ShiftNotAllocated", "E001 E002 E003 E004 E005", "Shift Not Allocated Report", "2025-12-20", "2026-01-10")]
        public void ReportListsTheSeededRows(string report, string expected, string text, string from = "2026-11-01", string to = "2026-11-30")
        {
            string page = Open(report, from, to);
            Assert.DoesNotContain("There is no record", page);
            Assert.Contains(text, page);
            foreach (string code in Codes)
            {
                Assert.True(page.Contains(">" + code + "<") == expected.Contains(code), code + (expected.Contains(code) ? " missing" : " not expected"));
            }
        }

        [Fact]
        public void AuditTrailListsTheTableAndOperationAskedFor()
        {
            string page = Open("AuditTrail&TableDescription=Employee&Operation=All");
            Assert.Contains("E004 David Paul: flexible hours set", page);
            Assert.DoesNotContain("Shift Morning added", page);
            Assert.DoesNotContain("E099 Test Person deleted", page);
        }

        [Theory]
        [InlineData("Permission&Status=All&empid=NOBODY")]
        [InlineData("Shift&shft=3")]
        [InlineData("MonthClosure&MonthClosureId=2")]
        public void FilterMatchingNothingSaysThereIsNoRecord(string report)
        {
            Assert.Contains("There is no record", Open(report, "2026-11-17", "2026-11-17"));
        }

        [Theory]
        [InlineData("Leave&LeaveReportType=Details&LeaveType=&Status=All", "PDF")]
        [InlineData("Leave_Angler&LeaveReportType=Details&LeaveType=&Status=All&Normal=True&Planned=0", "Excel")]
        [InlineData("LeaveAnalysis&strLeavePlanned=&strLeaveWI=&strLeaveWOI=", "PDF")]
        [InlineData("Permission&Status=All", "Excel")]
        [InlineData("ShiftNotAllocated", "PDF")]
        public void ExportDownloadsTheReport(string report, string format)
        {
            using (Site site = Site.LoggedIn("viewer11", "viewer123"))
            {
                string type;
                byte[] file = site.GetBytes(Query(report + "&isPDFExcel=" + format, report.StartsWith("Shift") ? "2025-12-20" : "2026-11-01", "2026-11-30"), out type);
                Assert.True(file.Length > 0);
                Assert.DoesNotContain("text/html", type);
            }
        }
    }
}
