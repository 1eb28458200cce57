using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>M1-M8 (issue 7): user groups, level rights, level details, swipe cards, OT rows, entrances, policy configuration; W3.</summary>
    public class MastersATests
    {
        private const string Body = "ctl00$BodyContentPH$";

        private static Dictionary<string, string> Fields(params string[] pairs)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                fields[pairs[i]] = pairs[i + 1];
            }
            return fields;
        }

        [Fact]
        public void GroupEditSavesNameAndFlags()
        {
            Db.Execute("DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id IN (9071, 9075); DELETE FROM TA_Tbl_UserRights WHERE UserGroup_Id = 9075; DELETE FROM TA_Tbl_Users WHERE LoginId = 'qa7viewer'; " +
                "INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName, ReportsBasedOn) VALUES (9071, 'QA Group', 'False')");
            try
            {
                using (Site site = Site.LoggedIn("qa7admin", "qa7"))
                {
                    string page = site.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071&IndUsers=False&ReportsBasedOn=False");
                    Assert.Contains("value=\"QA Group\"", page);
                    string saved = site.Post("Masters/TA_UI_Master_groupEdit.aspx?gid=9071", page, Fields("__EVENTTARGET", Body + "btn_save",
                        Body + "txt_groupName", "QA O'Group", Body + "rbtnIndUsers", "Yes", Body + "cbSpecialRights", "on", Body + "rblReportsBasedOn", "ReportingTo"));
                    Assert.Contains("alert('Saved successfully')", saved);
                    Assert.Equal("QA O'Group|True|True|True", Db.Scalar("SELECT CONCAT_WS('|', UserGroupName, IndividualUsers, SpecialRights, ReportsBasedOn) FROM TA_Tbl_UserGroup WHERE UserGroup_Id = 9071"));
                }
                using (Site employee = Site.LoggedIn("qa7employee", "qa7"))
                {
                    employee.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071");
                    Assert.EndsWith("/Masters/MasterLandingPage.aspx", employee.LastUrl);
                }
                // A group that may open the page (228) but not modify level rights (21) is sent to the group list.
                Db.Execute("INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName) VALUES (9075, 'QA Viewers'); INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId) VALUES (9075, 228); " +
                    "INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId, modifyPrv) VALUES (9075, 21, 'False'); " +
                    "INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES ('qa7viewer', 'qa7', 2, 9075)");
                using (Site viewer = Site.LoggedIn("qa7viewer", "qa7"))
                {
                    viewer.Get("Masters/TA_UI_Master_groupEdit.aspx?gid=9071");
                    Assert.EndsWith("/Masters/TA_UI_Master_groupView.aspx", viewer.LastUrl);
                }
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id IN (9071, 9075); DELETE FROM TA_Tbl_UserRights WHERE UserGroup_Id = 9075; DELETE FROM TA_Tbl_Users WHERE LoginId = 'qa7viewer'");
            }
        }

        [Fact]
        public void LevelRightsSaveTicksAncestorsAndReplacesTheRows()
        {
            Db.Execute("DELETE FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 9072; DELETE FROM TA_Tbl_UserGroup WHERE UserGroup_Id = 9072; " +
                "INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName) VALUES (9072, 'QA Levels'); INSERT INTO TA_Tbl_LevelRights VALUES (9072, 3)");
            try
            {
                using (Site site = Site.LoggedIn("qa7admin", "qa7"))
                {
                    string page = site.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=9072");
                    Assert.Contains("QA Levels", page);
                    // Administration (3) unticked; Demo Company (1) and Assembly (4) ticked: Production (2) lies between them.
                    page = page.Replace("name=\"ctl00_BodyContentPH_tvLevel_cs_0_1\" type=\"checkbox\" checked=\"checked\"", "name=\"ctl00_BodyContentPH_tvLevel_cs_0_1\" type=\"checkbox\"");
                    string saved = site.Post("Masters/TA_UI_Master_LevelRights.aspx?gid=9072", page, Fields("__EVENTTARGET", Body + "btn_save",
                        "ctl00_BodyContentPH_tvLevel_cs_0", "on", "ctl00_BodyContentPH_tvLevel_cs_0_0_0", "on"));
                    Assert.Contains("Level wise rights saved successfully", saved);
                    Assert.Equal("1,2,4", Db.Scalar("SELECT GROUP_CONCAT(LevelId ORDER BY LevelId) FROM TA_Tbl_LevelRights WHERE UserGroup_Id = 9072"));
                    string again = site.Get("Masters/TA_UI_Master_LevelRights.aspx?gid=9072");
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
            using (Site site = Site.LoggedIn("qa7admin", "qa7"))
            {
                string page = site.Get("Transactions/PopUp/LevelDetails.aspx?gid=2");
                Assert.Matches("Assembly</span><span class='dashed-line'></span><span class='count'>\\(2\\)", page);
                Assert.Matches("Demo Company</span><span class='dashed-line'></span><span class='count'>\\(0\\)", page);
                string excel = site.Post("Transactions/PopUp/LevelDetails.aspx?gid=2", page, Fields("but", "Export to Excel"));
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
            using (Site site = Site.LoggedIn("qa7admin", "qa7"))
            {
                Assert.Equal("Fail", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Add&AutoID="));
                Assert.Equal("Success", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C9999&inType=Add&AutoID="));
                Assert.Equal("Success", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Modify&AutoID=2"));
                Assert.Equal("Fail", site.Get("Masters/AjaxEmpSwipeCardValid.aspx?EmpSwipeCard=C1002&inType=Modify&AutoID=3"));
            }
        }

        [Fact]
        public void RoundOffRowHasItsNumberedControls()
        {
            using (Site site = Site.LoggedIn("qa7admin", "qa7"))
            {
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
            Db.Execute(clean + "; INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, LevelId, NoOfInTerminals, NoOfOutTerminals) VALUES (9076, 'QA Modify Door', 3, 2, 1); " +
                "INSERT INTO TA_Tbl_EntranceTerminal (Entrance_Id, Terminal_Id, Direction, SlNo, Reader_Id) VALUES (9076, 1, 'In', 1, 1), (9076, 2, 'In', 2, 2), (9076, 3, 'Out', 1, 1)");
            try
            {
                using (Site admin = Site.LoggedIn("qa7admin", "qa7"))
                {
                    string page = admin.Get("Masters/TA_UI_Master_EntranceModify.aspx?Entrance_Id=9076");
                    Assert.Contains("QA Modify Door", page);
                    Assert.Contains("SetEntranceReader(&#39;In&#39;, 2, this.value)", page);
                    admin.Get("Masters/EntranceServer.aspx?type=In&ddlno=2&newvalue=1");
                    admin.Get("Masters/EntranceServer.aspx?type=Out&ddlno=1&newvalue=2");
                    admin.Post("Masters/TA_UI_Master_EntranceModify.aspx?Entrance_Id=9076", page, Fields(Body + "btn_save", "Save"));
                    Assert.EndsWith("/Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9076", admin.LastUrl);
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
            string clean = "DELETE FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073; DELETE FROM TA_Tbl_EntranceTerminal WHERE Entrance_Id = 9073; " +
                "DELETE FROM TA_Tbl_Terminal WHERE Terminal_Id IN (9073, 9074)";
            Db.Execute(clean + "; INSERT INTO TA_Tbl_Terminal (Terminal_Id, Terminal_ReaderID, Terminal_Name) VALUES (9073, 'Q73', 'QA In'), (9074, 'Q74', 'QA Out'); " +
                "INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, Entrance_Description, LevelId, NoOfInTerminals, NoOfOutTerminals) VALUES (9073, 'QA Door', 'Test door', 3, 1, 1); " +
                "INSERT INTO TA_Tbl_EntranceTerminal (Entrance_Id, Terminal_Id, Direction, SlNo, Reader_Id) VALUES (9073, 9073, 'In', 1, 4), (9073, 9074, 'Out', 1, 5)");
            try
            {
                using (Site admin = Site.LoggedIn("qa7admin", "qa7"))
                using (Site super = Site.LoggedIn("qa7super", "qa7"))
                {
                    string page = admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    Assert.Contains("QA Door", page);
                    Assert.Contains("Administration", page);
                    Assert.Contains("<b>Q73 - QA In (reader 4)</b>", page);
                    Assert.Contains("<b>Q74 - QA Out (reader 5)</b>", page);
                    Assert.DoesNotContain("id=\"btn_Restore\"", page);
                    string deleted = admin.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Fields("__EVENTTARGET", "btn_delete"));
                    Assert.Contains("Entrance deleted successfully", deleted);
                    Assert.Equal(1, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073")));

                    page = super.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    string restored = super.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Fields("__EVENTTARGET", "btn_Restore"));
                    Assert.Contains("Entrance restored successfully", restored);
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9073")));

                    page = super.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073");
                    super.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9073", page, Fields("__EVENTTARGET", "btn_PermanentDelete"));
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
                using (Site admin = Site.LoggedIn("qa7admin", "qa7"))
                {
                    string page = admin.Get("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9074");
                    Db.Execute("INSERT INTO TA_Tbl_Room (Room_Name, Entrance_Id) VALUES ('QA Room', 9074)");
                    string refused = admin.Post("Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=9074", page, Fields("__EVENTTARGET", "btn_delete"));
                    Assert.Contains("alert('The entrance is in use and cannot be deleted')", refused);
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Entrance WHERE Entrance_Id = 9074")));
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
            string seeded = "UPDATE TA_Tbl_PolicyConfig SET Daily_Rrd = 'True', Daily_Hrs = 480, Day_Rqrd = 'True', Day_Value = 2, Weekly_Rqrd = 'False', Weekly_Hrs = 0, " +
                "ApproFolderPath = '/tmp', EmpAPI2 = NULL, DataProcessDate = '2026-01-01' WHERE Id = 1";
            Db.Execute(seeded);
            try
            {
                using (Site site = Site.LoggedIn("qa7admin", "qa7"))
                {
                    string page = site.Get("Masters/Policy_Config.aspx");
                    Assert.Contains("value=\"08:00\"", page);
                    Assert.Contains("value=\"01/01/2026\"", page);
                    string save = Body + "btn_save";
                    string empty = site.Post("Masters/Policy_Config.aspx", page, Fields("__EVENTTARGET", save, Body + "chkboxWeeklyDeviation", "on", Body + "txtWeeklyDeviationHrs", ""));
                    Assert.Contains("alert('Enter Weekly Hours value before saving')", empty);
                    string missing = site.Post("Masters/Policy_Config.aspx", page, Fields("__EVENTTARGET", save, Body + "txtApprovedAttendance", "/no/such/folder"));
                    Assert.Contains("alert('Specified Folder is not available in the current System')", missing);
                    Assert.Equal("/tmp", Db.Scalar("SELECT ApproFolderPath FROM TA_Tbl_PolicyConfig WHERE Id = 1"));

                    string saved = site.Post("Masters/Policy_Config.aspx", page, Fields("__EVENTTARGET", save, Body + "txtDailyHrs", "07:30",
                        Body + "txtboxEmpServer2", "http://127.0.0.1/api/two", Body + "txtProcessDate", "15/02/2026"));
                    Assert.Contains("alert('Policy Configuration is saved successfully')", saved);
                    Assert.Equal("450|http://127.0.0.1/api/two|2026-02-15", Db.Scalar("SELECT CONCAT_WS('|', Daily_Hrs, EmpAPI2, DataProcessDate) FROM TA_Tbl_PolicyConfig WHERE Id = 1"));
                    string again = site.Get("Masters/Policy_Config.aspx");
                    Assert.Contains("value=\"07:30\"", again);
                    Assert.Contains("value=\"http://127.0.0.1/api/two\"", again);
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
            using (Site site = Site.LoggedIn("qa7admin", "qa7"))
            {
                string page = site.Get("Transactions/PopUp/LevelDetails.aspx?gid=abc");
                Assert.Equal("/Error%20Page/ErrorPage.aspx", new Uri(site.LastUrl).AbsolutePath);
                Assert.Contains("LevelDetails.aspx", page);
                Assert.Contains("Input string was not in a correct format", page);
            }
        }
    }
}
