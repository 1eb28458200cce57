using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Tests
{
    /// <summary>R1 (issue 10): the report viewer's attendance reports over the attendance of November 2026 that the service processed.
    /// Each report must list exactly the employees whose processed days (or punches) the report is about.</summary>
    public class ViewerTests : IClassFixture<ServiceFixture>
    {
        private const string Viewer = "Reports/TA_UI_Report_ReportViewer.aspx?";
        private const string Filter = "&dtFrom=2026-11-01&dtTo=2026-11-30&empid=&shft=0&EmpName=&Level=&EmpCategory=0&EmpType=0&ParentLevelId=0" +
            "&UserGroupName=SuperAdmin&GradeLevel=G1&SwipeCard=&Designation=0&Gender=Both";
        private const string November = "PDate BETWEEN '2026-11-01' AND '2026-11-30'";
        private static readonly string[] Codes = { "E001", "E002", "E003", "E004", "E005" };

        /// <summary>The employee codes of November's processed days that meet the condition.</summary>
        private static List<string> Employees(string condition)
        {
            return Db.Column("SELECT DISTINCT Employee_Code_Id FROM TA_Tbl_ProcessedData WHERE " + November + " AND (" + condition + ") ORDER BY 1");
        }


        /// <summary>The report with the filter's values, the query's own values in place of the filter's.</summary>
        private static string Open(string query, string from = "2026-11-01", string to = "2026-11-30")
        {
            string filter = Filter.Replace("2026-11-01", from).Replace("2026-11-30", to);
            foreach (string pair in query.Split('&')) filter = Regex.Replace(filter, "&" + pair.Split('=')[0] + "=[^&]*", "");
            using (Site site = Site.LoggedIn("viewer", "viewer123"))
            {
                return site.Get(Viewer + "ReportName=" + query + filter);
            }
        }

        /// <summary>The report shows its header and exactly the expected employees (all of them when every employee is expected).</summary>
        private static void ShowsExactly(string page, List<string> expected)
        {
            Assert.NotEmpty(expected);
            Assert.DoesNotContain("There is no record", page);
            Assert.Contains("30-Nov-2026", page.Replace("30/11/2026", "30-Nov-2026"));
            foreach (string code in Codes)
            {
                Assert.True(page.Contains(">" + code + "<") == expected.Contains(code), code + (expected.Contains(code) ? " missing" : " not expected"));
            }
        }

        [Theory]
        [InlineData("EarlyExit&Normal=Normal", "EarlyOutMins > 0")]
        [InlineData("EarlyEntry&Normal=Normal", "EarlyEntry = '1'")]
        [InlineData("LateExit", "LateExit = '1'")]
        [InlineData("Exception", "LateInMins > 0 OR EarlyOutMins > 0 OR EarlyEntry = '1' OR LateExit = '1'")]
        [InlineData("Absentees&Normal=True&ContAbsentDays=0", "Attendance = 'Absent'")]
        [InlineData("Absentees&Normal=True&ContAbsentDays=2", "Employee_Code_Id = 'E003'")]
        [InlineData("Discrepancy", "(Inpunch IS NULL) <> (Outpunch IS NULL) OR EXISTS (SELECT 1 FROM TA_Tbl_ClockDetails c JOIN TA_Tbl_Employee e ON e.SwipeCard = c.Clk_EmpId " +
            "WHERE e.Employee_Code_Id = TA_Tbl_ProcessedData.Employee_Code_Id AND c.Clk_Date = PDate AND c.IsVoid = 0 AND (IFNULL(c.Clk_InTime, '') = '' OR IFNULL(c.Clk_OutTime, '') = ''))")]
        [InlineData("Punctuality&Normal=True", "1 = 1")]
        [InlineData("InOutReport", "1 = 1")]
        [InlineData("EmployeeInOut&ReportType=Summary", "1 = 1")]
        [InlineData("EmployeeInOut&ReportType=Details", "1 = 1")]
        [InlineData("DetailedAttendance", "1 = 1")]
        [InlineData("DetailedAttendanceSummary", "1 = 1")]
        [InlineData("DetailedAttendanceSummary&EmpCategory=2&EmpType=2", "Employee_Code_Id = 'E004'")]
        [InlineData("Report_Monthly_Attendance&MinWorkHours=8", "1 = 1")]
        [InlineData("MonthlyAttendance&MinWorkHours=8", "1 = 1")]
        [InlineData("GeneralMonthlyAttendance", "1 = 1")]
        [InlineData("TotalDays&NoOfDays=1&TotalDays=>=", "Attendance = 'Present'")]
        [InlineData("TotalDays&NoOfDays=7&TotalDays==", "Employee_Code_Id IN ('E002', 'E003')")]
        [InlineData("LessHoursWorked&LessHoursWorked_SummaryOrDetail=D", "LessHoursInMins > 0")]
        [InlineData("CountfactorWorkingdays", "1 = 1")]
        [InlineData("WeeklyWorkHours", "1 = 1")]
        [InlineData("WeeklyWorkHours_Angler", "1 = 1")]
        [InlineData("OverTime&Status=All&SanctionType=OverTime", "OtMins > 0")]
        [InlineData("OverTimewithAmount&Status=All&OverTimeReportType=Details", "OtMins > 0")]
        [InlineData("ForPayroll", "1 = 1")]
        [InlineData("DeviationWorkHours", "Attendance = 'Present'")]
        [InlineData("DailyDeviation", "LessHoursInMins > 0")]
        [InlineData("InPunchDeviationHrs&MaxDeviationHrs=0:10&PunchType=", "InTime NOT IN ('', '00:00') AND ABS(TIME_TO_SEC(InTime) - TIME_TO_SEC(Shift_StartTime)) >= 600")]
        [InlineData("TimeSheet", "1 = 1")]
        public void ReportListsTheProcessedDaysItIsAbout(string report, string condition)
        {
            ShowsExactly(Open(report), Employees(condition));
        }

        [Fact]
        public void ContractorAttendanceListsTheContractEmployees()
        {
            ShowsExactly(Open("ContractorAttendanceReport"), Employees("Employee_Id IN (SELECT Employee_Id FROM TA_Tbl_Employee WHERE EmployeeType = 'Contract')"));
        }

        [Fact]
        public void OnDutyEntryListsTheEntry()
        {
            Db.Execute("INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime, Clk_InPunchType, Clk_OutPunchType, Reason) VALUES " +
                "('C1005', '2026-12-01', '2026-12-01', '11:00:00', '2026-12-01', '11:00:00', 'In Duty', 'In Duty', 'Viewer test visit'), " +
                "('C1005', '2026-12-01', '2026-12-01', '12:30:00', '2026-12-01', '12:30:00', 'Out Duty', 'Out Duty', 'Viewer test visit')");
            try
            {
                string page = Open("OnDutyEntry&Status=All", "2026-12-01", "2026-12-01");
                Assert.Contains("Viewer test visit", page);
                Assert.Contains(">12:30:00<", page);
                Assert.Contains(">E005<", page);
                Assert.Matches(">E003<.*>11:00<.*>12:30<", Open("OnDutyEntry&Status=All", "2026-11-05", "2026-11-05"));
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_ClockDetails WHERE Reason = 'Viewer test visit'");
            }
        }

        [Fact]
        public void EmployeeDetailsListsTheEmployees()
        {
            ShowsExactly(Open("EmployeeDetails&EmpStatus=Active&expiryDays="), Db.Column("SELECT Employee_Code_Id FROM TA_Tbl_Employee WHERE IsDeleted = 0"));
        }

        [Fact]
        public void LateEntryListsTheLateArrivalsWithTheirMinutes()
        {
            string page = Open("LateEntry&Normal=Normal&MinExceptHours=");
            ShowsExactly(page, Employees("LateInMins > 0"));
            foreach (string minutes in Db.Column("SELECT DISTINCT LateInMins FROM TA_Tbl_ProcessedData WHERE " + November + " AND LateInMins > 0"))
            {
                Assert.Contains(">" + minutes + "<", page);
            }
        }

        [Fact]
        public void SummaryReportCountsTheDay()
        {
            string day = Convert.ToDateTime(Db.Column("SELECT MIN(PDate) FROM TA_Tbl_ProcessedData WHERE " + November + " AND Attendance = 'Present'")[0]).ToString("yyyy-MM-dd");
            string page = Open("SummaryReport&ReportType=SummaryReport", day);
            Assert.Contains(">" + Db.Column("SELECT COUNT(*) FROM TA_Tbl_ProcessedData WHERE PDate = '" + day + "' AND Attendance = 'Present'")[0] + "<", page);
            Assert.Contains(">" + Db.Column("SELECT l.LevelName FROM TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id " +
                "JOIN TA_Tbl_OrgLevels l ON l.LevelId = e.LevelId WHERE p.PDate = '" + day + "' LIMIT 1")[0] + "<", page);
        }

        [Theory]
        [InlineData("RawData")]
        [InlineData("RawData_Latest")]
        public void RawDataListsThePunches(string report)
        {
            ShowsExactly(Open(report), Db.Column("SELECT DISTINCT e.Employee_Code_Id FROM TA_Tbl_ClockDetails c JOIN TA_Tbl_Employee e ON e.SwipeCard = c.Clk_EmpId " +
                "WHERE c.IsVoid = 0 AND c.Clk_Date BETWEEN '2026-11-01' AND '2026-11-30'"));
            // A login of the Employee group, whose level rights are Production's (level 2) only: E002's punches.
            Db.Execute("INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES ('viewerlevel2', 'level2', 2, 3)");
            try
            {
                using (Site site = Site.LoggedIn("viewerlevel2", "level2"))
                {
                    string page = site.Get(Viewer + "ReportName=" + report + Filter.Replace("UserGroupName=SuperAdmin&GradeLevel=G1", "UserGroupName=Employee&GradeLevel=G3"));
                    Assert.Equal("E002", string.Join(" ", Codes.Where(code => page.Contains(">" + code + "<"))));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_Users WHERE LoginId = 'viewerlevel2'");
            }
        }

        [Fact]
        public void FilterMatchingNothingSaysThereIsNoRecordAndCloses()
        {
            string page = Open("Absentees&Normal=True&ContAbsentDays=0&empid=NOBODY");
            Assert.Contains("There is no record", page);
            Assert.Contains("window.close()", page);
        }

        [Theory]
        [InlineData("PDF")]
        [InlineData("Excel")]
        public void ExportDownloadsTheReport(string format)
        {
            using (Site site = Site.LoggedIn("viewer", "viewer123"))
            {
                string type;
                byte[] file = site.GetBytes(Viewer + "ReportName=LateEntry&Normal=Normal&isPDFExcel=" + format + Filter, out type);
                Assert.True(file.Length > 0);
                Assert.DoesNotContain("text/html", type);
            }
        }

        /// <summary>Unattended, as the report scheduler opens it: no login, the English texts. Schedule 1 is the seeded late-entry one.</summary>
        [Fact]
        public void ScheduledRunProducesItsReport()
        {
            Db.Execute("INSERT INTO TA_Tbl_EmailSchedule (ScheduleId, displayName, ReportType, Filters, CompanyId) VALUES (91, 'Report_Permission', '0', " +
                "'@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@EmployeeName=,@LevelID=0,@UserGroupName=SuperAdmin,@GradeLevel=G1,@Status=All,@EmpAutoId=0', 1)");
            try
            {
                using (Site site = new Site())
                {
                    string run = "&FromDate=" + Encrypt("01/11/2026") + "&ToDate=" + Encrypt("30/11/2026") + "&DateFormat=" + Encrypt("dd/MM/yyyy") +
                        "&Language=" + Encrypt("English_US");
                    ShowsExactly(site.Get(Viewer + "ScheduleId=" + Encrypt("1") + run), Employees("LateInMins > 0"));
                    Assert.Contains("School visit", site.Get(Viewer + "ScheduleId=" + Encrypt("91") + run));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_EmailSchedule WHERE ScheduleId = 91");
            }
        }

        /// <summary>A query-string value encrypted as the site's Encryption/Cryptography does (the project's one key).</summary>
        private static string Encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes("TimeCheck-Attendance", Encoding.ASCII.GetBytes("TimeCheck.Salt"), 1000))
            using (MemoryStream ms = new MemoryStream())
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Uri.EscapeDataString(Convert.ToBase64String(ms.ToArray()));
            }
        }
    }
}
