/*
 * Exercises three transaction pages of the logged-in site and checks what they wrote by querying
 * the database directly through Db. Each test logs in through Site.LoggedIn, posts forms built
 * from a page it has just fetched, and removes the rows it added in a finally block so that later
 * tests start from the seeded state. Rows that must be found again are made identifiable, either
 * by a Guid tag in their reason or by the auto-increment id returned from their insert.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// <summary>Transactions: on-duty entry, leave encashment modify, remaining restricted holidays.</summary>
    public class TransactionsTests
    {
        private const string OnDuty = "Transactions/TA_UI_Transactions_OnDutyAdd.aspx";
        /// <summary>
        /// Controls inside the page's content placeholder are posted under names carrying this
        /// prefix, so every key sent to the server must start with it to bind.
        /// </summary>
        private const string P = "ctl00$BodyContentPH$";

        /// <summary>
        /// The form is fetched fresh on every call so that its view state matches the post. The
        /// employee is always "4".
        /// </summary>
        private static string PostOnDuty(Site site, bool singleDay, string shiftDate, string inDate, string inTime, string outDate, string outTime, string reason)
        {
            // SingleDay posts the value of the chosen radio, and btn_Save with its value makes the
            // server run the save.
            return site.Post(OnDuty, site.Get(OnDuty), new Dictionary<string, string>
            {
                { P + "ddl_Employee", "4" }, { P + "SingleDay", singleDay ? "rbSingleDayYes" : "rbSingleDayNo" }, { P + "txt_ShiftDate", shiftDate },
                { P + "txt_InDate", inDate }, { P + "txt_InTime", inTime }, { P + "txt_OutDate", outDate }, { P + "txt_OutTime", outTime },
                { P + "txt_Reason", reason }, { P + "btn_Save", "Save" }
            });
        }

        [Fact]
        public void OnDutyEntriesAreSavedAsDutyPunchesAndAMissingDateIsRefused()
        {
            // A Guid makes the Reason unique, so the rows filter below selects only this test's
            // punches and never seeded ones.
            string tag = "On duty " + Guid.NewGuid().ToString("N");
            string rows = "FROM TA_Tbl_ClockDetails WHERE Reason = '" + tag + "'";
            try
            {
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    // Every date is blank here, so the page must refuse the entry, and the count
                    // below proves nothing was written.
                    Assert.Contains("Enter the on duty date", PostOnDuty(site, true, "", "", "10:00", "", "13:00", tag));
                    Assert.Equal(0L, Db.Scalar("SELECT COUNT(*) " + rows));
                    // A single-day entry gives only the shift date and leaves the in and out dates
                    // blank. The overnight entry does the reverse and gives in and out dates with
                    // no shift date.
                    Assert.Contains("On duty entry saved", PostOnDuty(site, true, "03/02/2026", "", "10:00", "", "13:30", tag));
                    Assert.Contains("On duty entry saved", PostOnDuty(site, false, "", "04/02/2026", "22:00", "05/02/2026", "02:00", tag));
                }
                // Each entry becomes two rows, an In Duty and an Out Duty punch, stored under the
                // code C1004 rather than the posted id 4. For the overnight entry, the out punch
                // keeps the in day as Clk_Date but carries the following day as its Clk_InDate,
                // with the time 02:00.
                Assert.Equal("C1004 2026-02-03 2026-02-03 10:00:00 In Duty|C1004 2026-02-03 2026-02-03 13:30:00 Out Duty|" +
                    "C1004 2026-02-04 2026-02-04 22:00:00 In Duty|C1004 2026-02-04 2026-02-05 02:00:00 Out Duty",
                    Db.Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_InPunchType) ORDER BY Clk_Id SEPARATOR '|') " + rows));
                // All four rows repeat their in punch type, date and time in the out columns.
                Assert.Equal(4L, Db.Scalar("SELECT COUNT(*) " + rows + " AND Clk_OutPunchType = Clk_InPunchType AND Clk_OutDate = Clk_InDate AND Clk_OutTime = Clk_InTime"));
            }
            finally
            {
                // Runs even when an assertion fails, so tagged rows never leak into other tests.
                Db.Execute("DELETE " + rows);
            }
        }

        [Fact]
        public void EncashmentModifyMovesTheDifferenceAndRefusesTooManyOrZeroDays()
        {
            // Creates a throwaway encashable leave type. Every later row uses its id, which lets
            // the finally block clean up by type alone.
            long type = Convert.ToInt64(Db.Scalar("INSERT INTO TA_Tbl_LeaveType (LeaveType, LeaveTypeName, IsEncashable) VALUES ('TT', 'Test Leave', 'True'); SELECT LAST_INSERT_ID()"));
            try
            {
                // Opening balance 12, of which 2 are already encashed and 10 remain, so 12 = 10 +
                // 2.
                Db.Execute("INSERT INTO TA_Tbl_YearClosure (Employee_Id, LeaveType_Id, YearSettings_Id, OpeningBalance, EncashedDays, RemainingNoOfLeaves) VALUES (4, " + type + ", 1, 12, 2, 10)");
                long id = Convert.ToInt64(Db.Scalar("INSERT INTO TA_Tbl_Encashment (Employee_Id, LeaveType_Id, YearSettings_Id, NoOfDays, Reason) VALUES (4, " + type + ", 1, 2, 'First'); SELECT LAST_INSERT_ID()"));
                // The URL carries the display values and the previously saved 2 days. The
                // assertions below show the server relies on its own stored figures instead.
                string url = "Transactions/TA_UI_Transaction_EncashmentModify.aspx?EmployeeId=4&LeaveTypeId=" + type + "&LeaveTypeName=Test%20Leave" +
                    "&EmployeeCodeId=E004&EmployeeName=David%20Paul&NoOfDays=2&EncashmentId=" + id + "&Reason=First";
                // Reads back the encashment's days and reason together with the closure's encashed
                // and remaining days, space-separated.
                string state = "SELECT CONCAT_WS(' ', e.NoOfDays, e.Reason, y.EncashedDays, y.RemainingNoOfLeaves) FROM TA_Tbl_Encashment e JOIN TA_Tbl_YearClosure y " +
                    "ON y.Employee_Id = e.Employee_Id AND y.LeaveType_Id = e.LeaveType_Id WHERE e.Encashment_Id = " + id;
                using (Site site = Site.LoggedIn("admin", "admin123"))
                {
                    string page = site.Get(url);
                    Assert.Contains("David Paul", page);
                    Assert.Contains("value=\"12\"", page);
                    // The leave type name comes from the query string and must appear HTML-encoded
                    // on the page.
                    Assert.Contains("Half day &lt;4h", site.Get(url.Replace("LeaveTypeName=Test%20Leave", "LeaveTypeName=Half%20day%20%3C4h")));
                    // Every save reposts the first page fetched, with its view state.
                    // __EVENTTARGET names the save button as the source of the post-back.
                    Func<string, string, string> save = (days, reason) => site.Post(url, page, new Dictionary<string, string>
                        { { "__EVENTTARGET", P + "btn_Save" }, { P + "txt_Numberofdays", days }, { P + "txtReason", reason } });
                    // 13 exceeds the 12 available, that is, 10 remaining plus the 2 already held
                    // by this application.
                    Assert.Contains("Number of days applied should be less than the remaining leaves", save("13", "Too many"));
                    Assert.Contains("Number of days applied should be greater than zero", save("0", "None"));
                    // The limit and the days saved before are the server's, whatever the page's hidden fields say.
                    Assert.Contains("Number of days applied should be less than the remaining leaves", site.Post(url, page, new Dictionary<string, string>
                        { { "__EVENTTARGET", P + "btn_Save" }, { P + "txt_Numberofdays", "13" }, { P + "txtReason", "Too many" }, { P + "hdnRemainingNoOfDays", "100" } }));
                    // A reason longer than its column fails the save as a whole, and says so.
                    Assert.DoesNotContain("updated successfully", save("5", new string('r', 250)));
                    // After the refusals and the failed long-reason save, all four values are as
                    // seeded.
                    Assert.Equal("2.00 First 2.00 10.00", Db.Scalar(state));
                    Assert.Contains("Encashment application updated successfully", save("5", "Changed"));
                    // Going from 2 to 5 days moves the difference of 3: encashed 2 + 3 = 5 and
                    // remaining 10 − 3 = 7.
                    Assert.Equal("5.00 Changed 5.00 7.00", Db.Scalar(state));
                    // A fresh page is posted with hdnNumberOfDays forged to 6, while the URL still
                    // says 2.
                    Assert.Contains("Encashment application updated successfully", site.Post(url, site.Get(url), new Dictionary<string, string>
                        { { "__EVENTTARGET", P + "btn_Save" }, { P + "txt_Numberofdays", "6" }, { P + "txtReason", "Changed" }, { P + "hdnNumberOfDays", "6" } }));
                    // The server used its stored 5, so the difference is 1 and both columns become
                    // 6. Had it used the hidden 6, remaining would have stayed 7.
                    Assert.Equal("6.00 Changed 6.00 6.00", Db.Scalar(state));
                }
            }
            finally
            {
                // Dependent rows go first, then the leave type they refer to.
                Db.Execute("DELETE FROM TA_Tbl_Encashment WHERE LeaveType_Id = " + type + "; DELETE FROM TA_Tbl_YearClosure WHERE LeaveType_Id = " + type +
                    "; DELETE FROM TA_Tbl_LeaveType WHERE LeaveType_Id = " + type);
            }
        }

        [Fact]
        public void RemainingRestrictedHolidaysOrFail()
        {
            using (Site site = Site.LoggedIn("admin", "admin123"))
            {
                // The response is comma-separated plain text. An unknown leave type, as in the
                // next line, yields "Fail".
                Assert.Equal("2,19/03/2026,19/03/2026", site.Get("Transactions/AjaxRemainingNoOfHolidays.aspx?EmpId=3&leaveTypeId=2"));
                Assert.Equal("Fail", site.Get("Transactions/AjaxRemainingNoOfHolidays.aspx?EmpId=3&leaveTypeId=99"));
            }
            // Without a login a ScheduleId that is not a schedule's encrypted id leads to the login.
            using (Site anonymous = new Site())
            {
                // A fresh Site carries no session cookie.
                anonymous.Get("Transactions/AjaxRemainingNoOfHolidays.aspx?EmpId=3&leaveTypeId=2&ScheduleId=1");
                // LastUrl reflects the redirect, so ending in /Index.aspx means the login page
                // answered.
                Assert.EndsWith("/Index.aspx", anonymous.LastUrl);
            }
        }
    }
}
