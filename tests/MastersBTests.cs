using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>Issue 8: shift pattern, leave policies, terminals, transportation, e-mail schedule dates, landmarks (M9-M12, M14, M15).</summary>
    public class MastersBTests
    {
        private const string P = "ctl00$BodyContentPH$", Login = "admin8";

        [Fact]
        public void ShiftPatternIsStoredWithAShiftPerDayAndNeedsACompany()
        {
            const string url = "Masters/TA_UI_Master_ShiftPatternAdd.aspx";
            string name = "Pattern " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                string page = site.Get(url);
                Assert.Contains("Please select a company", site.Post(url, page, new Dictionary<string, string> { { P + "txtPatternName", name }, { P + "btn_Add", "Add" } }));
                page = site.Post(url, page, new Dictionary<string, string> { { "__EVENTTARGET", P + "ddlCompany" }, { P + "ddlCompany", "1" } });
                page = site.Post(url, page, new Dictionary<string, string> { { "__EVENTTARGET", P + "ddl_NoDays" }, { P + "ddl_NoDays", "3" } });
                page = site.Post(url, page, new Dictionary<string, string> { { P + "txtPatternName", name }, { P + "ddlShiftDay1", "1" }, { P + "ddlShiftDay2", "2" }, { P + "ddlShiftDay3", "3" }, { P + "btn_Add", "Add" } });
                try
                {
                    Assert.Contains("Shift pattern saved successfully", page);
                    Assert.Equal("1,2,3", Convert.ToString(Db.Scalar("SELECT GROUP_CONCAT(d.Shift_Id ORDER BY d.DayNo) FROM TA_Tbl_ShiftPattern p JOIN TA_Tbl_ShiftPatternDetails d ON d.ShiftPatternId = p.ShiftPatternId WHERE p.ShiftPatternName = '" + name + "' AND p.NoOfDays = 3 AND p.CompanyId = 1")));
                }
                finally
                {
                    Db.Execute("DELETE d, p FROM TA_Tbl_ShiftPattern p LEFT JOIN TA_Tbl_ShiftPatternDetails d ON d.ShiftPatternId = p.ShiftPatternId WHERE p.ShiftPatternName = '" + name + "'");
                }
            }
        }

        [Fact]
        public void LeavePoliciesOfAnEmployeeComeWithTheirLeaveTypesAndDays()
        {
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                string html = site.Get("Masters/LeavePolicy/RemoteView.aspx?EmpID=2");
                Assert.Contains("Probation Policy</b>", html);
                Assert.Contains("Permanent Policy</b>", html);
                Assert.Contains("<b>Sick Leave</b><br><br>10", html);
                Assert.Contains("01/09/2021", html);
            }
        }

        [Fact]
        public void TransportationPageShowsItsCaptionsAndSiteMap()
        {
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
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
            DateTime today = DateTime.Today, sunday = today.AddDays(-1);
            while (sunday.DayOfWeek != DayOfWeek.Sunday) sunday = sunday.AddDays(-1);
            DateTime month = new DateTime(today.Year, today.Month, 1).AddMonths(-1);
            const string url = "Masters/EmailSchedule/GetWeekMonthData.aspx?Frequency=";
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                Assert.Equal("$" + sunday.AddDays(-6).ToString("dd/MM/yyyy") + "$" + sunday.ToString("dd/MM/yyyy") + "$Weekly", site.Get(url + "2&DayFrom=Monday&DayTo=Sunday"));
                Assert.Equal("$" + month.ToString("dd/MM/yyyy") + "$" + month.AddMonths(1).AddDays(-1).ToString("dd/MM/yyyy") + "$Monthly", site.Get(url + "3&Prev_DateFrom=1&Prev_DateTo=31"));
                Assert.Equal("Fail", site.Get(url + "3&Prev_DateFrom=0&Prev_DateTo=40"));
                Assert.Equal("Fail", site.Get(url + "2&DayFrom=Someday&DayTo=Sunday"));
            }
        }

        private static Dictionary<string, string> Form(params string[] pairs)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            for (int i = 0; i + 1 < pairs.Length; i += 2) form[pairs[i].StartsWith("__") ? pairs[i] : P + pairs[i]] = pairs[i + 1];
            return form;
        }

        private static string Click(string control)
        {
            return P + control;
        }

        [Fact]
        public void TerminalsAreDeletedRestoredAndDeletedPermanentlyButNotWhenMapped()
        {
            const string url = "Masters/TA_UI_Master_Terminal.aspx";
            using (Site admin = Site.LoggedIn(Login, "admin123"))
            using (Site super = Site.LoggedIn("super8", "super123"))
            {
                Assert.Contains("Main Gate Out", admin.Get(url));
                Assert.Contains("is mapped to an entrance", admin.Post(url, admin.Get(url), Form("__EVENTTARGET", Click("btn_Delete"), "hdnSelectRow", "1")));
                Assert.Equal("False", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 1"));
                try
                {
                    Assert.Contains("Terminal deleted successfully", admin.Post(url, admin.Get(url), Form("__EVENTTARGET", Click("btn_Delete"), "hdnSelectRow", "2")));
                    Assert.Equal("True", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 2"));
                    string page = super.Get(url);
                    Assert.Matches("r1c0_lblIsDeleted\" style=\"color:Red;\">Yes<", page);
                    Assert.Contains("Terminal restored successfully", super.Post(url, page, Form("__EVENTTARGET", Click("btn_Restore"), "hdnSelectRow", "2")));
                    Assert.Equal("False", Db.Scalar("SELECT IsDeleted FROM TA_Tbl_Terminal WHERE Terminal_Id = 2"));
                    Db.Execute("INSERT INTO TA_Tbl_Terminal (Terminal_Id, Terminal_ReaderID, Terminal_Name, IsDeleted) VALUES (880, 'T880', 'Test Reader', 'True')");
                    Assert.Contains("Terminal deleted successfully", super.Post(url, super.Get(url), Form("__EVENTTARGET", Click("btn_PermanentDelete"), "hdnSelectRow", "880")));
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
            string row = "gvDeviceList$ctl0{0}$chkSelected";
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                try
                {
                    string page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("btnsync")));
                    Assert.Contains("BioLite Parking", page);
                    Assert.Contains("Number of terminals that can be added: 3", page);
                    string refused = site.Post(url, page, Form(string.Format(row, 2), "on", string.Format(row, 3), "on", string.Format(row, 4), "on", string.Format(row, 5), "on", "btnSaveDevices", "Save"));
                    Assert.Contains("exceed the number of terminals", refused);
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_Terminal WHERE Terminal_ReaderID LIKE '54000_'"));
                    Assert.Contains("Terminal sync completed", site.Post(url, page, Form(string.Format(row, 2), "on", string.Format(row, 4), "on", "btnSaveDevices", "Save")));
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
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                try
                {
                    string page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("btn_Add")));
                    page = site.Post(url, page, Form("__EVENTTARGET", Click("lnkbtnSave"), "ddlType", "addr", "txtLocationName", a, "txtRadius", "50", "txtstreet", "1 Test Road", "txtcity", "Chennai"));
                    Assert.Contains("Location Details Saved Successfully", page);
                    page = site.Post(url, page, Form("__EVENTTARGET", Click("lnkbtnSave"), "ddlType", "ltlng", "txtLocationName", b, "txtstreet", "", "txtcity", "", "txtlat", "13.05", "txtlong", "80.25"));
                    Assert.Contains("Location Details Saved Successfully", page);
                    Assert.Equal("Street Address|Map Coordinates|80.25", Db.Scalar("SELECT CONCAT((SELECT Options FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "'), '|', Options, '|', longitude) FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "'"));
                    long index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id < (SELECT id FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "')");
                    page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("grvLandmarks$r" + index + "c1$ibEdit")));
                    Assert.Contains("value=\"1 Test Road\"", page);
                    Assert.Contains("Location Details Modified Successfully", site.Post(url, page, Form("__EVENTTARGET", Click("lnkbtnSave"), "txtLocationDesc", "Edited")));
                    Assert.Equal("Edited", Db.Scalar("SELECT Description FROM TA_Tbl_GeoLocation WHERE LocationName = '" + a + "'"));
                    page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("grvLandmarks$r" + index + "c1$ibEdit")));
                    page = site.Post(url, site.Post(url, page, Form("__EVENTTARGET", Click("btnCancel"))), Form("__EVENTTARGET", Click("btn_Add")));
                    Assert.Contains("Location Details Saved Successfully", site.Post(url, page, Form("__EVENTTARGET", Click("lnkbtnSave"), "ddlType", "addr", "txtLocationName", c, "txtstreet", "3 Test Road", "txtcity", "Chennai")));
                    Assert.Equal("3 Test Road", Db.Scalar("SELECT Address FROM TA_Tbl_GeoLocation WHERE LocationName = '" + c + "'"));
                    index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id < (SELECT id FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "')");
                    Assert.Contains("Location Details Deleted Successfully", site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("grvLandmarks$r" + index + "c2$ibDelete"))));
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE LocationName = '" + b + "'"));
                    Assert.Contains("Location cant be deleted", site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("lnkbtnDelete"), "hdnSelectRow", "1")));
                    Assert.Equal(1L, Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoLocation WHERE id = 1"));
                }
                finally
                {
                    Db.Execute("DELETE FROM TA_Tbl_GeoLocation WHERE LocationName IN ('" + a + "', '" + b + "', '" + c + "')");
                }
            }
        }

        [Fact]
        public void FenceOverTwoLandmarksIsAddedEditedAndDeleted()
        {
            const string url = "Masters/Landmarks.aspx";
            string name = "Fence" + Guid.NewGuid().ToString("N").Substring(0, 6);
            string landmarks = "SELECT CONCAT(f.Fencing_Name, ' ', f.CompanyId, ' ', GROUP_CONCAT(l.LandmarkId ORDER BY l.LandmarkId)) FROM TA_Tbl_GeoFencing f JOIN TA_Tbl_GeoFencingLandmark l ON l.FencingId = f.FencingId WHERE f.Fencing_Name LIKE '" + name + "%' GROUP BY f.FencingId";
            using (Site site = Site.LoggedIn(Login, "admin123"))
            {
                try
                {
                    string page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("lbtnFecingAdd")));
                    Assert.Contains("Geofecning saved sucessfully", site.Post(url, page, Form("__EVENTTARGET", Click("lbtnAddFencing"), "ddlCompany", "1", "txtFencName", name, "hdnSelectRow", "2,3")));
                    Assert.Equal(name + " 1 2,3", Db.Scalar(landmarks));
                    long index = (long)Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_GeoFencing WHERE FencingId < (SELECT FencingId FROM TA_Tbl_GeoFencing WHERE Fencing_Name = '" + name + "')");
                    page = site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("grvFencing$r" + index + "c1$ibtnFencingEdit")));
                    Assert.Contains("value=\"" + name + "\"", page);
                    page = site.Post(url, page, Form("__EVENTTARGET", Click("lbtnAddFencing"), "txtFencName", name + "X", "hdnSelectRow", "1,3"));
                    Assert.Contains("alert('Geofecing modify sucessfully');", page);
                    Assert.Equal(name + "X 1 1,3", Db.Scalar(landmarks));
                    page = site.Post(url, page, Form("__EVENTTARGET", Click("lbtnFecingAdd")));
                    Assert.Contains("alert('Geofecning saved sucessfully');", site.Post(url, page, Form("__EVENTTARGET", Click("lbtnAddFencing"), "ddlCompany", "1", "txtFencName", name + "New", "hdnSelectRow", "2")));
                    Assert.Equal(name + "New 1 2|" + name + "X 1 1,3", string.Join("|", Db.Column(landmarks + " ORDER BY f.Fencing_Name")));
                    Assert.Contains("Geofencing Details Deleted Successfully", site.Post(url, site.Get(url), Form("__EVENTTARGET", Click("grvFencing$r" + index + "c2$ibFencingDelete"))));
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
