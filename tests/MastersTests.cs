/*
 * Integration tests of the masters pages: each drives a logged-in Site over HTTP, then checks the
 * returned HTML and the rows in the database through Db. Tests that add data use fixed high ids or
 * names with random GUID suffixes, clear them before inserting, and delete them in finally, so a
 * failed assert still leaves the shared database as the other tests expect it. Postbacks are sent
 * by posting __EVENTTARGET set to a control's unique name, built from P, together with the
 * previously fetched page. Several tests depend on rows the database already holds, such as
 * terminals 1 to 3, the level tree, employee 2 and landmark 1.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Masters: user groups, level rights, level details, swipe cards, OT round-off rows, entrances, policy configuration,
    /// shift patterns, leave policies, terminals, transportation, e-mail schedule dates, landmarks and fences; the error page.</summary>
    public class MastersTests
    {
        /// <summary>
        /// Naming-container prefix of controls in the master page's body placeholder; appending a
        /// control id gives its form field name and postback target.
        /// </summary>
        private const string P = "ctl00$BodyContentPH$";

        [Fact]
        public void GroupEditSavesNameAndFlags()
        {
            // Deleting before inserting keeps leftovers of an aborted run from clashing with the
            // fixed ids.
            Db.Execute("DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id IN (9071, 9075); DELETE FROM TA_Tbl_UserRights WHERE UserGroup_Id = 9075; DELETE FROM TA_Tbl_Users WHERE LoginId = 'viewer'; " +
                "INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName, ReportsBasedOn) VALUES (9071, 'QA Group', 'False')");
            try
            {
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    string page = site.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071&IndUsers=False&ReportsBasedOn=False");
                    Assert.Contains("value=\"QA Group\"", page);
                    // The name contains an apostrophe to check it is stored as typed. Choosing
                    // ReportingTo for the report basis is expected to store True, alongside the
                    // two ticked flags.
                    string saved = site.Post("Masters/TA_UI_Master_groupEdit.aspx?gid=9071", page, Site.Form("__EVENTTARGET", P + "btn_save",
                        P + "txt_groupName", "QA O'Group", P + "rbtnIndUsers", "Yes", P + "cbSpecialRights", "on", P + "rblReportsBasedOn", "ReportingTo"));
                    Assert.Contains("alert('Saved successfully')", saved);
                    Assert.Equal("QA O'Group|True|True|True", Db.Scalar("SELECT CONCAT_WS('|', UserGroupName, IndividualUsers, SpecialRights, ReportsBasedOn) FROM TA_Tbl_UserGroup WHERE UserGroup_Id = 9071"));
                }
                using (Site employee = Site.LoggedIn("employee", "emp123"))
                {
                    // A user whose group lacks the right to this page is redirected to the landing
                    // page instead.
                    employee.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071");
                    Assert.EndsWith("/Masters/MasterLandingPage.aspx", employee.LastUrl);
                }
                // A group that may open the page (228) but not modify level rights (21) is sent to the group list.
                Db.Execute("INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName) VALUES (9075, 'QA Viewers'); INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId) VALUES (9075, 228); " +
                    "INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId, modifyPrv) VALUES (9075, 21, 'False'); " +
                    "INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES ('viewer', 'viewer123', 2, 9075)");
                using (Site viewer = Site.LoggedIn("viewer", "viewer123"))
                {
                    viewer.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071");
                    Assert.EndsWith("/Masters/TA_UI_Master_groupView.aspx", viewer.LastUrl);
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id IN (9071, 9075); DELETE FROM TA_Tbl_UserRights WHERE UserGroup_Id = 9075; DELETE FROM TA_Tbl_Users WHERE LoginId = 'viewer'");
            }
        }

        [Fact]
        public void LevelRightsSaveTicksAncestorsAndReplacesTheRows()
        {
            // Group 9072 starts with level 3 only, so the test can show that the save replaces
            // rows rather than adding to them.
            Db.Execute("DELETE FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 9072; DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id = 9072; " +
                "INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName) VALUES (9072, 'QA Levels'); INSERT INTO TA_Tbl_LevelRights VALUES (9072, 3)");
            try
            {
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    string page = site.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=9072");
                    Assert.Contains("QA Levels", page);
                    // Administration (3) unticked; Demo Company (1) and Assembly (4) ticked: Production (2) lies between them.
                    page = page.Replace("name=\"ctl00_BodyContentPH_tvLevel_cs_0_1\" type=\"checkbox\" checked=\"checked\"", "name=\"ctl00_BodyContentPH_tvLevel_cs_0_1\" type=\"checkbox\"");
                    // Only the root (1) and Assembly (4) are posted as ticked. The save adds
                    // Production (2), the level between them, and drops 3, giving 1,2,4.
                    string saved = site.Post("Masters/TA_UI_Master_LevelRights.aspx?gid=9072", page, Site.Form("__EVENTTARGET", P + "btn_save",
                        "ctl00_BodyContentPH_tvLevel_cs_0", "on", "ctl00_BodyContentPH_tvLevel_cs_0_0_0", "on"));
                    Assert.Contains("Level wise rights saved successfully", saved);
                    Assert.Equal("1,2,4", Db.Scalar("SELECT GROUP_CONCAT(LevelId ORDER BY LevelId) FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 9072"));
                    string again = site.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=9072");
                    // On reload exactly three boxes are checked, and node 0_1 is rendered
                    // unchecked.
                    Assert.Equal(3, Regex.Matches(again, "tvLevel_cs_[0-9_]+\" type=\"checkbox\" checked").Count);
                    Assert.Contains("tvLevel_cs_0_1\" type=\"checkbox\" />", again);
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 9072; DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id = 9072");
            }
        }

        [Fact]
        public void LevelDetailsShowsEmployeeCountsAndExportsThem()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                string page = site.Get("Transactions/PopUp/LevelDetails.aspx?gid=2");
                // Each level row shows its employee count in parentheses; the test expects 2 for
                // Assembly and 0 for Demo Company.
                Assert.Matches("Assembly</span><span class='dashed-line'></span><span class='count'>\\(2\\)", page);
                Assert.Matches("Demo Company</span><span class='dashed-line'></span><span class='count'>\\(0\\)", page);
                // The export button is posted under its form name; the response is an HTML table
                // with Section and Employee ID columns and one row per employee.
                string excel = site.Post("Transactions/PopUp/LevelDetails.aspx?gid=2", page, Site.Form("but", "Export to Excel"));
                Assert.Contains("Organization Level Details", excel);
                Assert.Contains(">Section</th>", excel);
                Assert.Contains(">Employee ID</th>", excel);
                Assert.Matches(">Assembly</td>.*?>2</td>", excel);
                Assert.Contains(">E003</td>", excel);
            }
        }

        [Fact]
        public void SwipeCardOfAnotherEmployeeFails()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // The endpoint answers with bare text. A card held by another employee fails on
                // Add. On Modify the same card succeeds for AutoID 2 and fails for AutoID 3, so
                // the check excludes the employee's own row.
                Assert.Equal("Fail", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Add&AutoID="));
                Assert.Equal("Success", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C9999&inType=Add&AutoID="));
                Assert.Equal("Success", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Modify&AutoID=2"));
                Assert.Equal("Fail", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Modify&AutoID=3"));
            }
        }

        [Fact]
        public void RoundOffRowHasItsNumberedControls()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // The control number in the query string is appended to each generated control id,
                // so row 3 gets txt_From3, Del_Button3 and so on.
                string row = site.Get("Masters/ConfigurationControlsCreation.aspx?controlID=3");
                Assert.StartsWith("<table id='tbl_LeavePolicy'", row);
                foreach (string id in new[] { "ID='txt_From3'", "ID='txt_To3'", "ID='txt_RoundedAs3'", "id=\"Del_Button3\"" })
                {
                    Assert.Contains(id, row);
                }
            }
        }

        /// <summary>The readers offered are the seeded terminals (1 and 2 live, 3 deleted), the three of them mapped to a test entrance.</summary>
        [Fact]
        public void EntranceModifySavesTheReadersSetThroughEntranceServer()
        {
            string clean = "DELETE FROM TA_Tbl_Entrance WHERE Entrance_Id = 9076; DELETE FROM TA_Tbl_EntranceTerminal WHERE Entrance_Id = 9076";
            // Entrance 9076 gets two in-slots (terminals 1 and 2, readers 1 and 2) and one
            // out-slot (terminal 3, reader 1).
            Db.Execute(clean + "; INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, LevelId, NoOfInTerminals, NoOfOutTerminals) VALUES (9076, 'QA Modify Door', 3, 2, 1); " +
                "INSERT INTO TA_Tbl_EntranceTerminal (Entrance_Id, Terminal_Id, Direction, SlNo, Reader_Id) VALUES (9076, 1, 'In', 1, 1), (9076, 2, 'In', 2, 2), (9076, 3, 'Out', 1, 1)");
            try
            {
                using (Site admin = Site.LoggedIn("admin", "admin123"))
                {
                    string page = admin.Get("Masters/TA_UI_Master_EntranceModify.aspx?Entrance_Id=9076");
                    Assert.Contains("QA Modify Door", page);
                    // The dropdown for in-slot 2 reports its changes through SetEntranceReader.
                    Assert.Contains("SetEntranceReader(&#39;In&#39;, 2, this.value)", page);
                    // These calls record in-slot 2 as reader 1 and out-slot 1 as reader 2. The
                    // save posts only the button, so the stored readers must come from these calls
                    // rather than from form fields.
                    admin.Get("Masters/EntranceServer.aspx?type=In&ddlno=2&newvalue=1");
                    admin.Get("Masters/EntranceServer.aspx?type=Out&ddlno=1&newvalue=2");
                    admin.Post("Masters/TA_UI_Master_EntranceModify.aspx?Entrance_Id=9076", page, Site.Form(P + "btn_save", "Save"));
                    Assert.EndsWith("/Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9076", admin.LastUrl);
                    // Ordered by direction then slot: in-slot 1 keeps reader 1, in-slot 2 is now
                    // reader 1, and the out-slot is now reader 2.
                    Assert.Equal("In 1,In 1,Out 2", Db.Scalar("SELECT GROUP_CONCAT(Direction, ' ', Reader_Id ORDER BY Direction, SlNo) FROM TA_Tbl_EntranceTerminal WHERE Entrance_Id = 9076"));
                }
            }
            finally
            {
                Db.Execute(clean);
            }
        }

        [Fact]
        public void EntranceViewDeleteRestoreAndPermanentDelete()
        {
            // Same statement before and after the test, so a rerun starts clean.
            string clean = "DELETE FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073; DELETE FROM TA_Tbl_EntranceTerminal WHERE Entrance_Id = 9073; " +
                "DELETE FROM TA_Tbl_Terminal WHERE Terminal_Id IN (9073, 9074)";
            Db.Execute(clean + "; INSERT INTO TA_Tbl_Terminal (Terminal_Id, Terminal_ReaderID, Terminal_Name) VALUES (9073, 'Q73', 'QA In'), (9074, 'Q74', 'QA Out'); " +
                "INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, Entrance_Description, LevelId, NoOfInTerminals, NoOfOutTerminals) VALUES (9073, 'QA Door', 'Test door', 3, 1, 1); " +
                "INSERT INTO TA_Tbl_EntranceTerminal (Entrance_Id, Terminal_Id, Direction, SlNo, Reader_Id) VALUES (9073, 9073, 'In', 1, 4), (9073, 9074, 'Out', 1, 5)");
            try
            {
                using (Site admin = Site.LoggedIn("admin", "admin123"))
                using (Site super = Site.LoggedIn("superadmin", "super123"))
                {
                    string page = admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    Assert.Contains("QA Door", page);
                    Assert.Contains("Administration", page);
                    // Each mapped terminal is shown as reader id, name and reader number.
                    Assert.Contains("<b>Q73 - QA In (reader 4)</b>", page);
                    Assert.Contains("<b>Q74 - QA Out (reader 5)</b>", page);
                    // Two in-terminals stored, one mapped: the mapped one is shown, with no error text.
                    Db.Execute("UPDATE TA_Tbl_Entrance SET NoOfInTerminals = 2 WHERE Entrance_Id = 9073");
                    string unmapped = admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    Assert.Contains("<b>Q73 - QA In (reader 4)</b>", unmapped);
                    Assert.DoesNotContain("Exception", unmapped);
                    // The restore button is absent from the admin's view of an entrance that is
                    // not deleted.
                    Assert.DoesNotContain("id=\"btn_Restore\"", page);
                    // Delete is a soft delete: the row stays, with IsDeleted set to 1.
                    string deleted = admin.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Site.Form("__EVENTTARGET", "btn_delete"));
                    Assert.Contains("Entrance deleted successfully", deleted);
                    Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073")));

                    // Restore and permanent delete are done as superadmin; permanent delete
                    // removes the entrance and its terminal mappings.
                    page = super.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    string restored = super.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Site.Form("__EVENTTARGET", "btn_Restore"));
                    Assert.Contains("Entrance restored successfully", restored);
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073")));

                    page = super.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    super.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Site.Form("__EVENTTARGET", "btn_PermanentDelete"));
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073")));
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_EntranceTerminal WHERE Entrance_Id = 9073")));
                }
            }
            finally
            {
                Db.Execute(clean);
            }
        }

        [Fact]
        public void EntranceInUseRefusesDeletion()
        {
            Db.Execute("DELETE FROM TA_Tbl_Room WHERE Entrance_Id = 9074; DELETE FROM TA_Tbl_Entrance WHERE Entrance_Id = 9074; " +
                "INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, LevelId) VALUES (9074, 'QA Busy Door', 2)");
            try
            {
                using (Site admin = Site.LoggedIn("admin", "admin123"))
                {
                    // The page is fetched before the room exists, so its delete button is still
                    // enabled. The refusal therefore comes from a check made at delete time.
                    string page = admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9074");
                    Db.Execute("INSERT INTO TA_Tbl_Room (Room_Name, Entrance_Id) VALUES ('QA Room', 9074)");
                    string refused = admin.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9074", page, Site.Form("__EVENTTARGET", "btn_delete"));
                    Assert.Contains("alert('The entrance is in use and cannot be deleted')", refused);
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9074")));
                    // Once a room uses the entrance, the reloaded page shows a disabled control.
                    Assert.Contains("class=\"aspNetDisabled\"", admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9074"));
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_Room WHERE Entrance_Id = 9074; DELETE FROM TA_Tbl_Entrance WHERE Entrance_Id = 9074");
            }
        }

        [Fact]
        public void PolicyConfigurationChecksAndSaves()
        {
            // Run both as setup and in finally to put the configuration row back. Daily_Hrs is in
            // minutes: 480 is shown as 08:00.
            string seeded = "UPDATE TA_Tbl_PolicyConfig SET Daily_Rrd = 'True', Daily_Hrs = 480, Day_Rqrd = 'True', Day_Value = 2, Weekly_Rqrd = 'False', Weekly_Hrs = 0, " +
                "ApproFolderPath = '/tmp', EmpAPI2 = NULL, password = 'api123', DataProcessDate = '2026-01-01' WHERE Id = 1";
            Db.Execute(seeded);
            try
            {
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    string page = site.Get("Masters/Policy_Config.aspx");
                    Assert.Contains("value=\"08:00\"", page);
                    Assert.Contains("value=\"01/01/2026\"", page);
                    // The stored password is neither in the page nor in its view state.
                    Assert.DoesNotContain("api123", page);
                    // The view state is decoded from base64 and searched as text, so the stored
                    // password must not be kept there either.
                    Assert.DoesNotContain("api123", Encoding.UTF8.GetString(Convert.FromBase64String(Site.Fields(page)["__VIEWSTATE"])));
                    string save = P + "btn_save";
                    // Ticking weekly deviation with empty hours is refused.
                    string empty = site.Post("Masters/Policy_Config.aspx", page, Site.Form("__EVENTTARGET", save, P + "chkboxWeeklyDeviation", "on", P + "txtWeeklyDeviationHrs", ""));
                    Assert.Contains("alert('Enter Weekly Hours value before saving')", empty);
                    // A folder path that does not exist is refused, and the stored path stays
                    // unchanged.
                    string missing = site.Post("Masters/Policy_Config.aspx", page, Site.Form("__EVENTTARGET", save, P + "txtApprovedAttendance", "/no/such/folder"));
                    Assert.Contains("alert('Specified Folder is not available in the current System')", missing);
                    Assert.Equal("/tmp", Db.Scalar("SELECT ApproFolderPath FROM TA_Tbl_PolicyConfig WHERE Id = 1"));

                    // 07:30 is stored as 450 minutes, and the day/month/year date is stored as
                    // year-month-day.
                    string saved = site.Post("Masters/Policy_Config.aspx", page, Site.Form("__EVENTTARGET", save, P + "txtDailyHrs", "07:30",
                        P + "txtboxEmpServer2", "http://127.0.0.1/api/two", P + "txtProcessDate", "15/02/2026"));
                    Assert.Contains("alert('Policy Configuration is saved successfully')", saved);
                    Assert.Equal("450|http://127.0.0.1/api/two|2026-02-15", Db.Scalar("SELECT CONCAT_WS('|', Daily_Hrs, EmpAPI2, DataProcessDate) FROM TA_Tbl_PolicyConfig WHERE Id = 1"));
                    // The form never carries the stored password, so a save with an empty password
                    // field keeps it; only a value typed into txtpwd replaces it.
                    Assert.Equal("api123", Db.Scalar("SELECT password FROM TA_Tbl_PolicyConfig WHERE Id = 1"));
                    string again = site.Get("Masters/Policy_Config.aspx");
                    Assert.Contains("value=\"07:30\"", again);
                    Assert.Contains("value=\"http://127.0.0.1/api/two\"", again);
                    Assert.Contains("alert('Policy Configuration is saved successfully')", site.Post("Masters/Policy_Config.aspx", again, Site.Form("__EVENTTARGET", save, P + "txtpwd", "api456")));
                    Assert.Equal("api456", Db.Scalar("SELECT password FROM TA_Tbl_PolicyConfig WHERE Id = 1"));
                }
            }
            finally
            {
                Db.Execute(seeded);
            }
        }

        [Fact]
        public void UnhandledErrorShowsTheErrorPage()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // "abc" cannot be parsed as a number, so the request ends on the error page, which
                // names the failing page and the exception message. %20 is the encoded space in
                // the folder name.
                string page = site.Get("Transactions/PopUp/LevelDetails.aspx?gid=abc");
                Assert.Equal("/Error%20Page/ErrorPage.aspx", new Uri(site.LastUrl).AbsolutePath);
                Assert.Contains("LevelDetails.aspx", page);
                Assert.Contains("Input string was not in a correct format", page);
            }
        }

        [Fact]
        public void ShiftPatternIsStoredWithAShiftPerDayAndNeedsACompany()
        {
            const string url = "Masters/TA_UI_Master_ShiftPatternAdd.aspx";
            // The random suffix keeps the name unique and lets finally find the rows it created.
            string name = "Pattern " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                string page = site.Get(url);
                // Add without a company is refused.
                Assert.Contains("Please select a company", site.Post(url, page, Site.Form(P + "txtPatternName", name, P + "btn_Add", "Add")));
                // Company and day count are posted as autopostbacks. Each response becomes the
                // page for the next post; with 3 days the page offers ddlShiftDay1 to
                // ddlShiftDay3.
                page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "ddlCompany", P + "ddlCompany", "1"));
                page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "ddl_NoDays", P + "ddl_NoDays", "3"));
                page = site.Post(url, page, Site.Form(P + "txtPatternName", name, P + "ddlShiftDay1", "1", P + "ddlShiftDay2", "2", P + "ddlShiftDay3", "3", P + "btn_Add", "Add"));
                try
                {
                    Assert.Contains("Shift pattern saved successfully", page);
                    // One detail row per day, in day order, with the chosen shift ids.
                    Assert.Equal("1,2,3", Convert.ToString(Db.Scalar("SELECT GROUP_CONCAT(d.Shift_Id ORDER BY d.DayNo) FROM TA_Tbl_ShiftPattern p JOIN TA_Tbl_ShiftPatternDetails d ON d.ShiftPatternId = p.ShiftPatternId WHERE p.ShiftPatternName = '" + name + "' AND p.NoOfDays = 3 AND p.CompanyId = 1")));
                }
                finally
                {
                    // The LEFT JOIN removes a pattern even if it has no detail rows.
                    Db.Execute("DELETE d, p FROM TA_Tbl_ShiftPattern p LEFT JOIN TA_Tbl_ShiftPatternDetails d ON d.ShiftPatternId = p.ShiftPatternId WHERE p.ShiftPatternName = '" + name + "'");
                }
            }
        }

        [Fact]
        public void LeavePoliciesOfAnEmployeeComeWithTheirLeaveTypesAndDays()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // Employee 2's policies are listed with each leave type and its days.
                string html = site.Get("Masters/LeavePolicy/RemoteView.aspx?EmpID=2");
                Assert.Contains("Probation Policy</b>", html);
                Assert.Contains("Permanent Policy</b>", html);
                Assert.Contains("<b>Sick Leave</b><br><br>10", html);
                Assert.Contains("01/09/2021", html);
                // A name with <, > and & checks that the view HTML-encodes it.
                Db.Execute("UPDATE TA_Tbl_LeavePolicy SET PolicyName = 'Probation <Trainee> & Intern' WHERE LeavePolicyId = 1");
                try
                {
                    Assert.Contains("Probation &lt;Trainee&gt; &amp; Intern</b>", site.Get("Masters/LeavePolicy/RemoteView.aspx?EmpID=2"));
                }
                finally
                {
                    Db.Execute("UPDATE TA_Tbl_LeavePolicy SET PolicyName = 'Probation Policy' WHERE LeavePolicyId = 1");
                }
            }
        }

        [Fact]
        public void TransportationPageShowsItsCaptionsAndSiteMap()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // This page is under Master, not Masters.
                string page = site.Get("Master/TA_UI_MasterTransportationMappingMain.aspx");
                Assert.Contains("Vehicle Master", page);
                Assert.Contains("Route Master", page);
                Assert.Contains("<span>Transportation</span>", page);
                Assert.Contains(">Home</a>", page);
            }
        }

        [Fact]
        public void EmailScheduleSampleDatesForWeekAndMonthAndFailOtherwise()
        {
            // sunday is the last Sunday strictly before today, since the search starts at
            // yesterday; if today is a Sunday, it is a week back. month is the first day of the
            // previous month.
            DateTime today = DateTime.Today, sunday = today.AddDays(-1);
            while (sunday.DayOfWeek != DayOfWeek.Sunday) sunday = sunday.AddDays(-1);
            DateTime month = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            const string url = "Masters/EmailSchedule/GetWeekMonthData.aspx?Frequency=";
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // Monday to Sunday gives the week ending at that Sunday, so it starts six days
                // earlier. The reply has the form $from$to$Weekly.
                Assert.Equal("$" + sunday.AddDays(-6).ToString("dd/MM/yyyy") + "$" + sunday.ToString("dd/MM/yyyy") + "$Weekly", site.Get(url + "2&DayFrom=Monday&DayTo=Sunday"));
                // Days 1 to 31 cover the whole previous month, and the end is cut to the month's
                // last day: for a 30-day month it is the 30th.
                Assert.Equal("$" + month.ToString("dd/MM/yyyy") + "$" + month.AddMonths(1).AddDays(-1).ToString("dd/MM/yyyy") + "$Monthly", site.Get(url + "3&Prev_DateFrom=1&Prev_DateTo=31"));
                // Day numbers outside a month's range, or an unknown day name, give Fail.
                Assert.Equal("Fail", site.Get(url + "3&Prev_DateFrom=0&Prev_DateTo=40"));
                Assert.Equal("Fail", site.Get(url + "2&DayFrom=Someday&DayTo=Sunday"));
            }
        }

        [Fact]
        public void TerminalsAreDeletedRestoredAndDeletedPermanentlyButNotWhenMapped()
        {
            const string url = "Masters/TA_UI_Master_Terminal.aspx";
            using (Site admin = Site.LoggedIn("admin", "admin123"))
            using (Site super = Site.LoggedIn("superadmin", "super123"))
            {
                Assert.Contains("Main Gate Out", admin.Get(url));
                // hdnSelectRow carries the terminal id. Terminal 1 is mapped to an entrance, so
                // the delete is refused and IsDeleted stays the text False.
                Assert.Contains("is mapped to an entrance", admin.Post(url, admin.Get(url), Site.Form("__EVENTTARGET", P + "btn_Delete", P + "hdnSelectRow", "1")));
                Assert.Equal("False", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 1"));
                try
                {
                    Assert.Contains("Terminal deleted successfully", admin.Post(url, admin.Get(url), Site.Form("__EVENTTARGET", P + "btn_Delete", P + "hdnSelectRow", "2")));
                    Assert.Equal("True", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 2"));
                    string page = super.Get(url);
                    // The first grid row, terminal 2, now shows Yes in red in its deleted column.
                    Assert.Matches("r1c0_lblIsDeleted\" style=\"color:Red;\">Yes<", page);
                    Assert.Contains("Terminal restored successfully", super.Post(url, page, Site.Form("__EVENTTARGET", P + "btn_Restore", P + "hdnSelectRow", "2")));
                    Assert.Equal("False", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 2"));
                    // Terminal 880 is inserted already soft-deleted, since permanent delete is
                    // tried only on it.
                    Db.Execute("INSERT INTO TA_Tbl_Terminal (Terminal_Id, Terminal_ReaderID, Terminal_Name, IsDeleted) VALUES (880, 'T880', 'Test Reader', 'True')");
                    Assert.Contains("Terminal deleted successfully", super.Post(url, super.Get(url), Site.Form("__EVENTTARGET", P + "btn_PermanentDelete", P + "hdnSelectRow", "880")));
                    // COUNT comes back as a long, so the expected value is written 0L; an int 0
                    // would not be equal.
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE Terminal_Id = 880"));
                }
                finally
                {
                    Db.Execute("UPDATE TA_Tbl_Terminal SET IsDeleted = 'False' WHERE Terminal_Id = 2");
                    Db.Execute("DELETE FROM TA_Tbl_Terminal WHERE Terminal_Id = 880");
                }
            }
        }

        [Fact]
        public void SyncListsBioStarDevicesAndInsertsAsManyAsTheUnlicensedCountAllows()
        {
            const string url = "Masters/TA_UI_Master_Terminal.aspx";
            // Checkbox name of one device grid row, with the row's number filled in by
            // string.Format.
            string row = P + "gvDeviceList$ctl0{0}$chkSelected";
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                try
                {
                    string page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "btnsync"));
                    Assert.Contains("BioLite Parking", page);
                    // Only three more terminals may be added, so selecting four rows is refused
                    // and no reader id matching 54000_ is inserted.
                    Assert.Contains("Number of terminals that can be added: 3", page);
                    string refused = site.Post(url, page, Site.Form(string.Format(row, 2), "on", string.Format(row, 3), "on", string.Format(row, 4), "on", string.Format(row, 5), "on", P + "btnSaveDevices", "Save"));
                    Assert.Contains("exceed the number of terminals", refused);
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE Terminal_ReaderID LIKE '54000_'"));
                    // Rows 2 and 4 are saved as reader ids 540001 and 540003, each with its
                    // description and data type.
                    Assert.Contains("Terminal sync completed", site.Post(url, page, Site.Form(string.Format(row, 2), "on", string.Format(row, 4), "on", P + "btnSaveDevices", "Save")));
                    Assert.Equal("540001 BioStation Lobby 2,540003 BioEntry Lab 2", Db.Scalar("SELECT GROUP_CONCAT(CONCAT(Terminal_ReaderID, ' ', Terminal_Desc, ' ', TerminalDatatypeId) ORDER BY Terminal_ReaderID) FROM TA_Tbl_Terminal WHERE Terminal_ReaderID LIKE '54000_'"));
                }
                finally
                {
                    Db.Execute("DELETE FROM TA_Tbl_Terminal WHERE Terminal_ReaderID LIKE '54000_'");
                }
            }
        }

        [Fact]
        public void LandmarksAreAddedByAddressAndCoordinatesEditedAndDeletedUnlessFenced()
        {
            const string url = "Masters/Landmarks.aspx";
            string a = "LmA" + Guid.NewGuid().ToString("N").Substring(0, 6), b = "LmB" + Guid.NewGuid().ToString("N").Substring(0, 6), c = "LmC" + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                try
                {
                    // The first postback opens the add form; later saves post into that page.
                    string page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "btn_Add"));
                    // A radius with a unit is not a number, so the save is refused.
                    Assert.Contains("Enter a valid Radius", site.Post(url, page, Site.Form("__EVENTTARGET", P + "lnkbtnSave", P + "ddlType", "addr", P + "txtLocationName", a, P + "txtRadius", "50 m", P + "txtstreet", "1 Test Road", P + "txtcity", "Chennai")));
                    page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "lnkbtnSave", P + "ddlType", "addr", P + "txtLocationName", a, P + "txtRadius", "50", P + "txtstreet", "1 Test Road", P + "txtcity", "Chennai"));
                    Assert.Contains("Location Details Saved Successfully", page);
                    // Coordinate type with empty street and city; Options stores Street Address or
                    // Map Coordinates according to the type chosen.
                    page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "lnkbtnSave", P + "ddlType", "ltlng", P + "txtLocationName", b, P + "txtstreet", "", P + "txtcity", "", P + "txtlat", "13.05", P + "txtlong", "80.25"));
                    Assert.Contains("Location Details Saved Successfully", page);
                    Assert.Equal("Street Address|Map Coordinates|80.25", Db.Scalar("SELECT CONCAT((SELECT Options FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "'), '|', Options, '|', longitude) FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "'"));
                    // The number of rows with a smaller id is the landmark's row number in the
                    // grid, which builds its edit button name, such as r3c1. This requires the
                    // grid to list rows by id.
                    long index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id < (SELECT id FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "')");
                    page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "grvLandmarks$r" + index + "c1$ibEdit"));
                    Assert.Contains("value=\"1 Test Road\"", page);
                    Assert.Contains("Location Details Modified Successfully", site.Post(url, page, Site.Form("__EVENTTARGET", P + "lnkbtnSave", P + "txtLocationDesc", "Edited")));
                    Assert.Equal("Edited", Db.Scalar("SELECT Description FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "'"));
                    // Edit is opened again, then Cancel and Add. The next save must insert
                    // landmark c rather than change a, as the address check on c shows.
                    page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "grvLandmarks$r" + index + "c1$ibEdit"));
                    page = site.Post(url, site.Post(url, page, Site.Form("__EVENTTARGET", P + "btnCancel")), Site.Form("__EVENTTARGET", P + "btn_Add"));
                    Assert.Contains("Location Details Saved Successfully", site.Post(url, page, Site.Form("__EVENTTARGET", P + "lnkbtnSave", P + "ddlType", "addr", P + "txtLocationName", c, P + "txtstreet", "3 Test Road", P + "txtcity", "Chennai")));
                    Assert.Equal("3 Test Road", Db.Scalar("SELECT Address FROM TA_Tbl_GeoLocation WHERE LocationName = '" + c + "'"));
                    index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id < (SELECT id FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "')");
                    Assert.Contains("Location Details Deleted Successfully", site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "grvLandmarks$r" + index + "c2$ibDelete")));
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "'"));
                    // Landmark 1 is used by a fence, so deleting it is refused and the row stays.
                    Assert.Contains("Location cant be deleted", site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "lnkbtnDelete", P + "hdnSelectRow", "1")));
                    Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id = 1"));
                    // Ids above the 16-bit range are listed in both grids.
                    Db.Execute("INSERT INTO TA_Tbl_GeoLocation (id, Options, LocationName) VALUES (40000, 'Street Address', '" + b + "'); INSERT INTO TA_Tbl_GeoFencing (FencingId, Fencing_Name, CompanyId) VALUES (40000, '" + c + "', 1)");
                    page = site.Get(url);
                    Assert.Contains(">" + b + "<", page);
                    Assert.Contains(">" + c + "<", page);
                }
                finally
                {
                    // After the id 40000 rows are gone, setting AUTO_INCREMENT to 1 makes MySQL
                    // continue from the highest remaining id, not from past 40000.
                    Db.Execute("DELETE FROM TA_Tbl_GeoLocation WHERE LocationName IN ('" + a + "', '" + b + "', '" + c + "'); DELETE FROM TA_Tbl_GeoFencing WHERE FencingId = 40000; " +
                        "ALTER TABLE TA_Tbl_GeoLocation AUTO_INCREMENT = 1; ALTER TABLE TA_Tbl_GeoFencing AUTO_INCREMENT = 1");
                }
            }
        }

        [Fact]
        public void FenceOverTwoLandmarksIsAddedEditedAndDeleted()
        {
            const string url = "Masters/Landmarks.aspx";
            string name = "Fence" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // One result per fence whose name starts with name, as "name company landmarkIds"; the
            // LIKE also covers the X and New variants.
            string landmarks = "SELECT CONCAT(f.Fencing_Name, ' ', f.CompanyId, ' ', GROUP_CONCAT(l.LandmarkId ORDER BY l.LandmarkId)) FROM TA_Tbl_GeoFencing f JOIN TA_Tbl_GeoFencingLandmark l ON l.FencingId = f.FencingId WHERE f.Fencing_Name LIKE '" + name + "%' GROUP BY f.FencingId";
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                try
                {
                    string page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "lbtnFecingAdd"));
                    // hdnSelectRow lists landmark ids. With an empty name the save is refused and
                    // the name box is shown again.
                    string refused = site.Post(url, page, Site.Form("__EVENTTARGET", P + "lbtnAddFencing", P + "ddlCompany", "1", P + "txtFencName", "", P + "hdnSelectRow", "2,3"));
                    Assert.Contains("Enter Fencing Name, Company and Landmarks", refused);
                    Assert.Contains("name=\"" + P + "txtFencName\"", refused);
                    Assert.Contains("Geofecning saved sucessfully", site.Post(url, page, Site.Form("__EVENTTARGET", P + "lbtnAddFencing", P + "ddlCompany", "1", P + "txtFencName", name, P + "hdnSelectRow", "2,3")));
                    Assert.Equal(name + " 1 2,3", Db.Scalar(landmarks));
                    // Same row-index rule as for landmarks, ordered by FencingId.
                    long index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoFencing WHERE FencingId < (SELECT FencingId FROM TA_Tbl_GeoFencing WHERE Fencing_Name = '" + name + "')");
                    page = site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "grvFencing$r" + index + "c1$ibtnFencingEdit"));
                    Assert.Contains("value=\"" + name + "\"", page);
                    // Editing posts a new name and landmarks 1,3, which replace the fence's
                    // landmark rows.
                    page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "lbtnAddFencing", P + "txtFencName", name + "X", P + "hdnSelectRow", "1,3"));
                    Assert.Contains("alert('Geofecing modify sucessfully');", page);
                    Assert.Equal(name + "X 1 1,3", Db.Scalar(landmarks));
                    Assert.Contains("value=\"" + name + "X\"", site.Post(url, page, Site.Form("__EVENTTARGET", P + "grvFencing$r" + index + "c1$ibtnFencingEdit")));
                    // Add after an edit must create a new fence, so the edited one keeps its name
                    // and landmarks.
                    page = site.Post(url, page, Site.Form("__EVENTTARGET", P + "lbtnFecingAdd"));
                    Assert.Contains("alert('Geofecning saved sucessfully');", site.Post(url, page, Site.Form("__EVENTTARGET", P + "lbtnAddFencing", P + "ddlCompany", "1", P + "txtFencName", name + "New", P + "hdnSelectRow", "2")));
                    Assert.Equal(name + "New 1 2|" + name + "X 1 1,3", string.Join("|", Db.Column(landmarks + " ORDER BY f.Fencing_Name")));
                    // The new fence has a larger id, so the edited one still sits at index and
                    // that row is deleted.
                    Assert.Contains("Geofencing Details Deleted Successfully", site.Post(url, site.Get(url), Site.Form("__EVENTTARGET", P + "grvFencing$r" + index + "c2$ibFencingDelete")));
                    Assert.Equal(name + "New 1 2", Db.Scalar(landmarks));
                }
                finally
                {
                    Db.Execute("DELETE l, f FROM TA_Tbl_GeoFencing f LEFT JOIN TA_Tbl_GeoFencingLandmark l ON l.FencingId = f.FencingId WHERE f.Fencing_Name LIKE '" + name + "%'");
                }
            }
        }
    }
}
