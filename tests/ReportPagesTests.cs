/*
 * Drives the time-attendance web application's report pages end to end through a logged-in Site
 * session, and checks the HTML, scripts and downloads they return against SQL queries passed to
 * Db. Most tests first Get a page so its form state is known, then post back with __EVENTTARGET
 * naming a control so the server runs that control's handler; Click does this and fills in the
 * fortnight's date boxes. Pages that open the report viewer answer with a window.open script,
 * whose URL Opened or ScriptString pull out for the test to follow. Tests that change names,
 * rights, permissions, notes or late reasons undo those rows in finally blocks, so later tests see
 * the seeded data again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace Tests
{
    /// <summary>The report pages: muster roll, late/early exceptions with their chart data and Excel export, the late-in grid with its
    /// reason entry, leave/permission daily report, leave analysis with its notes, movements entry, year closure; over the fortnight
    /// 2026-11-02..15 that the service processed.</summary>
    public class ReportPagesTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// Paths are relative to the site root. The window.open URLs the pages emit are relative to
        /// Reports/, which is why Opened and several tests prefix them.
        /// </summary>
        private const string MusterRoll = "Reports/TA_UI_Report_EmployeeInOut.aspx";
        private const string Exceptions = "Reports/TA_UI_Report_LateInstance.aspx";
        /// <summary>
        /// Naming-container prefix of controls in the body placeholder. Posted field names need it,
        /// while element ids in the page scripts use the underscore form ctl00_BodyContentPH_.
        /// </summary>
        private const string Body = "ctl00$BodyContentPH$";


        /// <summary>
        /// Expected employee codes: those with processed rows in the fortnight that match the SQL
        /// condition, sorted. "1 = 1" takes every employee with a row. The condition is pasted into
        /// the query text, so it must be a valid predicate on TA_Tbl_ProcessedData columns.
        /// </summary>
        private static List<string> Fortnight(string condition)
        {
            return Db.Column("SELECT DISTINCT Employee_Code_Id FROM TA_Tbl_ProcessedData WHERE PDate BETWEEN '2026-11-02' AND '2026-11-15' AND " + condition + " ORDER BY 1");
        }

        /// <summary>Posts a button (link buttons by __EVENTTARGET) of the page with the fortnight's dates and the given fields.</summary>
        private static string Click(Site site, string path, string page, string button, params string[] fields)
        {
            // The date boxes and the event target go in first, so later name/value pairs in fields
            // can override them. The range and order tests rely on this to replace txtFromDate or
            // txtToDate.
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { Body + "txtFromDate", "02/11/2026" }, { Body + "txtToDate", "15/11/2026" }, { "__EVENTTARGET", Body + button }
            };
            // fields is read as alternating name and value. A trailing name with no value fails
            // the i + 1 bound and is dropped.
            for (int i = 0; i + 1 < fields.Length; i += 2) values[fields[i]] = fields[i + 1];
            // page is the HTML of an earlier response for this path, so each click must follow a
            // Get or an earlier Post of the same page.
            return site.Post(path, page, values);
        }

        /// <summary>
        /// Returns the target of the first window.open call, rooted under Reports/. On failure the
        /// assertion message carries the page's alert text with whitespace collapsed, which is
        /// where a refused input shows up.
        /// </summary>
        private static string Opened(string response)
        {
            // The captured URL stops at the first apostrophe, so it only suits URLs without
            // quotes. ScriptString is the reader that handles backslash-escaped quotes.
            Match m = Regex.Match(response, "window\\.open\\('([^']+)'");
            Assert.True(m.Success, "no window opened: " + Regex.Replace(Regex.Match(response, "alert\\('[^']*'").Value, "\\s+", " "));
            return "Reports/" + m.Groups[1].Value;
        }

        /// <summary>
        /// Report type 0 with View must answer with a viewer URL carrying ISO dates, even though
        /// the boxes hold day/month/year. The viewer must list exactly the employees with fortnight
        /// rows and show the A, P and WO day codes.
        /// </summary>
        [Fact]
        public void MusterRollSummaryOpensTheViewerWithTheDayCodes()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                // The page is fetched first so the post carries its current form state.
                string response = Click(site, MusterRoll, site.Get(MusterRoll), "btn_View", Body + "rbReportType", "0");
                string url = Opened(response);
                Assert.Contains("ReportName=EmployeeInOut&dtFrom=2026-11-02&dtTo=2026-11-15", url);
                string viewer = site.Get(url);
                Site.ListsExactly(viewer, Fortnight("1 = 1"));
                Assert.Contains(">A<", viewer);
                Assert.Contains(">P<", viewer);
                Assert.Contains(">WO<", viewer);
                // 06-Nov: E002's half day (worked 09:00-13:00) counts half present, half absent; the others were present.
                Assert.Contains(">06-Nov#4.5#0.5#0<", viewer);
            }
        }

        /// <summary>
        /// lnkbtnGrid renders the report inside the page itself. Its header cells join the day
        /// label and further values with #, so the check matches only the start of the third day's
        /// header.
        /// </summary>
        [Fact]
        public void MusterRollGridShowsTheDaysAndBothExportsDownload()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string grid = Click(site, MusterRoll, site.Get(MusterRoll), "lnkbtnGrid", Body + "rbReportType", "0");
                Assert.Contains("Muster Roll Summary Report - 02/11/2026 To 15/11/2026", grid);
                Site.ListsExactly(grid, Fortnight("1 = 1"));
                Assert.Contains("<th>03-Nov#", grid);
                // Both exports post from the grid response rather than a fresh page. An xlsx file
                // is a zip archive and so starts with PK; a PDF starts with %PDF.
                Assert.True(site.Post(MusterRoll, grid, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnktbnexcel" } }).StartsWith("PK"), "xlsx");
                Assert.StartsWith("%PDF", site.Post(MusterRoll, grid, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnkbtnpdf" } }));
                // btn_Export goes through Click so the dates are sent again. Its result is checked
                // as text for the title and an employee code.
                string xls = Click(site, MusterRoll, grid, "btn_Export");
                Assert.Contains("Muster Roll Summary 02/11/2026 To 15/11/2026", xls);
                Assert.Contains("E004", xls);
            }
        }

        /// <summary>
        /// The from date is moved 45 days before the to date, well over 31. Each of the three
        /// buttons must show the alert, and must neither open the viewer nor render the grid title
        /// for that span.
        /// </summary>
        [Fact]
        public void MusterRollRefusesARangeOver31Days()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                foreach (string button in new[] { "btn_View", "btn_Export", "lnkbtnGrid" })
                {
                    // A fresh Get for each button, so one refusal's response never feeds the next
                    // post.
                    string response = Click(site, MusterRoll, site.Get(MusterRoll), button, Body + "txtFromDate", "01/10/2026");
                    Assert.Contains("Selected Date range should not exceed 31 Days", response);
                    Assert.DoesNotContain("window.open(", response);
                    Assert.DoesNotContain("01/10/2026 To 15/11/2026", response);
                }
            }
        }

        /// <summary>
        /// The Source=Email query opens the page as a scheduling dialog that saves its filters into
        /// a script string instead of showing a report. For each report type the test saves a set
        /// of filters, posts that string back with every box blank, and checks that every box is
        /// refilled from it.
        /// </summary>
        [Fact]
        public void MusterRollScheduleDialogRestoresWhatItSaved()
        {
            const string Dialog = MusterRoll + "?Source=Email";
            string[] names = { "txtEmployeeName", "txtEmployeeId", "txtSwipeCard", "ddlEmpCatagory", "ddlEmpType", "ddlDesignation", "ddlGender" };
            string[] saved = { "Ben Thomas", "E002", "C1002", "1", "2", "2", "Female" };
            string[] blank = { "", "", "", "0", "0", "0", "Both" };
            // Maps the seven control names to a row of values, position by position, so names,
            // saved and blank must stay the same length.
            Func<string[], Dictionary<string, string>> fields = v => Enumerable.Range(0, names.Length).ToDictionary(i => Body + names[i], i => v[i]);
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                foreach (string type in new[] { "0", "1" })
                {
                    // The organisation tree's first node is selected before saving so that the
                    // saved string lists the levels, checked below as 1~2~3~4.
                    string page = site.Post(Dialog, site.Get(Dialog), new Dictionary<string, string>
                        { { "__EVENTTARGET", Body + "ucOrganizationLevel$tvLevels" }, { "__EVENTARGUMENT", "sel|0" } });
                    Dictionary<string, string> save = fields(saved);
                    save["__EVENTTARGET"] = Body + "btnSave";
                    save[Body + "rbReportType"] = type;
                    // The save response sets hdnFilters through a script. The regex takes the
                    // single-quoted value, which is enough here because no saved value holds an
                    // apostrophe.
                    string filters = Regex.Match(site.Post(Dialog, page, save), "hdnFilters'\\)\\.value='([^']*)'").Groups[1].Value;
                    Assert.Contains(",@LevelID=1~2~3~4,", filters);
                    // A fresh Get must already show the last saved gender, before the restore from
                    // the string is tried.
                    page = site.Get(Dialog);
                    Assert.Equal("Female", Site.Fields(page)[Body + "ddlGender"]);
                    // Chosen again: the page's script copies the opener's filters into hdnReportFilters and clicks IDTest1.
                    Dictionary<string, string> modify = fields(blank);
                    modify[Body + "hdnReportFilters"] = filters;
                    modify[Body + "IDTest1"] = "";
                    Dictionary<string, string> restored = Site.Fields(site.Post(Dialog, page, modify));
                    // Every control, text boxes and drop-downs alike, must come back with its
                    // saved value and not the blank one that was posted.
                    for (int i = 0; i < names.Length; i++) Assert.Equal(saved[i], restored[Body + names[i]]);
                }
            }
        }

        /// <summary>An apostrophe in a name: the viewer link and the schedule dialog's filters stay whole script strings.</summary>
        [Fact]
        public void MusterRollKeepsAQuotedNameInItsScripts()
        {
            // E002's name gets an apostrophe, doubled inside the SQL literal, so quoting in the
            // generated scripts is exercised. The finally block puts the plain name back.
            Db.Execute("UPDATE TA_Tbl_Employee SET Employee_Name = 'Ben O''Thomas' WHERE Employee_Code_Id = 'E002'");
            try
            {
                using (Site site = Site.LoggedIn("superadmin", "super123"))
                {
                    string response = Click(site, MusterRoll, site.Get(MusterRoll), "btn_View", Body + "rbReportType", "0", Body + "txtEmployeeName", "O'Thomas");
                    // ScriptString undoes backslash escapes, so the checks below see the name as
                    // the script itself would.
                    string url = ScriptString(response, "window.open(");
                    // The muster roll's viewer URL carries the apostrophe single, unlike the
                    // exception report below, which doubles it.
                    Assert.Contains("&EmpName=O'Thomas&", url);
                    // Filtering on this part of the name must narrow the viewer to E002 alone.
                    Site.ListsExactly(site.Get("Reports/" + url), new List<string> { "E002" });

                    const string Dialog = MusterRoll + "?Source=Email";
                    string saved = site.Post(Dialog, site.Get(Dialog), new Dictionary<string, string>
                        { { "__EVENTTARGET", Body + "btnSave" }, { Body + "txtEmployeeName", "O'Thomas" }, { Body + "rbReportType", "0" } });
                    // The saved filter string is decoded the same way and then fed back through
                    // hdnReportFilters and IDTest1, as in the restore test above.
                    string filters = ScriptString(saved, "hdnFilters').value=");
                    string page = site.Get(Dialog);
                    Assert.Equal("O'Thomas", Site.Fields(page)[Body + "txtEmployeeName"]);
                    Dictionary<string, string> restored = Site.Fields(site.Post(Dialog, page, new Dictionary<string, string>
                        { { Body + "hdnReportFilters", filters }, { Body + "IDTest1", "" } }));
                    Assert.Equal("O'Thomas", restored[Body + "txtEmployeeName"]);
                }
            }
            finally
            {
                Db.Execute("UPDATE TA_Tbl_Employee SET Employee_Name = 'Ben Thomas' WHERE Employee_Code_Id = 'E002'");
            }
        }

        /// <summary>A group whose reports were not based on reporting when its user logged in: the employees of the user's levels
        /// (Production, Assembly), though the group is based on reporting since.</summary>
        [Fact]
        public void MusterRollOfAGroupNotBasedOnReportingListsTheLevelsEmployees()
        {
            // Gives user group 3 rights on level 4 before logging in. ReportsBasedOn is switched
            // on only after login, and the grid must still list the level's employees, so the
            // setting in force at login is the one that counts.
            Db.Execute("INSERT INTO TA_Tbl_LevelRights (UserGroup_Id, LevelId) VALUES (3, 4)");
            try
            {
                using (Site site = Site.LoggedIn("employee", "emp123"))
                {
                    Db.Execute("UPDATE TA_Tbl_UserGroup SET ReportsBasedOn = 'True' WHERE UserGroup_Id = 3");
                    string grid = Click(site, MusterRoll, site.Get(MusterRoll), "lnkbtnGrid", Body + "rbReportType", "0");
                    Site.ListsExactly(grid, new List<string> { "E002", "E003", "E004" });
                }
            }
            finally
            {
                // Both changes are undone in one batch, returning the group to its seeded rights
                // and setting.
                Db.Execute("DELETE FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 3 AND LevelId = 4; UPDATE TA_Tbl_UserGroup SET ReportsBasedOn = 'False' WHERE UserGroup_Id = 3");
            }
        }

        /// <summary>
        /// In dialog mode the sidebar menu is dropped. A saved muster roll keeps the Duration_From
        /// and Duration_To placeholders in place of dates, and the exception dialog opened with
        /// ScheduleId=1 preselects late-in and saves it as LateEntry.
        /// </summary>
        [Fact]
        public void ScheduleDialogsSaveTheirFilterStrings()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string page = site.Get(MusterRoll + "?Source=Email");
                Assert.DoesNotContain("sidebar-menu", page);
                string saved = site.Post(MusterRoll + "?Source=Email", page, new Dictionary<string, string>
                    { { "__EVENTTARGET", Body + "btnSave" }, { Body + "txtEmployeeId", "E002" }, { Body + "rbReportType", "0" } });
                Assert.Contains("hdnFilters').value='@FromDate1= Duration_From ,@ToDate1= Duration_To ,@EmployeeId=E002,", saved);
                string late = site.Get(Exceptions + "?Source=Email&ScheduleId=1");
                // The checked attribute may render as checked="checked"; normalising it lets one
                // string match either form.
                Assert.Contains("value=\"rbtlatein\" checked", late.Replace("checked=\"checked\"", "checked"));
                saved = site.Post(Exceptions + "?Source=Email&ScheduleId=1", late, new Dictionary<string, string> { { "__EVENTTARGET", Body + "btnSave" } });
                Assert.Contains("hdnReportType').value='LateEntry'", saved);
            }
        }

        /// <summary>
        /// The late-in and early-exit views land on their own grid pages, named in site.LastUrl.
        /// The other three types open the viewer under their own report names.
        /// </summary>
        [Fact]
        public void ExceptionReportTypesReachTheirPages()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string type = Body + "ExceptionType";
                string late = Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtlatein");
                Assert.Contains("TA_UI_Report_LateInGrid.aspx", site.LastUrl);
                Site.ListsExactly(late, Fortnight("LateInMins > 0"));
                string early = Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtEarlyExit");
                Assert.Contains("TA_UI_Report_EarlyExitGrid.aspx", site.LastUrl);
                Site.ListsExactly(early, Fortnight("EarlyOutMins > 0"));
                // The To value here carries a raw ampersand, URL-encoded, which the page must echo
                // back HTML-encoded as &amp;.
                Assert.Contains("To - 15/11/2026 &amp; 16/11/2026", site.Get("Reports/TA_UI_Report_EarlyExitGrid.aspx?From=02/11/2026&To=15/11/2026%20%26%2016/11/2026"));
                // Each pair is a radio value and the ReportName its viewer URL must carry.
                foreach (string[] t in new[] { new[] { "rbtAll", "Exception" }, new[] { "rbtEarlyEntry", "EarlyEntry" }, new[] { "rbtLateExit", "LateExit" } })
                {
                    string url = Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, t[0]));
                    Assert.Contains("ReportViewer.aspx?ReportName=" + t[1] + "&", url);
                    Assert.DoesNotContain("There is no record", site.Get(url));
                }
                // A list in the Employee ID box; E004 (flexible hours) on 03-Nov: late in, no early entry or late exit flagged.
                string listed = site.Get(Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtAll", Body + "txtEmployeeId", "E002, E004")));
                Site.ListsExactly(listed, new List<string> { "E002", "E004" });
                // The last two cells are empty because, as the comment above says, no early entry
                // or late exit is flagged for that day.
                Assert.Contains("<td>10:30</td><td>19:30</td><td>00:30</td><td>00:00</td><td></td><td></td></tr>", listed);
                // ViewType rbtGraphReport switches late-in to the graph page, which must draw bars
                // labelled by day.
                string graph = Opened(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtlatein", Body + "ViewType", "rbtGraphReport"));
                string bars = site.Get(graph);
                Assert.Contains("class=\"bar\"", bars);
                Assert.Contains(">03-Nov<", bars);
            }
        }

        /// <summary>The decoded single-quoted script string that follows the text in the response.</summary>
        private static string ScriptString(string response, string before)
        {
            // The quoted part accepts any character except a quote or backslash, or else a
            // backslash pair, so an escaped apostrophe does not end the match. Regex.Unescape then
            // drops the escaping backslash, for example turning O\'Thomas back into O'Thomas.
            Match m = Regex.Match(response, Regex.Escape(before) + "'((?:[^'\\\\]|\\\\.)*)'");
            Assert.True(m.Success, "no " + before);
            return Regex.Unescape(m.Groups[1].Value);
        }

        /// <summary>A name with an apostrophe (Ben O'Thomas, E002) reaches the viewer and the graph whole, and the schedule dialog hands it on.</summary>
        [Fact]
        public void ExceptionReportKeepsAnApostropheInTheName()
        {
            // Same apostrophe setup as the muster roll test, restored in the finally block.
            Db.Execute("UPDATE TA_Tbl_Employee SET Employee_Name = 'Ben O''Thomas' WHERE Employee_Code_Id = 'E002'");
            try
            {
                using (Site site = Site.LoggedIn("superadmin", "super123"))
                {
                    string type = Body + "ExceptionType", name = Body + "txtEmployeeName";
                    string all = ScriptString(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtAll", name, "O'Thomas"), "window.open(");
                    // The exception report carries the apostrophe doubled in its viewer URL, where
                    // the muster roll keeps it single.
                    Assert.Contains("&EmpName=O''Thomas&", all);
                    Site.ListsExactly(site.Get("Reports/" + all), new List<string> { "E002" });
                    // The swipe card narrows the graph further, to E002's own late days, and one
                    // of those day labels must appear.
                    string graph = ScriptString(Click(site, Exceptions, site.Get(Exceptions), "btn_View", type, "rbtlatein", Body + "ViewType", "rbtGraphReport",
                        name, "O'Thomas", Body + "txtSwipeCard", "C1002"), "window.open(");
                    Assert.Contains("&EmpName=O''Thomas&", graph);
                    Assert.Contains(">05-Nov<", site.Get("Reports/" + graph));
                    // Site.Form builds the field dictionary from alternating names and values,
                    // like Click's fields.
                    string saved = site.Post(Exceptions + "?Source=Email", site.Get(Exceptions + "?Source=Email"), Site.Form("__EVENTTARGET", Body + "btnSave", name, "O'Thomas"));
                    // The saved filter string must also keep the doubled apostrophe.
                    Assert.Contains(",@EmployeeName=O''Thomas,", ScriptString(saved, "hdnFilters').value="));
                }
            }
            finally
            {
                Db.Execute("UPDATE TA_Tbl_Employee SET Employee_Name = 'Ben Thomas' WHERE Employee_Code_Id = 'E002'");
            }
        }

        [Fact]
        public void ExceptionReportRefusesAFromDateAfterTheToDate()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                // A from date later than the to date must be refused with an alert, and the
                // browser must stay on the exception page rather than move to a grid.
                string response = Click(site, Exceptions, site.Get(Exceptions), "btn_View", Body + "txtFromDate", "15/11/2026", Body + "txtToDate", "02/11/2026");
                Assert.Contains("To date should not be earlier than the from date", response);
                Assert.Contains("TA_UI_Report_LateInstance.aspx", site.LastUrl);
            }
        }

        [Fact]
        public void ChartDataCountsTheLateEntriesOfEachDay()
        {
            // Builds the expected chart text in SQL: one day label, a colon and that day's count
            // of late rows, for each day with late arrivals, in date order. A day with two late
            // rows ends in ':2'.
            List<string> days = Db.Column("SELECT CONCAT(DATE_FORMAT(PDate, '%d-%b'), ':', COUNT(*)) FROM TA_Tbl_ProcessedData WHERE LateInMins > 0 " +
                "AND PDate BETWEEN '2026-11-02' AND '2026-11-15' GROUP BY PDate ORDER BY PDate");
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string body = site.Get("Reports/GetGraphicalReportData.aspx?ReportName=LateEntry&dtFrom=02/11/2026&dtTo=15/11/2026&EmpName=&empid=&ParentLevelId=0&shft=0");
                // NotEmpty stops the test passing vacuously when both the query and the page come
                // back empty.
                Assert.NotEmpty(days);
                // The endpoint answers with plain text; Trim drops the whitespace around it.
                Assert.Equal(string.Join(",", days), body.Trim());
            }
        }

        [Fact]
        public void ExcelExportDownloadsOnce()
        {
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                // The export ends up on Excel_Export.aspx. LastUrl is URL-decoded before the check
                // because the report name holds a space.
                string xls = Click(site, Exceptions, site.Get(Exceptions), "btn_Export", Body + "ExceptionType", "rbtEarlyExit");
                Assert.Contains("Excel_Export.aspx?ReportName=Early Exit", WebUtility.UrlDecode(site.LastUrl));
                Assert.Contains("Early Exit Report From - 02/11/2026 To 15/11/2026", xls);
                // Wrapping each code in > and < makes it match a whole cell's text and not part of
                // a longer value.
                foreach (string code in Fortnight("EarlyOutMins > 0")) Assert.Contains(">" + code + "<", xls);
                // E004 on 05-Nov: out at 15:00, early by 02:00 (120 minutes).
                Assert.Contains(">15:00</td><td class='xl70'>02:00</td><td class='xl70'>120</td></tr>", xls);
                // LastUrl is absolute; removing Site.Root makes it the relative path Get expects.
                // A second fetch must find nothing to export, so the data is handed over once.
                string again = site.Get(site.LastUrl.Replace(Site.Root, ""));
                Assert.Contains("There is no data to export", again);
            }
        }

        [Fact]
        public void LateInGridShowsTheLateArrivalsAndExports()
        {
            // Every filter travels in the query string, with ISO dates.
            const string Grid = "Reports/TA_UI_Report_LateInGrid.aspx?EmpID=&MinExceptHours=&ReportName=LateEntry&From=2026-11-02&To=2026-11-15&EmpName=&Shift=0" +
                "&ReportType=Normal&employeeCategory=0&employeeType=0&ParentLevelid=0&userGroupName=SuperAdmin&gradeLevel=G1&SwipeCard=&Designation=0&Gender=Both&EmpAutoID=0";
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string page = site.Get(Grid);
                Site.ListsExactly(page, Fortnight("LateInMins > 0"));
                // Each distinct LateIn value in the fortnight must appear somewhere in the grid as
                // a whole cell.
                foreach (string late in Db.Column("SELECT DISTINCT LateIn FROM TA_Tbl_ProcessedData WHERE LateInMins > 0 AND PDate BETWEEN '2026-11-02' AND '2026-11-15'"))
                {
                    Assert.Contains(">" + late + "<", page);
                }
                Assert.True(site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnktbnexcel" } }).StartsWith("PK"), "xlsx");
                Assert.StartsWith("%PDF", site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "lnkbtnpdf" } }));
                // btn_View on the grid opens the viewer with the same ISO dates.
                Assert.Contains("window.open('TA_UI_Report_ReportViewer.aspx?ReportName=LateEntry&dtFrom=2026-11-02",
                    site.Post(Grid, page, new Dictionary<string, string> { { "__EVENTTARGET", Body + "btn_View" } }));
                // An apostrophe in EmpName must reach the viewer link URL-encoded as %27.
                string named = Grid.Replace("EmpName=&", "EmpName=O'Brien&");
                Assert.Contains("&EmpName=O%27Brien&Level=", site.Post(named, site.Get(named), new Dictionary<string, string> { { "__EVENTTARGET", Body + "btn_View" } }));
            }
        }

        [Fact]
        public void LateReasonIsStoredAndMailedToTheApprover()
        {
            // Opening this deep link while logged out goes through the login form, which must
            // forward to the late-in grid in reason-entry mode for E002's late day.
            const string Link = "Index.aspx?EmpID=E002&ReportName=LateEntry&From=2026-11-05";
            // The random suffix makes the reason unique, so its database row and its mail can be
            // found and cleaned up.
            string reason = "Bus breakdown " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (Site site = new Site())
                {
                    string page = site.Post(Link, site.Get(Link), new Dictionary<string, string> { { "txtUserName", "employee" }, { "txtPassword", "emp123" }, { "btnLogin", "Login" } });
                    Assert.Contains("TA_UI_Report_LateInGrid.aspx", site.LastUrl);
                    Assert.Contains("Late Reason Entry", page);
                    Assert.Contains("Ben Thomas", page);
                    // Saving without a reason must be refused with a prompt.
                    string empty = site.Post("Reports/TA_UI_Report_LateInGrid.aspx", page, new Dictionary<string, string> { { Body + "Btn_Late_save", "Save" } });
                    Assert.Contains("Enter the Reason", empty);
                    site.Post("Reports/TA_UI_Report_LateInGrid.aspx", page, new Dictionary<string, string> { { Body + "Btn_Late_save", "Save" }, { Body + "TxtReason", reason } });
                    // After moving to another report page, a plain visit to the grid must no
                    // longer offer reason entry.
                    site.Get(Exceptions);
                    Assert.Contains("TA_UI_Report_LateInstance.aspx", site.LastUrl);
                    Assert.DoesNotContain("Late Reason Entry", site.Get("Reports/TA_UI_Report_LateInGrid.aspx"));
                }
                // The trigger row is found by employee code, shift date and the unique reason, and
                // its status must have become Forwarded.
                Assert.Equal("Forwarded", Convert.ToString(Db.Scalar("SELECT Status FROM TA_Tbl_EmailTrigger t JOIN TA_Tbl_Employee e ON e.Employee_Id = t.Employee_Id " +
                    "WHERE e.Employee_Code_Id = 'E002' AND t.ShiftDate = '2026-11-05' AND t.Reason = '" + reason + "'")));
                string log = File.ReadAllText(SmtpLog());
                // LastIndexOf finds the newest copy of the reason in the sink's log.
                int at = log.LastIndexOf(reason, StringComparison.Ordinal);
                Assert.True(at > 0, "mail not in the SMTP sink");
                // The message marker is searched backwards from the reason, so only this message
                // is checked for the approver's address. Math.Max guards the case where no marker
                // precedes it and LastIndexOf gives -1.
                Assert.Contains("asha@demo.local", log.Substring(Math.Max(0, log.LastIndexOf("---------- MESSAGE FOLLOWS ----------", at, StringComparison.Ordinal))));
            }
            finally
            {
                // The reason and status are cleared to NULL and the trigger row itself is left in
                // place.
                Db.Execute("UPDATE TA_Tbl_EmailTrigger SET Reason = NULL, Status = NULL WHERE Reason = '" + reason + "'");
            }
        }

        /// <summary>Chooses the company (level 1) in the page's level picker.</summary>
        private static string PickCompany(Site site, string url, string page, string picker)
        {
            // picker is the control's path inside the body placeholder. The tree posts back with
            // the argument 'sel|0', its first node.
            return site.Post(url, page, Site.Form("__EVENTTARGET", Body + picker + "$tvLevels", "__EVENTARGUMENT", "sel|0"));
        }

        [Fact]
        public void LeavePermissionDailyReportShowsTheDaysLeavesAndPermissionsInItsGrids()
        {
            const string url = "Reports/TA_UI_LeavePermissionDailyReport.aspx";
            // Adds a permission for E002 on the report day so the planned-permissions grid has a
            // row; the finally block deletes it by its reason.
            Db.Execute("INSERT INTO TA_Tbl_Permission (Employee_Code_Id, Permission_Date, Permission_FromTime, Permission_ToTime, No_Of_Hours, Reason) " +
                "VALUES ('E002', '2026-11-13', '17:00', '18:00', '01:00', 'Dentist appointment')");
            try
            {
                using (Site site = Site.LoggedIn("superadmin", "super123"))
                {
                    string page = site.Get(url);
                    string grid = site.Post(url, page, Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "13/11/2026"));
                    Assert.Contains("TA_UI_LeavePermissionDailyReportGrid.aspx?", site.LastUrl);
                    // Between cuts out the text from one section heading to the next, so each grid
                    // is checked on its own.
                    string unplannedLeaves = Between(grid, "Unplanned leaves", "Planned permissions");
                    Assert.Contains("Ben Thomas", unplannedLeaves);
                    Assert.Contains("Bank work", unplannedLeaves);
                    Assert.Contains("Dentist appointment", Between(grid, "Planned permissions", "Unplanned permissions"));
                    Assert.Contains("There is no record", Between(grid, "Planned leaves", "Unplanned leaves"));

                    // The sanctioning authority chosen is kept through the post-back: Asha sanctions neither of Ben's.
                    page = site.Get(url);
                    Assert.Contains("alert('There is no record ');", site.Post(url, page, Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "13/11/2026", Body + "ddl_LeaveSancAuthorityNew", "1")));
                    page = site.Get(url);
                    // A day with no leaves or permissions gives the no-record alert.
                    Assert.Contains("alert('There is no record ');", site.Post(url, page, Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "01/11/2026")));
                    // A date that does not parse is refused on the page.
                    Assert.Contains("txtFromDate", site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "31/11/2026")));
                    // EndsWith shows the browser stayed on the report page and was not sent to the
                    // grid.
                    Assert.EndsWith(url, site.LastUrl);
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_Permission WHERE Reason = 'Dentist appointment'");
            }
        }

        [Fact]
        public void LeavePermissionScheduleDialogHandsItsFilterStringToTheOpener()
        {
            const string url = "Reports/TA_UI_LeavePermissionDailyReport.aspx?Source=Email";
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                // The company is picked in the organisation filter's nested picker before saving.
                string page = PickCompany(site, url, site.Get(url), "TA_uc_OrgLevel_Filter1$ucOrganizationLevel");
                // Here btnSave is posted as a plain submit name and value rather than through
                // __EVENTTARGET.
                string saved = site.Post(url, page, Site.Form(Body + "btnSave", "Save", Body + "ddl_ReportingToNew", "1"));
                // The filter string keeps the fromDat placeholder, lists the four level ids and
                // echoes reporting-to 1 with no sanctioning authority, and the dialog then closes
                // itself.
                Assert.Contains("getElementById('ctl00_BodyContentPH_hdnFilters').value='@fromDat= Duration_From ,@LevelID=1~2~3~4,@IntimationType=IntimationType," +
                    "@EmpAutoId=0,@ReportingTo= 1,@SanctioningAuthority= 0,@ParentId=1,@UserGroupName=SuperAdmin'", saved);
                Assert.Contains("self.close();", saved);
            }
        }

        [Fact]
        public void LeaveAnalysisNeedsACompanyAndOpensTheViewerWithTheTickedIntimations()
        {
            const string url = "Reports/TA_UI_Report_LeaveAnalysis.aspx";
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string page = site.Get(url);
                Dictionary<string, string> view = Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "01/11/2026", Body + "txtToDate", "30/11/2026");
                // Viewing with no company picked is refused with an alert.
                Assert.Contains("alert('Select a company');", site.Post(url, page, view));
                page = PickCompany(site, url, site.Get(url), "ucOrganizationLevel");
                Dictionary<string, string> form = Site.Fields(page);
                // The page's own fields are posted with the unplanned-without-intimation box
                // removed, the way an unticked checkbox goes unsent.
                form.Remove(Body + "chkUnPlannedLeaveWOI");
                foreach (KeyValuePair<string, string> v in view) form[v.Key] = v.Value;
                // PostBytes returns the raw body together with its content type.
                string result = Encoding.UTF8.GetString(site.PostBytes(url, form, out string type));
                Match open = Regex.Match(result, "window.open\\('(TA_UI_Report_ReportViewer.aspx\\?[^']*)'");
                Assert.True(open.Success, result);
                Assert.StartsWith("TA_UI_Report_ReportViewer.aspx?ReportName=LeaveAnalysis&dtFrom=2026-11-01&dtTo=2026-11-30&empid=&EmpName=&Level=1,2,3,4&ParentLevelId=1&", open.Groups[1].Value);
                Assert.Contains("&strLeavePlanned=Planned&strLeaveWI=WI&strLeaveWOI=", open.Groups[1].Value);
                // strLeaveWOI ends the URL with no value because its box was not sent, while the
                // ticked boxes pass on their values.
                Assert.EndsWith("strLeaveWOI=", open.Groups[1].Value);
                string viewer = site.Get("Reports/" + open.Groups[1].Value);
                Assert.Contains("Leave Analysis Report</td><td>01-Nov-2026</td><td>30-Nov-2026", viewer);
                Assert.Contains("<td>E001</td><td>Asha Rao</td><td>Administration</td><td>Manager</td><td>Female</td><td>12 (09:00-10:00)</td><td>09(CL)</td>", viewer);
                Assert.Contains("<td>E002</td><td>Ben Thomas</td><td>Production</td><td>Operator</td><td>Male</td><td></td><td>13(CL)</td>", viewer);
                Assert.DoesNotContain("04(CL)", viewer);
                // With an apostrophe in the name the quote is first doubled and then URL-encoded,
                // giving O%27%27Brien in the link.
                form[Body + "txtEmployeeName"] = "O'Brien";
                open = Regex.Match(Encoding.UTF8.GetString(site.PostBytes(url, form, out type)), "window.open\\('(TA_UI_Report_ReportViewer.aspx\\?[^']*)','',");
                Assert.True(open.Success, "no window opened for a name with an apostrophe");
                Assert.Contains("&EmpName=O%27%27Brien&Level=1,2,3,4&", open.Groups[1].Value);
            }
        }

        [Fact]
        public void LeaveAnalysisNotesAreAddedEditedAndDeletedInTheMonthGrid()
        {
            const string url = "Reports/TA_UI_Report_LeaveAnalysis.aspx";
            // The random suffix lets the note and its edited form be found by text and removed in
            // the finally block.
            string note = "Leave analysis note " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (Site site = Site.LoggedIn("superadmin", "super123"))
                {
                    string page = site.Get(url);
                    Assert.Contains("Notes Saved Successfully", site.Post(url, page, Site.Form(Body + "btnSave", "Add note", Body + "txtEntryDate", "20/11/2026", Body + "txtRemarks", note + " o'clock")));
                    // The apostrophe is doubled in the SQL literal so it matches the stored note,
                    // and the date must be stored in ISO form.
                    Assert.Equal("2026-11-20", Convert.ToString(Db.Scalar("SELECT DATE_FORMAT(EntryDate, '%Y-%m-%d') FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes = '" + note + " o''clock'")));

                    // Choosing the month drop-down posts back and renders that month's holidays
                    // and notes.
                    page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", Body + "ddlMonth", Body + "ddlMonth", "11", Body + "ddlYear", "2026"));
                    Assert.Contains("Foundation Day holiday", page);
                    Assert.Contains("20/11/2026", page);
                    // Takes the single table row containing the note. The tempered pattern never
                    // crosses a row end, so neighbouring rows are not swallowed.
                    string row = Regex.Match(page, "<tr>(?:(?!</tr>).)*" + note + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
                    // The grid's links render __doPostBack with &#39; as the quote; group 2 is the
                    // command argument, such as Edit$ followed by the row index.
                    string edit = Regex.Match(row, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;(Edit\\$\\d+)&#39;\\)").Groups[2].Value;
                    page = site.Post(url, page, Site.Form("__EVENTTARGET", Body + "grdRemarks", "__EVENTARGUMENT", edit));
                    // The edit row's text box has a generated name, so it is read from the page
                    // rather than written out.
                    string box = Regex.Match(page, "name=\"([^\"]*txtNotes)\"").Groups[1].Value;
                    string update = Regex.Match(page, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;(Update\\$\\d+)&#39;\\)").Groups[2].Value;
                    Assert.Contains("Notes Saved Successfully", site.Post(url, page, Site.Form("__EVENTTARGET", Body + "grdRemarks", "__EVENTARGUMENT", update, box, note + " edited")));
                    // Exactly one row must hold the edited text, so the update changed the note
                    // rather than adding another.
                    Assert.Equal(1L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes = '" + note + " edited'")));

                    page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", Body + "ddlMonth", Body + "ddlMonth", "11", Body + "ddlYear", "2026"));
                    row = Regex.Match(page, "<tr>(?:(?!</tr>).)*" + note + "(?:(?!</tr>).)*</tr>", RegexOptions.Singleline).Value;
                    // The delete link posts back under its own control name with no argument, so
                    // that name alone becomes the event target.
                    string delete = Regex.Match(row, "__doPostBack\\(&#39;([^&]+lnkDelete)&#39;").Groups[1].Value;
                    Assert.Contains("Notes Deleted Successfully", site.Post(url, page, Site.Form("__EVENTTARGET", delete)));
                    // LIKE on the unique prefix covers both the original and the edited text.
                    Assert.Equal(0L, Convert.ToInt64(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes LIKE '" + note + "%'")));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_LeaveAnalysisNotes WHERE Notes LIKE '" + note + "%'");
            }
        }

        [Fact]
        public void MovementsEntryListsTheSwipesOfTheTimeWindowAndExportsThem()
        {
            const string url = "Reports/TA_UI/XGReportMovementsEntry.aspx";
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                // One day's swipes between 08:00 and 12:00 are requested.
                Dictionary<string, string> view = Site.Form("__EVENTTARGET", Body + "btn_View", Body + "txtFromDate", "02/11/2026", Body + "txtToDate", "02/11/2026",
                    Body + "txtFromTime", "08:00", Body + "txtToTime", "12:00");
                string grid = site.Post(url, site.Get(url), view);
                foreach (string swipe in new[] { "Asha Rao</td><td>Administration</td><td>Manager</td><td>C1001</td><td>02-Nov-2026</td><td>08:55", "C1004</td><td>02-Nov-2026</td><td>10:00" })
                {
                    Assert.Contains(swipe, grid);
                }
                // The evening swipe lies outside the window and must not be listed.
                Assert.DoesNotContain("18:05", grid);
                // Each swipe row has one date cell, so counting them counts rows: five in the
                // window, and one when designation 1 is added.
                Assert.Equal(5, Regex.Matches(grid, "<td>02-Nov-2026</td>").Count);
                view[Body + "ddlDesignation"] = "1";
                Assert.Equal(1, Regex.Matches(site.Post(url, grid, view), "<td>02-Nov-2026</td>").Count);
                // The designation filter is removed so the later time check starts from the plain
                // window.
                view.Remove(Body + "ddlDesignation");

                // The exports post the grid page's own fields, so the filters behind the rows
                // shown are sent with them.
                Dictionary<string, string> form = Site.Fields(grid);
                form["__EVENTTARGET"] = Body + "btnExportToResponse";
                string pdf = Encoding.UTF8.GetString(site.PostBytes(url, form, out string type));
                Assert.StartsWith("application/pdf", type);
                Assert.StartsWith("%PDF", pdf);
                // A PDF writes its text strings in parentheses, so the name appears bracketed in
                // the raw bytes.
                Assert.Contains("(Asha Rao)", pdf);
                form["__EVENTTARGET"] = Body + "btnExportToExcel";
                site.PostBytes(url, form, out type);
                Assert.StartsWith("application/vnd.ms-excel", type);

                // Swapped from and to times must be refused.
                view[Body + "txtFromTime"] = "12:00";
                view[Body + "txtToTime"] = "08:00";
                Assert.Contains("From time should not be greater than to time", site.Post(url, site.Get(url), view));
            }
        }

        [Fact]
        public void YearClosureNeedsAYearAndOpensTheViewerForIt()
        {
            const string url = "Reports/TA_UI_Report_YearClosure.aspx";
            using (Site site = Site.LoggedIn("superadmin", "super123"))
            {
                string page = site.Get(url);
                // Each year in the list shows its span.
                Assert.Contains("2026 (01-Jan-2026 - 31-Dec-2026)", page);
                // Posting the -Select- entry opens nothing.
                Assert.DoesNotContain("window.open", site.Post(url, page, Site.Form("__EVENTTARGET", Body + "btn_View", Body + "ddlYear", "-Select-")));
                string result = site.Post(url, page, Site.Form("__EVENTTARGET", Body + "btn_View", Body + "ddlYear", "1"));
                Match open = Regex.Match(result, "window.open\\('(TA_UI_Report_ReportViewer.aspx\\?[^']*)'");
                Assert.True(open.Success, result);
                // Year setting 1 opens the viewer with empty dates and YearSettingsId=1 in place
                // of a range.
                Assert.StartsWith("TA_UI_Report_ReportViewer.aspx?ReportName=YearClosure&dtFrom=&dtTo=&empid=&shft=0&EmpName=&Level=1,2,3,4&EmpCategory=0&EmpType=0&", open.Groups[1].Value);
                Assert.Contains("&YearSettingsId=1&SwipeCard=&Designation=0&Gender=Both", open.Groups[1].Value);
                string viewer = site.Get("Reports/" + open.Groups[1].Value);
                Assert.Contains("Year Closure Report", viewer);
                // E002's closure row is followed by the four leave figures, and five Earned Leave
                // rows are expected in all.
                Assert.Contains("<td>E002</td><td>Ben Thomas</td><td>Production</td><td>Operator</td><td>Male</td><td>2026</td><td>EL</td><td>Earned Leave</td>" +
                    "<td>15.00</td><td>2.00</td><td>3.00</td><td>10.00</td>", viewer);
                Assert.Equal(5, Regex.Matches(viewer, "<td>Earned Leave</td>").Count);
            }
        }

        private static string Between(string text, string from, string to)
        {
            // The to search starts just past from's position, so the result runs from the first
            // from to the next to after it.
            int i = text.IndexOf(from, StringComparison.Ordinal), j = text.IndexOf(to, i + 1, StringComparison.Ordinal);
            // If either text is missing the result is empty; when from is absent i is -1 and the
            // to search starts at 0, but the result is still empty.
            return i < 0 || j < 0 ? "" : text.Substring(i, j - i);
        }

        /// <summary>The log of the SMTP server that scripts/web.sh started (.run/smtp.log of the checkout).</summary>
        private static string SmtpLog()
        {
            // Walks up from the test binaries' folder to the first folder that holds
            // scripts/web.sh, and returns the log path under it.
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, "scripts", "web.sh"))) return Path.Combine(d.FullName, ".run", "smtp.log");
            }
            // Reached only when no ancestor folder holds the script.
            throw new FileNotFoundException("smtp.log");
        }
    }
}
