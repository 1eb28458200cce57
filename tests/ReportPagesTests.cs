using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Tests
{
    /// <summary>Issue 12: the muster roll (R2), the late/early exception report (R4), the chart data (R5), the Excel export (R6)
    /// and the late-in grid with its reason entry (R9), over the fortnight 2026-11-02..15 that the service processed.</summary>
    public class ReportPagesTests : IClassFixture<ServiceFixture>
    {
        private const string MusterRoll = "Reports/TA_UI_Report_EmployeeInOut.aspx";
        private const string Exceptions = "Reports/TA_UI_Report_LateInstance.aspx";
        private const string Body = "ctl00$BodyContentPH$";


        private static List<string> Fortnight(string condition)
        {
            return Db.Column("SELECT DISTINCT Employee_Code_Id FROM TA_Tbl_ProcessedData WHERE PDate BETWEEN '2026-11-02' AND '2026-11-15' AND " + condition + " ORDER BY 1");
        }

        /// <summary>Posts a button (link buttons by __EVENTTARGET) of the page with the fortnight's dates and the given fields.</summary>
        private static string Click(Site site, string path, string page, string button, params string[] fields)
        {
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { Body + "txtFromDate", "02/11/2026" }, { Body + "txtToDate", "15/11/2026" }, { "__EVENTTARGET", Body + button }
            };
            for (int i = 0; i + 1 < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            return site.Post(path, page, values);
        }

        private static string Opened(string response)
        {
            Match m = Regex.Match(response, "window\\.open\\('([^']+)'");
            Assert.True(m.Success, "no window opened: " + Regex.Replace(Regex.Match(response, "alert\\('[^']*'").Value, "\\s+", " "));
            return "Reports/" + m.Groups[1].Value;
        }

        private static void ListsExactly(string page, List<string> expected)
        {
            Assert.NotEmpty(expected);
            foreach (string code in new[] { "E001", "E002", "E003", "E004", "E005" })
            {
                Assert.True(page.Contains(">" + code + "<") == expected.Contains(code), code + (expected.Contains(code) ? " missing" : " not expected"));
            }
        }

        [Fact]
        public void MusterRollSummaryOpensTheViewerWithTheDayCodes()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string response = Click(site, MusterRoll, site.Get(MusterRoll), "btn_View", Body + "rbReportType", "0");
                string url = Opened(response);
                Assert.Contains("ReportName=EmployeeInOut&dtFrom=2026-11-02&dtTo=2026-11-15", url);
                string viewer = site.Get(url);
                ListsExactly(viewer, Fortnight("1 = 1"));
                Assert.Contains(">A<", viewer);
                Assert.Contains(">P<", viewer);
                Assert.Contains(">WO<", viewer);
                // 06-Nov: E002's half day (worked 09:00-13:00) counts half present, half absent; the others were present.
                Assert.Contains(">06-Nov#4.5#0.5#0<", viewer);
            }
        }

        [Fact]
        public void MusterRollGridShowsTheDaysAndBothExportsDownload()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string grid = Click(site, MusterRoll, site.Get(MusterRoll), "lnkbtnGrid", Body + "rbReportType", "0");
                Assert.Contains("Muster Roll Summary Report - 02/11/2026 To 15/11/2026", grid);
                ListsExactly(grid, Fortnight("1 = 1"));
                Assert.Contains("<th>03-Nov#", grid);
                Assert.True(site.Post(MusterRoll, grid, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnktbnexcel" } }).StartsWith("PK"), "xlsx");
                Assert.StartsWith("%PDF", site.Post(MusterRoll, grid, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnkbtnpdf" } }));
                string xls = Click(site, MusterRoll, grid, "btn_Export");
                Assert.Contains("Muster Roll Summary 02/11/2026 To 15/11/2026", xls);
                Assert.Contains("E004", xls);
            }
        }

        [Fact]
        public void MusterRollRefusesARangeOver31Days()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                foreach (string button in new[] { "btn_View", "btn_Export", "lnkbtnGrid" })
                {
                    string response = Click(site, MusterRoll, site.Get(MusterRoll), button, Body + "txtFromDate", "01/10/2026");
                    Assert.Contains("Selected Date range should not exceed 31 Days", response);
                    Assert.DoesNotContain("window.open(", response);
                    Assert.DoesNotContain("01/10/2026 To 15/11/2026", response);
                }
            }
        }

        [Fact]
        public void MusterRollScheduleDialogRestoresWhatItSaved()
        {
            const string Dialog = MusterRoll + "?Source=Email";
            string[] names = { "txtEmployeeName", "txtEmployeeId", "txtSwipeCard", "ddlEmpCatagory", "ddlEmpType", "ddlDesignation", "ddlGender" };
            string[] saved = { "Ben Thomas", "E002", "C1002", "1", "2", "2", "Female" };
            string[] blank = { "", "", "", "0", "0", "0", "Both" };
            Func<string[], Dictionary<string, string>> fields = v => Enumerable.Range(0, names.Length).ToDictionary(i => Body + names[i], i => v[i]);
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                foreach (string type in new[] { "0", "1" })
                {
                    string page = site.Post(Dialog, site.Get(Dialog), new Dictionary<string, string>
                        { { "__EVENTTARGET", Body + "ucOrganizationLevel$tvLevels" }, { "__EVENTARGUMENT", "sel|0" } });
                    Dictionary<string, string> save = fields(saved);
                    save["__EVENTTARGET"] = Body + "btnSave";
                    save[Body + "rbReportType"] = type;
                    string filters = Regex.Match(site.Post(Dialog, page, save), "hdnFilters'\\)\\.value='([^']*)'").Groups[1].Value;
                    Assert.Contains(",@LevelID=1~2~3~4,", filters);
                    page = site.Get(Dialog);
                    Assert.Equal("Female", Site.Fields(page)[Body + "ddlGender"]);
                    // Chosen again: the page's script copies the opener's filters into hdnReportFilters and clicks IDTest1.
                    Dictionary<string, string> modify = fields(blank);
                    modify[Body + "hdnReportFilters"] = filters;
                    modify[Body + "IDTest1"] = "";
                    Dictionary<string, string> restored = Site.Fields(site.Post(Dialog, page, modify));
                    for (int i = 0; i < names.Length; i++) Assert.Equal(saved[i], restored[Body + names[i]]);
                }
            }
        }

        [Fact]
        public void ScheduleDialogsSaveTheirFilterStrings()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string page = site.Get(MusterRoll + "?Source=Email");
                Assert.DoesNotContain("sidebar-menu", page);
                string saved = site.Post(MusterRoll + "?Source=Email", page, new Dictionary<string, string>
                    { { "__EVENTTARGET", Body + "btnSave" }, { Body + "txtEmployeeId", "E002" }, { Body + "rbReportType", "0" } });
                Assert.Contains("hdnFilters').value='@FromDate1= Duration_From ,@ToDate1= Duration_To ,@EmployeeId=E002,", saved);
                string late = site.Get(Exceptions + "?Source=Email&ScheduleId=1");
                Assert.Contains("value=\"rbtlatein\" checked", late.Replace("checked=\"checked\"", "checked"));
                saved = site.Post(Exceptions + "?Source=Email&ScheduleId=1", late, new Dictionary<string, string> { { "__EVENTTARGET", Body + "btnSave" } });
                Assert.Contains("hdnReportType').value='LateEntry'", saved);
            }
        }

        [Fact]
        public void ExceptionReportTypesReachTheirPages()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string type = Body + "ExceptionType";
                string late = Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtlatein");
                Assert.Contains("TA_UI_Report_LateInGrid.aspx", site.LastUrl);
                ListsExactly(late, Fortnight("LateInMins > 0"));
                string early = Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtEarlyExit");
                Assert.Contains("TA_UI_Report_EarlyExitGrid.aspx", site.LastUrl);
                ListsExactly(early, Fortnight("EarlyOutMins > 0"));
                foreach (string[] t in new[] { new[] { "rbtAll", "Exception" }, new[] { "rbtEarlyEntry", "EarlyEntry" }, new[] { "rbtLateExit", "LateExit" } })
                {
                    string url = Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, t[0]));
                    Assert.Contains("ReportViewer.aspx?ReportName=" + t[1] + "&", url);
                    Assert.DoesNotContain("There is no record", site.Get(url));
                }
                // A list in the Employee ID box; E004 (flexible hours) on 03-Nov: late in, no early entry or late exit flagged.
                string listed = site.Get(Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtAll", Body + "txtEmployeeId", "E002, E004")));
                ListsExactly(listed, new List<string> { "E002", "E004" });
                Assert.Contains("<td>10:30</td><td>19:30</td><td>00:30</td><td>00:00</td><td></td><td></td></tr>", listed);
                string graph = Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtlatein", Body + "ViewType", "rbtGraphReport"));
                string bars = site.Get(graph);
                Assert.Contains("class=\"bar\"", bars);
                Assert.Contains(">03-Nov<", bars);
            }
        }

        [Fact]
        public void ExceptionReportRefusesAFromDateAfterTheToDate()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string response = Click(site, Exceptions, site.Get(Exceptions), "btn_View", Body + "txtFromDate", "15/11/2026", Body + "txtToDate", "02/11/2026");
                Assert.Contains("To date should not be earlier than the from date", response);
                Assert.Contains("TA_UI_Report_LateInstance.aspx", site.LastUrl);
            }
        }

        [Fact]
        public void ChartDataCountsTheLateEntriesOfEachDay()
        {
            List<string> days = Db.Column("SELECT CONCAT(DATE_FORMAT(PDate, '%d-%b'), ':', COUNT(*)) FROM TA_Tbl_ProcessedData WHERE LateInMins > 0 " +
                "AND PDate BETWEEN '2026-11-02' AND '2026-11-15' GROUP BY PDate ORDER BY PDate");
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string body = site.Get("Reports/GetGraphicalReportData.aspx?ReportName=LateEntry&dtFrom=02/11/2026&dtTo=15/11/2026&EmpName=&empid=&ParentLevelId=0&shft=0");
                Assert.NotEmpty(days);
                Assert.Equal(string.Join(",", days), body.Trim());
            }
        }

        [Fact]
        public void ExcelExportDownloadsOnce()
        {
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string xls = Click(site, Exceptions, site.Get(Exceptions), "btn_Export", Body + "ExceptionType", "rbtEarlyExit");
                Assert.Contains("Excel_Export.aspx?ReportName=Early Exit", WebUtility.UrlDecode(site.LastUrl));
                Assert.Contains("Early Exit Report From - 02/11/2026 To 15/11/2026", xls);
                foreach (string code in Fortnight("EarlyOutMins > 0")) Assert.Contains(">" + code + "<", xls);
                // E004 on 05-Nov: out at 15:00, early by 02:00 (120 minutes).
                Assert.Contains(">15:00</td><td class='xl70'>02:00</td><td class='xl70'>120</td></tr>", xls);
                string again = site.Get(site.LastUrl.Replace(Site.Root, ""));
                Assert.Contains("There is no data to export", again);
            }
        }

        [Fact]
        public void LateInGridShowsTheLateArrivalsAndExports()
        {
            const string Grid = "Reports/TA_UI_Report_LateInGrid.aspx?EmpID=&MinExceptHours=&ReportName=LateEntry&From=2026-11-02&To=2026-11-15&EmpName=&Shift=0" +
                "&ReportType=Normal&employeeCategory=0&employeeType=0&ParentLevelid=0&userGroupName=SuperAdmin&gradeLevel=G1&SwipeCard=&Designation=0&Gender=Both&EmpAutoID=0";
            using (Site site = Site.LoggedIn("report12", "report123"))
            {
                string page = site.Get(Grid);
                ListsExactly(page, Fortnight("LateInMins > 0"));
                foreach (string late in Db.Column("SELECT DISTINCT LateIn FROM TA_Tbl_ProcessedData WHERE LateInMins > 0 AND PDate BETWEEN '2026-11-02' AND '2026-11-15'"))
                {
                    Assert.Contains(">" + late + "<", page);
                }
                Assert.True(site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnktbnexcel" } }).StartsWith("PK"), "xlsx");
                Assert.StartsWith("%PDF", site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnkbtnpdf" } }));
                Assert.Contains("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateEntry&dtFrom=2026-11-02",
                    site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "btn_View" } }));
            }
        }

        [Fact]
        public void LateReasonIsStoredAndMailedToTheApprover()
        {
            const string Link = "Index.aspx?EmpID=E002&ReportName=LateEntry&From=2026-11-05";
            string reason = "Bus breakdown " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (Site site = new Site())
                {
                    string page = site.Post(Link, site.Get(Link), new Dictionary<string, string> { { "txtUserName", "reason12" }, { "txtPassword", "reason123" }, { "btnLogin", "Login" } });
                    Assert.Contains("TA_UI_Report_LateInGrid.aspx", site.LastUrl);
                    Assert.Contains("Late Reason Entry", page);
                    Assert.Contains("Ben Thomas", page);
                    string empty = site.Post("Reports/TA_UI_Report_LateInGrid.aspx", page, new Dictionary<string, string> { { Body + "Btn_Late_save", "Save" } });
                    Assert.Contains("Enter the Reason", empty);
                    site.Post("Reports/TA_UI_Report_LateInGrid.aspx", page, new Dictionary<string, string> { { Body + "Btn_Late_save", "Save" }, { Body + "TxtReason", reason } });
                    site.Get(Exceptions);
                    Assert.Contains("TA_UI_Report_LateInstance.aspx", site.LastUrl);
                    Assert.DoesNotContain("Late Reason Entry", site.Get("Reports/TA_UI_Report_LateInGrid.aspx"));
                }
                Assert.Equal("Forwarded", Convert.ToString(Db.Scalar("SELECT Status FROM TA_Tbl_EmailTrigger t JOIN TA_Tbl_Employee e ON e.Employee_Id = t.Employee_Id " +
                    "WHERE e.Employee_Code_Id = 'E002' AND t.ShiftDate = '2026-11-05' AND t.Reason = '" + reason + "'")));
                string log = File.ReadAllText(SmtpLog());
                int at = log.LastIndexOf(reason, StringComparison.Ordinal);
                Assert.True(at > 0, "mail not in the SMTP sink");
                Assert.Contains("asha@demo.local", log.Substring(Math.Max(0, log.LastIndexOf("---------- MESSAGE FOLLOWS ----------", at, StringComparison.Ordinal))));
            }
            finally
            {
                Db.Execute("UPDATE TA_Tbl_EmailTrigger SET Reason = NULL, Status = NULL WHERE Reason = '" + reason + "'");
            }
        }

        /// <summary>The log of the SMTP server that scripts/web.sh started (.run/smtp.log of the checkout).</summary>
        private static string SmtpLog()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "scripts", "web.sh"))) return Path.Combine(d.FullName, ".run", "smtp.log");
            }
            throw new FileNotFoundException("smtp.log");
        }
    }
}
