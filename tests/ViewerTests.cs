/*
 * Renders the report viewer over seeded and service-processed attendance and checks that each
 * report lists exactly the employees the seed data concerns. Most tests go through Open, which
 * logs in as the super administrator, merges a report-specific query into the shared Filter and
 * returns the HTML. ShowsExactly and Site.ListsExactly then compare the E001..E005 codes found in
 * table cells with the expected set. Tests that need extra rows insert them through Db, often with
 * ids far from the seeded ones, and delete them in a finally block. The class shares a
 * ServiceFixture, which one test asks to process data before reading a report, while the
 * scheduled-run test calls the viewer without any login.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Cryptographys;
using Xunit;

namespace Tests
{
    /// <summary>The report viewer's reports over the attendance of November 2026 that the service processed and the other seeded rows
    /// (leaves, permissions, shifts, entries, documents, audit rows, closures and payroll). Each report must list exactly the employees
    /// that the days and rows db/seed.sql states for it are about.</summary>
    public class ViewerTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Ends with '?', so ReportName and the filter are appended directly.
        /// </summary>
        private const string Viewer = "Reports/TA_UI_Report_ReportViewer.aspx?";
        /// <summary>
        /// Every pair starts with '&amp;'. Open relies on this "&amp;key=" shape to remove the keys
        /// a query redefines.
        /// </summary>
        private const string Filter = "&dtFrom=2026-11-01&dtTo=2026-11-30&empid=&shft=0&EmpName=&Level=&EmpCategory=0&EmpType=0&ParentLevelId=0" +
            "&UserGroupName=SuperAdmin&GradeLevel=G1&SwipeCard=&Designation=0&Gender=Both";
        /// <summary>
        /// Space-separated, because expected lists are split on spaces.
        /// </summary>
        private const string All = "E001 E002 E003 E004 E005";

        private readonly ServiceFixture fixture;

        public ViewerTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>The report with the filter's values, the query's own values in place of the filter's.</summary>
        private static string Open(string query, string from = "2026-11-01", string to = "2026-11-30")
        {
            // The default bounds match the filter's own, so the replacement changes nothing unless
            // other dates are given.
            string filter = Filter.Replace("2026-11-01", from).Replace("2026-11-30", to);
            // Removes each key the query sets from the filter so it is not sent twice. For
            // example, "DetailedAttendanceSummary&EmpCategory=2&EmpType=2" strips "&EmpCategory=0"
            // and "&EmpType=0". The leading report name has no '=', so its pattern matches
            // nothing, and "&Level=" cannot match inside "&GradeLevel=".
            foreach (string pair in query.Split('&')) filter = Regex.Replace(filter, "&" + pair.Split('=')[0] + "=[^&]*", "");
            // Each call logs in afresh and disposes its client, so no session is shared between
            // reports.
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                return site.Get(Viewer + "ReportName=" + query + filter);
            }
        }

        /// <summary>The report shows November in its header and exactly the expected employees.</summary>
        private static void ShowsExactly(string page, string expected)
        {
            // Accepts the month's last day in either of two formats by normalising one into the
            // other before the check.
            Assert.Contains("30-Nov-2026", page.Replace("30/11/2026", "30-Nov-2026"));
            Site.ListsExactly(page, expected.Split(' '));
        }

        /// <summary>Late in: E001 03, E002 05 and 12, E004 03; early out: E001 04, E002 06, E004 05; early entry: E001 05; late exit
        /// (OT): E001 05, E002 07, E004 04; absent: E002 03 and 10 (in punch only), E003 07-09 and 12; less hours: the late, early and
        /// half days; in punch 10 min or more off the shift start: E001, E002, E004. E005 has none of these.</summary>
        [Theory]
        [InlineData("EarlyExit&Normal=Normal", "E001 E002 E004")]
        [InlineData("EarlyEntry&Normal=Normal", "E001")]
        [InlineData("LateExit", "E001 E002 E004")]
        [InlineData("Exception", "E001 E002 E004")]
        [InlineData("Absentees&Normal=True&ContAbsentDays=0", "E002 E003")]
        [InlineData("Absentees&Normal=True&ContAbsentDays=2", "E003")]
        [InlineData("Discrepancy", "E002")]
        [InlineData("Punctuality&Normal=True", All)]
        [InlineData("InOutReport", All)]
        [InlineData("EmployeeInOut&ReportType=Summary", All)]
        [InlineData("EmployeeInOut&ReportType=Details", All)]
        [InlineData("DetailedAttendance", All)]
        [InlineData("DetailedAttendanceSummary", All)]
        [InlineData("DetailedAttendanceSummary&EmpCategory=2&EmpType=2", "E004")]
        [InlineData("Report_Monthly_Attendance&MinWorkHours=8", All)]
        [InlineData("MonthlyAttendance&MinWorkHours=8", All)]
        [InlineData("LabourMonthlyAttendance&MinWorkHours=8", All)]
        [InlineData("MonthlyAttendanceBreakHours&MinWorkHours=8", All)]
        [InlineData("GeneralMonthlyAttendance", All)]
        [InlineData("TotalDays&NoOfDays=1&TotalDays=>=", All)]
        [InlineData("TotalDays&NoOfDays=7&TotalDays==", "E002 E003")]
        [InlineData("LessHoursWorked&LessHoursWorked_SummaryOrDetail=D", "E001 E002 E004")]
        [InlineData("CountfactorWorkingdays", All)]
        [InlineData("WeeklyWorkHours", All)]
        [InlineData("WeeklyWorkHours_Angler", All)]
        [InlineData("OverTime&Status=All&SanctionType=OverTime", "E001 E002 E004")]
        [InlineData("OverTimewithAmount&Status=All&OverTimeReportType=Details", "E001 E002 E004")]
        [InlineData("ForPayroll", All)]
        [InlineData("DeviationWorkHours", All)]
        [InlineData("DailyDeviation", "E001 E002 E004")]
        [InlineData("InPunchDeviationHrs&MaxDeviationHrs=0:10&PunchType=", "E001 E002 E004")]
        [InlineData("TimeSheet", All)]
        [InlineData("ContractorAttendanceReport", "E004")]
        [InlineData("EmployeeDetails&EmpStatus=Active&expiryDays=", All)]
        public void ReportListsTheProcessedDaysItIsAbout(string report, string expected)
        {
            // Each row's query is merged into the November filter by Open, and the report must
            // list exactly the row's codes.
            ShowsExactly(Open(report), expected);
        }

        /// <summary>In punch deviation from an afternoon shift's start: an employee of the demo company on a 02:00 PM shift, in at 14:00
        /// on 02-Nov and at 14:25 on 03-Nov, processed by the service, deviates 25 minutes on 03-Nov only.</summary>
        [Fact]
        public void InPunchDeviationReadsTheAfternoonShiftStart()
        {
            try
            {
                // Ids of 9911 keep these rows apart from the seeded ones. The clock rows are keyed
                // by the swipe card C9911, not by the employee id, and the shift start is stored
                // as 12-hour text.
                Db.Execute("INSERT INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_WorkHours, Shift_FirstHalfWorkingHours, " +
                    "Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES (9911, 'Afternoon', 1, '02:00 PM', '10:00 PM', '08:00', '04:00', '04:00', '06:00 PM', 240, 420); " +
                    "INSERT INTO TA_Tbl_Employee (Employee_Id, Employee_Code_Id, Employee_Name, CompanyId, LevelId, SwipeCard) VALUES (9911, 'E9911', 'Afternoon Shift', 1, 1, 'C9911'); " +
                    "INSERT INTO TA_Tbl_EmployeeShift (Employee_Id, Shift_Id, FromDate) VALUES (9911, 9911, '2026-01-01'); " +
                    "INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES " +
                    "('C9911', '2026-11-02', '2026-11-02', '14:00', '2026-11-02', '22:00'), ('C9911', '2026-11-03', '2026-11-03', '14:25', '2026-11-03', '22:00')");
                // The fixture processes the inserted punches first, so the report has processed
                // rows to read.
                fixture.Call("ProcessData", 1);
                // empid restricts the report to the test employee and the two inserted days.
                string page = Open("InPunchDeviationHrs&MaxDeviationHrs=0:10&PunchType=&empid=E9911", "2026-11-02", "2026-11-03");
                Assert.Equal(1, Regex.Matches(page, ">E9911<").Count);
                // The punch at 14:25 is 25 minutes after the 14:00 start, above the 0:10 limit.
                // The punch at 14:00 deviates by 0, which is why only one row appears.
                Assert.Contains(">25<", page);
            }
            finally
            {
                // Processed rows and punches go first, then the shift link, the employee and the
                // shift.
                Db.Execute("DELETE FROM TA_Tbl_ProcessedData WHERE Employee_Id = 9911; DELETE FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = 'C9911'; " +
                    "DELETE FROM TA_Tbl_EmployeeShift WHERE Employee_Id = 9911; DELETE FROM TA_Tbl_Employee WHERE Employee_Id = 9911; DELETE FROM TA_Tbl_Shift WHERE Shift_Id = 9911");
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
        [InlineData("EmployeeHistory", All, ">asha@demo.local<")]
        [InlineData("DocumentExpiry", "E001", ">P1234567<")]
        [InlineData("MonthClosure&MonthClosureId=1", "E001 E002 E004", ">66560.00<")]
        [InlineData("YearClosure&YearSettingsId=1", All, ">10.00<")]
        [InlineData("Payslip", "E001 E002 E004", ">Late penalty<")]
        [InlineData("PayrollDetail", "E001 E002 E004", ">30720.00<")]
        [InlineData("DailyWagesPenalty&isDetailed=1", "E004", ">800.00<")]
        [InlineData("DailyWagesPenalty&isDetailed=0", "E004", ">800.00<")]
        [InlineData("DailyWagesPenalty&isDetailed=1", "E004", "<h3>RptDailyWagesWelronix_Detailed</h3>")]
        [InlineData("DailyWagesPenalty&isDetailed=0", "E004", "<h3>RptDailyWagesWelronix_Summary</h3>")]
        [InlineData("OverTimewithAmount&Status=All&OverTimeReportType=Details", "E001 E002 E004", "<h3>OverTimewithAmount_DetailsReport</h3>")]
        [InlineData("Leave_Angler&LeaveReportType=Summary&LeaveType=&Status=All&Normal=True&Planned=1", "E001 E002 E003 E005", "<h3>RptLeave_SummaryReport</h3>")]
        [InlineData("Shiftwise&shft=1&Level=1", All, ">General<", "2026-11-02", "2026-11-02")]
        [InlineData("Shift&shft=0", All, ">Morning<", "2026-11-17", "2026-11-17")]
        [InlineData("Shift&shft=0", All, ">Not Allocated<", "2025-12-15", "2025-12-15")]
        [InlineData("EmployeeShiftAllocation", All, ">Morning<", "2026-11-14", "2026-11-18")]
        [InlineData("Report_Employee_Shift_Allocation&ReportType=0", All, ">Off<", "2026-11-14", "2026-11-18")]
        [InlineData("Report_Employee_Shift_Allocation&ReportType=1", All, "Shift Not Allocated Report", "2025-12-20", "2026-01-10")]
        [InlineData("ShiftNotAllocated", All, "Shift Not Allocated Report", "2025-12-20", "2026-01-10")]
        public void ReportListsTheSeededRows(string report, string expected, string text, string from = "2026-11-01", string to = "2026-11-30")
        {
            // The text proves the report's own content is present, not just the employee codes.
            string page = Open(report, from, to);
            Assert.Contains(text, page);
            Site.ListsExactly(page, expected.Split(' '));
        }

        /// <summary>E005's temporary Morning shift on a day before any permanent shift starts (2026-01-01).</summary>
        [Fact]
        public void ShiftReportListsATemporaryShiftOfADayWithoutPermanentShifts()
        {
            // Employee 5 gets shift 2 for one day, a day with no permanent shift.
            Db.Execute("INSERT INTO TA_Tbl_TempShift (Employee_Id, Shift_Id, FromDate, ToDate) VALUES (5, 2, '2025-12-10', '2025-12-10')");
            try
            {
                string page = Open("Shift&shft=0&empid=E005", "2025-12-10", "2025-12-10");
                Assert.Contains(">Morning<", page);
                Site.ListsExactly(page, new[] { "E005" });
            }
            finally
            {
                // Deletes by the inserted day, which identifies the added row.
                Db.Execute("DELETE FROM TA_Tbl_TempShift WHERE FromDate = '2025-12-10'");
            }
        }

        /// <summary>A group whose reports are based on the user's own employees: Elena (E005) has none reporting to her.</summary>
        [Fact]
        public void ReportsOfAUserLimitedToHisEmployeesKeepToThem()
        {
            // Switches the Admin group to reports limited to the user's own employees. The finally
            // block sets it back.
            Db.Execute("UPDATE TA_Tbl_UserGroup SET ReportsBasedOn = 'True' WHERE UserGroupName = 'Admin'");
            try
            {
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    // Uses the shared filter, but with the Admin group in place of SuperAdmin.
                    string query = Viewer + "ReportName=InOutReport" + Filter.Replace("UserGroupName=SuperAdmin", "UserGroupName=Admin");
                    Site.ListsExactly(site.Get(query), new[] { "E005" });
                    // Adding MyEmpAutoID=0 to the query must not widen the list beyond E005.
                    Site.ListsExactly(site.Get(query + "&MyEmpAutoID=0"), new[] { "E005" });
                }
            }
            finally
            {
                Db.Execute("UPDATE TA_Tbl_UserGroup SET ReportsBasedOn = 'Level' WHERE UserGroupName = 'Admin'");
            }
        }

        [Fact]
        public void AuditTrailListsTheTableAndOperationAskedFor()
        {
            // The inserted row matches the Employee table filter but lies outside the November
            // window, so it must be left out by date. "Shift Morning added" is excluded by the
            // table filter instead.
            Db.Execute("INSERT INTO TA_Tbl_AuditTrail (AuditDate, TableDescription, Operation, Description, UserName) VALUES ('2026-12-02 09:05:00', 'Employee', 'Delete', 'E099 Test Person deleted', 'admin')");
            try
            {
                string page = Open("AuditTrail&TableDescription=Employee&Operation=All");
                Assert.Contains("E004 David Paul: flexible hours set", page);
                Assert.DoesNotContain("Shift Morning added", page);
                Assert.DoesNotContain("E099 Test Person deleted", page);
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_AuditTrail WHERE Description = 'E099 Test Person deleted'");
            }
        }

        [Fact]
        public void OnDutyEntryListsTheEntry()
        {
            // Two rows for C1005 form one on-duty visit, tagged by their reason so cleanup can
            // find them.
            Db.Execute("INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime, Clk_InPunchType, Clk_OutPunchType, Reason) VALUES " +
                "('C1005', '2026-12-01', '2026-12-01', '11:00:00', '2026-12-01', '11:00:00', 'In Duty', 'In Duty', 'Viewer test visit'), " +
                "('C1005', '2026-12-01', '2026-12-01', '12:30:00', '2026-12-01', '12:30:00', 'Out Duty', 'Out Duty', 'Viewer test visit')");
            try
            {
                string page = Open("OnDutyEntry&Status=All", "2026-12-01", "2026-12-01");
                Assert.Contains("Viewer test visit", page);
                // The out punch's time is shown in full, with seconds.
                Assert.Contains(">12:30:00<", page);
                Assert.Contains(">E005<", page);
                // Without RegexOptions.Singleline '.' does not cross line breaks, so E003 and both
                // times must appear on one line of the HTML, in that order.
                Assert.Matches(">E003<.*>11:00<.*>12:30<", Open("OnDutyEntry&Status=All", "2026-11-05", "2026-11-05"));
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_ClockDetails WHERE Reason = 'Viewer test visit'");
            }
        }

        /// <summary>Late in 25 min (E001 03), 40 and 30 min (E002 05 and 12), 30 min (E004 03).</summary>
        [Fact]
        public void LateEntryListsTheLateArrivalsWithTheirMinutes()
        {
            string page = Open("LateEntry&Normal=Normal&MinExceptHours=");
            ShowsExactly(page, "E001 E002 E004");
            // 30 occurs twice in the data (E002 and E004) but is checked once, as a plain
            // Contains.
            foreach (string minutes in new[] { "25", "40", "30" })
            {
                Assert.Contains(">" + minutes + "<", page);
            }
        }

        /// <summary>On 2026-11-02 all five were present: E001 and E005 of Administration, E002 of Production, E003 and E004 of Assembly.</summary>
        [Fact]
        public void SummaryReportCountsTheDay()
        {
            // Only the start date is given, so the end stays at the filter's month end. ">5<" is
            // the day's total.
            string page = Open("SummaryReport&ReportType=SummaryReport", "2026-11-02");
            Assert.Contains(">5<", page);
            Assert.Contains("<td>Administration</td><td>2</td>", page);
            Assert.Contains("<td>Production</td><td>1</td>", page);
        }

        [Theory]
        [InlineData("RawData")]
        [InlineData("RawData_Latest")]
        public void RawDataListsThePunches(string report)
        {
            ShowsExactly(Open(report), All);
            // The Employee group's level rights are Production's (level 2) only: E002's punches.
            using (Site site = Site.LoggedIn("employee", "emp123"))
            {
                // Logs in as an Employee-group user with grade G3 instead of the super
                // administrator.
                string page = site.Get(Viewer + "ReportName=" + report + Filter.Replace("UserGroupName=SuperAdmin&GradeLevel=G1", "UserGroupName=Employee&GradeLevel=G3"));
                // Collects every seeded code present on the page, so any code other than E002
                // fails the equality.
                Assert.Equal("E002", string.Join(" ", All.Split(' ').Where(code => page.Contains(">" + code + "<"))));
            }
        }

        [Fact]
        public void FilterMatchingNothingSaysThereIsNoRecordAndCloses()
        {
            // An employee code that matches nobody yields an empty report.
            string page = Open("Absentees&Normal=True&ContAbsentDays=0&empid=NOBODY");
            Assert.Contains("There is no record", page);
            Assert.Contains("window.close()", page);
        }

        [Theory]
        [InlineData("PDF")]
        [InlineData("Excel")]
        public void ExportDownloadsTheReport(string format)
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string type;
                // isPDFExcel asks for a download instead of HTML. GetBytes returns the raw body
                // along with its content type.
                byte[] file = site.GetBytes(Viewer + "ReportName=LateEntry&Normal=Normal&isPDFExcel=" + format + Filter, out type);
                Assert.True(file.Length > 0);
                // An HTML type would mean a page, such as an error or the login, came back instead
                // of the file.
                Assert.DoesNotContain("text/html", type);
            }
        }

        /// <summary>Unattended, as the report scheduler opens it: no login, the English texts. Schedule 1 is the seeded late-entry one.</summary>
        [Fact]
        public void ScheduledRunProducesItsReport()
        {
            // Adds schedules 91–93 beside the seeded schedule 1, with their filter strings stored
            // exactly as given.
            Db.Execute("INSERT INTO TA_Tbl_EmailSchedule (ScheduleId, displayName, ReportType, Filters, CompanyId) VALUES (91, 'Report_Permission', '0', " +
                "'@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@EmployeeName=,@LevelID=0,@UserGroupName=SuperAdmin,@GradeLevel=G1,@Status=All,@EmpAutoId=0', 1), " +
                "(92, 'Report_Detailed_Attendance', '0', '@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@EmployeeName=,@LevelID=0,@UserGroupName=SuperAdmin,@GradeLevel=G1,@EmpAutoId=0', 1), " +
                "(93, 'Exception', 'All', '@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@shift=0,@EmployeeName=,@LevelID= ,@UserGroupName=SuperAdmin,@GradeLevel=G1,@EmpAutoId=0', 1)");
            try
            {
                // No login: the scheduled run has to work on its encrypted query values alone.
                using (Site site = new Site())
                {
                    // Each run value is encrypted and escaped on its own, as separate query-string
                    // values.
                    string run = "&FromDate=" + Encrypt("01/11/2026") + "&ToDate=" + Encrypt("30/11/2026") + "&DateFormat=" + Encrypt("dd/MM/yyyy") +
                        "&Language=" + Encrypt("English_US");
                    ShowsExactly(site.Get(Viewer + "ScheduleId=" + Encrypt("1") + run), "E001 E002 E004");
                    Assert.Contains("School visit", site.Get(Viewer + "ScheduleId=" + Encrypt("91") + run));
                    string detailed = site.Get(Viewer + "ScheduleId=" + Encrypt("92") + run);
                    Assert.Contains("<h3>detailedAttendance</h3>", detailed);
                    ShowsExactly(detailed, All);
                    ShowsExactly(site.Get(Viewer + "ScheduleId=" + Encrypt("93") + run), "E001 E002 E004");
                    // The id of no schedule needs the login.
                    site.Get(Viewer + "ScheduleId=" + Encrypt("99999") + run);
                    Assert.EndsWith("/Index.aspx", site.LastUrl);
                }
            }
            finally
            {
                // Removes only the schedules this test added, leaving schedule 1.
                Db.Execute("DELETE FROM TA_Tbl_EmailSchedule WHERE ScheduleId IN (91, 92, 93)");
            }
        }

        /// <summary>A query-string value encrypted as the site's Encryption/Cryptography does.</summary>
        private static string Encrypt(string text)
        {
            // Escaped with Uri.EscapeDataString so that the encrypted text survives intact as one
            // query-string value.
            return Uri.EscapeDataString(Cryptography.Encrypt(text, null));
        }
    }
}
