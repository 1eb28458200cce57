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
                    Assert.Equal("1,2,3", Convert.ToString(Db.Scalar("SELECT GROUP_CONCAT(d.ShiftId ORDER BY d.DayNo) FROM TA_Tbl_ShiftPattern p JOIN TA_Tbl_ShiftPatternDetails d ON d.ShiftPatternId = p.ShiftPatternId WHERE p.ShiftPatternName = '" + name + "' AND p.NoOfDays = 3 AND p.CompanyId = 1")));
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
                Assert.Contains("<b>Earned Leave</b><br><br>15", html);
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
    }
}
