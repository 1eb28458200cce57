/*
 * Drives the attendance service through its own public and private methods against the seeded
 * database. ServiceFixture builds one service, sends Mono's event log to a local folder, runs a
 * single tick synchronously through reflection and stops the timer. ServiceTests then takes a
 * processed employee-day, resets its flag, reruns the matching hours calculation through the
 * fixture's Call and reads the row back with Read. ProcessOwnCompany creates a throwaway company,
 * points the service's private company field at it and runs ProcessData. In a finally block it
 * puts the field back to 1 and deletes the company's rows. Other tests temporarily swap a stored
 * procedure or insert rows, and check the error log table and the event log files.
 */
extern alias service;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using MySqlConnector;
using service::TimecheckDataProcess;
using Xunit;

namespace Tests
{
    /// <summary>One tick of the service over the seeded punches (2026-11-02..15), as mono-service runs it. Processing is
    /// idempotent: days already processed stay as they are, so report tests find the same rows whoever ran first.</summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// Static so FailingProcedureCallIsLogged can scan the same folder that the constructor
        /// configured.
        /// </summary>
        public static readonly string EventLogPath = Path.Combine(Path.GetTempPath(), "timecheck-service-tests-eventlog");
        public readonly TimeCheckDataProcessService Service;

        public ServiceFixture()
        {
            // Set before the service is constructed, so that anything the service writes to the
            // event log goes to Mono's local file store under EventLogPath.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + EventLogPath);
            Service = new TimeCheckDataProcessService();
            // The tick handler is invoked directly with null sender and arguments, so one full
            // tick completes inside the constructor. The timer is stopped afterwards so that no
            // further tick touches rows while tests rewrite and read them.
            Call("timer_Elapsed", null, null);
            Service.timer.Stop();
        }

        /// <summary>A private method of the service, on the culture its tick sets (restored afterwards).</summary>
        public object Call(string method, params object[] args)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Public and NonPublic instance flags let one helper reach private methods as well
                // as public ones. An overloaded name makes GetMethod throw
                // AmbiguousMatchException, and an unknown name leaves null. Exceptions from the
                // called method arrive wrapped in TargetInvocationException.
                return typeof(TimeCheckDataProcessService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Service, args);
            }
            finally
            {
                // Restored in finally, so the culture the called method sets does not leak into
                // the test's own parsing on this thread.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        public void Dispose()
        {
            // Only the timer is released; the rows the tick wrote stay in the database for every
            // test class.
            Service.timer.Dispose();
        }
    }

    /// <summary>The service's processing of punches into attendance, through its own methods.</summary>
    public class ServiceTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// xUnit creates one ServiceFixture for the whole class and hands the same instance to
        /// every test, so the tick runs once.
        /// </summary>
        private readonly ServiceFixture fixture;

        public ServiceTests(ServiceFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Processes the employee-day again as ProcessData does for an unprocessed row (the company's settings, the
        /// employee's flags, NonFlexibleHoursCalculation or FlexibleHoursCalculation) and reads it back.</summary>
        private Dictionary<string, string> Process(string code, string date)
        {
            // The employee's IsFlexible column is aliased EmpFlexible. Read keys columns by name
            // with the later one winning, so without the alias the shift settings' IsFlexible from
            // s.* would overwrite it, or be overwritten.
            Dictionary<string, string> r = Read("SELECT p.Process_Rec_ID, p.Employee_Id, e.IsFlexible AS EmpFlexible, e.OT_Eligible, e.CompOff_Eligible, e.LevelId, s.* FROM TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id JOIN TA_Tbl_ShiftSettings s ON s.CompanyId = p.CompanyId WHERE p.Employee_Code_Id = '" + code + "' AND p.PDate = '" + date + "'");
            long id = long.Parse(r["Process_Rec_ID"]);
            int employee = int.Parse(r["Employee_Id"]);
            // Read formats values with the invariant culture, so they are parsed back with it.
            double weekOff = double.Parse(r["WeekOffOT"], CultureInfo.InvariantCulture);
            double holiday = double.Parse(r["HolidayOT"], CultureInfo.InvariantCulture);
            long setting = long.Parse(r["ShiftSettingId"]);
            // Setting ProcessFlag to 0 makes the row unprocessed again before the calculation
            // reruns; the assertion below requires the method to set it back to 1.
            Db.Execute("UPDATE TA_Tbl_ProcessedData SET ProcessFlag = 0 WHERE Process_Rec_ID = " + id);
            // The flexible path needs two things: the company setting must read "True" (the text
            // Convert.ToString gives for a true boolean), and AllowFlexibleHours must accept the
            // company's FlexibleFlag together with the employee's own flag. Otherwise the
            // non-flexible calculation runs.
            if (r["IsFlexible"] == "True" && fixture.Service.AllowFlexibleHours(int.Parse(r["FlexibleFlag"]), r["EmpFlexible"]))
            {
                // Arguments are positional and must match the method's parameter list exactly. The
                // flexible call also passes HalfDayAttendance and all four late/early thresholds,
                // while the non-flexible call passes only EarlyEntry and LateExit.
                fixture.Call("FlexibleHoursCalculation", id, employee, code, date, "", r["OT_Eligible"], "", weekOff, holiday, r["otOption"], setting, r["OTRoundoffEnable"], r["HalfDayAttendance"], r["LevelId"], r["CompOff_Eligible"], int.Parse(r["LateEntry"]), int.Parse(r["LateExit"]), int.Parse(r["EarlyEntry"]), int.Parse(r["EarlyExit"]));
            }
            else
            {
                fixture.Call("NonFlexibleHoursCalculation", id, employee, code, date, "", r["OT_Eligible"], "", weekOff, holiday, r["otOption"], setting, r["OTRoundoffEnable"], r["LevelId"], r["CompOff_Eligible"], int.Parse(r["EarlyEntry"]), int.Parse(r["LateExit"]));
            }
            Dictionary<string, string> row = Read("SELECT * FROM TA_Tbl_ProcessedData WHERE Process_Rec_ID = " + id);
            Assert.Equal("1", row["ProcessFlag"]);
            return row;
        }

        /// <summary>
        /// Asserts that at least one row exists and returns only the first. Each value is turned
        /// into invariant text, so decimals use a dot and DBNull becomes an empty string.
        /// </summary>
        private static Dictionary<string, string> Read(string sql)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            using (MySqlConnection con = new MySqlConnection(Db.ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(sql, con))
            {
                con.Open();
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read(), "no row: " + sql);
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        row[reader.GetName(i)] = Convert.ToString(reader.GetValue(i), CultureInfo.InvariantCulture);
                    }
                }
            }
            return row;
        }

        [Fact]
        public void TickProcessesEverySeededEmployeeDay()
        {
            // A lower bound on processed rows in the seeded range; the next assertion requires
            // that none there is left unprocessed or marked otherwise.
            Assert.True(Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_ProcessedData WHERE PDate BETWEEN '2026-11-02' AND '2026-11-15' AND ProcessFlag = 1")) >= 70);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_ProcessedData WHERE PDate BETWEEN '2026-11-02' AND '2026-11-15' AND ProcessFlag <> 1")));
        }

        [Theory]
        [InlineData("E002", "2026-11-03", "Absent", "")]
        [InlineData("E001", "2026-11-11", "Holiday", "")]
        [InlineData("E001", "2026-11-08", "Weekly Off", "")]
        [InlineData("E003", "2026-11-14", "Weekly Off", "")]
        [InlineData("E001", "2026-11-09", "CL", "CL")]
        [InlineData("E005", "2026-11-10", "Comp Off", "CO")]
        public void DayWithoutPunches(string code, string date, string attendance, string leaveCode)
        {
            // A day without punches must carry the same code for the full day and both halves,
            // with a zero in-time and no overtime.
            Dictionary<string, string> row = Process(code, date);
            Assert.Equal(attendance, row["Attendance"]);
            Assert.Equal(attendance, row["FNAttendanceCode"]);
            Assert.Equal(attendance, row["ANAttendanceCode"]);
            Assert.Equal(leaveCode, row["LeaveCode"]);
            Assert.Equal("00:00", row["InTime"]);
            Assert.Equal("0", row["OtMins"]);
        }

        [Theory]
        [InlineData("E001", "2026-11-06", "Present", "Present", "Present", 0, 0, "08:00", 0, "1.00")]   // on time
        [InlineData("E001", "2026-11-03", "Present", "Present", "Present", 25, 0, "07:35", 0, "1.00")]  // late in
        [InlineData("E001", "2026-11-04", "Present", "Present", "Present", 0, 30, "07:30", 0, "1.00")]  // early out
        [InlineData("E001", "2026-11-05", "Present", "Present", "Present", 0, 0, "10:15", 150, "1.00")] // OT 135 rounded to 150
        [InlineData("E002", "2026-11-08", "Weekly Off", "Weekly Off", "Weekly Off", 0, 0, "03:00", 270, "1.00")] // 3 h x1.5
        [InlineData("E002", "2026-11-11", "Holiday", "Holiday", "Holiday", 0, 0, "04:00", 480, "1.00")]  // 4 h x2
        [InlineData("E002", "2026-11-06", "Half Day", "Present", "Absent", 0, 300, "04:00", 0, "0.50")]
        [InlineData("E002", "2026-11-12", "Half Day", "Absent", "Present", 30, 0, "07:30", 0, "0.50")] // second late-in of the month
        [InlineData("E002", "2026-11-13", "Present", "CL", "Present", 0, 0, "04:00", 0, "1.00")]       // first-half leave
        [InlineData("E001", "2026-11-12", "Present", "Present", "Present", 0, 0, "07:00", 0, "1.00")]  // permission 09:00-10:00
        [InlineData("E003", "2026-11-05", "Present", "Present", "Present", 0, 0, "08:00", 0, "1.00")]  // on duty between punches
        [InlineData("E005", "2026-11-05", "Present", "Present", "Present", 0, 0, "10:00", 0, "1.00")]  // not OT eligible
        [InlineData("E004", "2026-11-02", "Present", "Present", "Present", 0, 0, "08:00", 0, "1.00")]  // flexible: 10:00 not late
        [InlineData("E004", "2026-11-03", "Present", "Present", "Present", 30, 0, "08:00", 0, "1.00")] // flexible: late after 10:00
        [InlineData("E004", "2026-11-04", "Present", "Present", "Present", 0, 0, "10:30", 150, "1.00")] // flexible: OT over 8 h
        [InlineData("E004", "2026-11-05", "Half Day", "Present", "Absent", 0, 120, "05:00", 0, "0.50")] // flexible: early before 17:00
        public void DayWithPunches(string code, string date, string attendance, string fn, string an, int lateMins, int earlyMins, string hrsWork, int otMins, string totalDays)
        {
            Dictionary<string, string> row = Process(code, date);
            // Compared as arrays, so a failure shows all four codes at once rather than stopping
            // at the first mismatch.
            Assert.Equal(new[] { attendance, fn, an, totalDays }, new[] { row["Attendance"], row["FNAttendanceCode"], row["ANAttendanceCode"], row["TotalDays"] });
            Assert.Equal(new[] { lateMins, earlyMins, otMins }, new[] { int.Parse(row["LateInMins"]), int.Parse(row["EarlyOutMins"]), int.Parse(row["OtMins"]) });
            Assert.Equal(hrsWork, row["HrsWork"]);
        }

        [Fact]
        public void WeeklyOffBetweenAbsentDaysIsAbsent()
        {
            // The two neighbouring days are reprocessed here, but the weekly off between them is
            // read as the tick left it.
            Assert.Equal("Absent", Process("E003", "2026-11-07")["Attendance"]);
            Assert.Equal("Absent", Process("E003", "2026-11-09")["Attendance"]);
            Assert.Equal("Absent", Convert.ToString(Db.Scalar("SELECT Attendance FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = 'E003' AND PDate = '2026-11-08'")));
        }

        [Fact]
        public void InPunchWithoutOutIsAbsent()
        {
            Dictionary<string, string> row = Process("E002", "2026-11-10");
            // The in-time is kept even though the day counts as absent; the missing out-time reads
            // "00:00".
            Assert.Equal(new[] { "Absent", "09:00", "00:00" }, new[] { row["Attendance"], row["InTime"], row["OutTime"] });
        }

        /// <summary>Makes an own company with one employee (card C{id}) on the shift, processed from the day to the closure date
        /// (SQL values), runs the setup SQL, lets ProcessData process the company as the tick does, removes it all and returns
        /// the employee's row of the day.</summary>
        private Dictionary<string, string> ProcessOwnCompany(int id, string day, string closure, int shift, params string[] setup)
        {
            // Each template is formatted with the id at {0}. Rows are deleted from dependent
            // tables before the company. Deleting Shift_Id = id removes only a shift created for
            // the test, so a shared shift passed as the shift argument stays.
            string[] cleanup =
            {
                "DELETE FROM TA_Tbl_ProcessedData WHERE CompanyId = {0}", "DELETE FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = 'C{0}'",
                "DELETE FROM TA_Tbl_EmployeeShift WHERE Employee_Id = {0}", "DELETE FROM TA_Tbl_Shift WHERE Shift_Id = {0}",
                "DELETE FROM TA_Tbl_ShiftSettings WHERE CompanyId = {0}", "DELETE FROM TA_Tbl_Employee WHERE Employee_Id = {0}",
                "DELETE FROM TA_Tbl_OrgLevels WHERE LevelId = {0}", "DELETE FROM TA_Tbl_ServiceProcessDate WHERE CompanyId = {0}",
                "DELETE FROM TA_Tbl_Company WHERE CompanyId = {0}"
            };
            // ProcessData runs with this private field set to the test company, and the finally
            // block puts it back to 1.
            FieldInfo company = typeof(TimeCheckDataProcessService).GetField("gintCompanyId", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                Db.Execute("INSERT INTO TA_Tbl_Company (CompanyId, CompanyName) VALUES (" + id + ", 'Service test')");
                Db.Execute("INSERT INTO TA_Tbl_OrgLevels (LevelId, ParentLevelId, LevelName, CompanyId) VALUES (" + id + ", 0, 'Service test', " + id + ")");
                Db.Execute("INSERT INTO TA_Tbl_Employee (Employee_Id, Employee_Code_Id, Employee_Name, CompanyId, LevelId, SwipeCard) VALUES (" + id + ", 'T" + id + "', 'Service test', " + id + ", " + id + ", 'C" + id + "')");
                // day and closure are inserted as raw SQL expressions, so callers pass a quoted
                // literal, CURDATE() or NULL.
                Db.Execute("INSERT INTO TA_Tbl_ShiftSettings (CompanyId, ProcessFromDate, MonthClosure_EndDate) VALUES (" + id + ", " + day + ", " + closure + ")");
                Db.Execute("INSERT INTO TA_Tbl_EmployeeShift (Employee_Id, Shift_Id, FromDate) VALUES (" + id + ", " + shift + ", '2026-01-01')");
                foreach (string sql in setup)
                {
                    Db.Execute(sql);
                }
                company.SetValue(fixture.Service, id);
                fixture.Call("ProcessData", id);
                // Read asserts that the row exists, so a day ProcessData never wrote fails here
                // rather than later.
                return Read("SELECT * FROM TA_Tbl_ProcessedData WHERE Employee_Id = " + id + " AND PDate = " + day);
            }
            finally
            {
                company.SetValue(fixture.Service, 1);
                foreach (string sql in cleanup)
                {
                    // Cleanup runs even when setup or processing throws. A DELETE that matches
                    // nothing is harmless, so partly created data is also removed.
                    Db.Execute(string.Format(sql, id));
                }
            }
        }

        [Fact]
        public void RowWhoseCalculationThrowsIsSkipped()
        {
            // An own company whose shift has an unreadable start time, with one punched day.
            Dictionary<string, string> row = ProcessOwnCompany(9901, "'2026-11-02'", "'2026-11-02'", 9901,
                "INSERT INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_WorkHours, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES (9901, 'Broken', 9901, 'nine', '06:00 PM', '08:00', '04:00', '04:00', '02:00 PM', 240, 420)",
                "INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES ('C9901', '2026-11-02', '2026-11-02', '09:00', '2026-11-02', '18:00')");
            // The shift's start time "nine" makes the calculation throw. The row must then carry
            // flag 2 rather than 1, and the tick must carry on.
            Assert.Equal("2", row["ProcessFlag"]);
            // The error message is expected to begin with "Process_Rec_ID", the row's id and a
            // colon, hence the prefix LIKE.
            Assert.True(Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_ErrLog WHERE ErrMessage LIKE 'Process_Rec_ID " + row["Process_Rec_ID"] + ":%'")) > 0);
        }

        [Fact]
        public void OnlyTheBreakWithinThePunchedPairsIsDeducted()
        {
            // Shift 1 (break 01:00-02:00 PM), out 10:00-11:00: 7 h worked, the break deducted.
            Dictionary<string, string> row = ProcessOwnCompany(9903, "'2026-11-16'", "'2026-11-16'", 1,
                "INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES ('C9903', '2026-11-16', '2026-11-16', '09:00', '2026-11-16', '10:00'), ('C9903', '2026-11-16', '2026-11-16', '11:00', '2026-11-16', '18:00')");
            // The pairs give 1 h (09:00–10:00) plus 7 h (11:00–18:00), which is 8 h. The
            // 01:00–02:00 PM break lies inside the second pair and is deducted, leaving 07:00. The
            // 10:00–11:00 gap is not counted as break.
            Assert.Equal(new[] { "1", "07:00", "01:00" }, new[] { row["ProcessFlag"], row["HrsWork"], row["BreakHrs"] });
        }

        [Fact]
        public void CompanyWithoutMonthClosureIsProcessedToToday()
        {
            // With no month closure date, processing must still reach today's row and mark it 1.
            Assert.Equal("1", ProcessOwnCompany(9904, "CURDATE()", "NULL", 1)["ProcessFlag"]);
        }

        [Fact]
        public void LastOutWithoutPunchTypeHasAnEmptyPunchType()
        {
            // A seeded card's last out punch carries the type "Out"; the inserted row gives no
            // punch type and must read back as an empty string.
            Assert.Equal("Out", fixture.Service.GetLastOutPunchType("C1001", "2026-11-02"));
            try
            {
                Db.Execute("INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime) VALUES ('C9905', '2026-11-16', '2026-11-16', '09:00', '2026-11-16', '18:00')");
                Assert.Equal(string.Empty, fixture.Service.GetLastOutPunchType("C9905", "2026-11-16"));
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = 'C9905'");
            }
        }

        [Fact]
        public void OvertimeColumnWithoutValueCountsAsNoOvertime()
        {
            // The overtime split of db/procedures.sql answering NULL, not 0, in the columns of the other kinds of day; put back afterwards.
            string sql = File.ReadAllText(Path.Combine(Site.Checkout(), "db", "procedures.sql"));
            // The procedure's text runs from its CREATE line up to the END$$ delimiter. "END" is
            // appended without the delimiter so the text can be sent as one statement.
            int start = sql.IndexOf("CREATE PROCEDURE CalculateSpecialOvertimeOnWeeklyAndHolidays");
            string procedure = sql.Substring(start, sql.IndexOf("END$$", start) - start) + "END";
            try
            {
                Db.Execute("DROP PROCEDURE CalculateSpecialOvertimeOnWeeklyAndHolidays");
                // Keeps the original header up to BEGIN and replaces the body with one SELECT. For
                // a weekly-off call (flag 'W') this returns Normal NULL, Special1 the total and
                // Special2 NULL. The expected 270 minutes therefore means the NULL columns counted
                // as zero.
                Db.Execute(procedure.Substring(0, procedure.IndexOf("BEGIN")) + "SELECT IF(p_flag = 'N', p_TotalOTMins, NULL) AS Normal, IF(p_flag = 'W', p_TotalOTMins, NULL) AS Special1, IF(p_flag = 'H', p_TotalOTMins, NULL) AS Special2");
                Assert.Equal("270", Process("E002", "2026-11-08")["OtMins"]); // weekly off: 3 h x1.5
            }
            finally
            {
                // IF EXISTS because the earlier DROP may have succeeded while the replacement
                // failed; the original text is then recreated either way.
                Db.Execute("DROP PROCEDURE IF EXISTS CalculateSpecialOvertimeOnWeeklyAndHolidays");
                Db.Execute(procedure);
            }
        }

        [Fact]
        public void OverTimeApprovalStatusIsReadPerCompany()
        {
            // Company 1 is seeded as approved, while a new company with only OverTimeApproval set
            // must yield an empty status.
            Assert.Equal("Approved", fixture.Service.GetOverTimeApprovalStatus(1, "OTApproval"));
            try
            {
                Db.Execute("INSERT INTO TA_Tbl_Company (CompanyId, CompanyName, OverTimeApproval) VALUES (9902, 'Service test', 'True')");
                Assert.Equal(string.Empty, fixture.Service.GetOverTimeApprovalStatus(9902, "OTApproval"));
            }
            finally
            {
                Db.Execute("DELETE FROM TA_Tbl_Company WHERE CompanyId = 9902");
            }
        }

        [Fact]
        public void FailingProcedureCallIsLogged()
        {
            // A 40-digit card number makes the procedure call fail. GetFirstIn must then return an
            // empty string, and the failure must be recorded both in the error table mentioning
            // p_SwipeCardNo and in the event log.
            string card = new string('9', 40);
            Assert.Equal(string.Empty, fixture.Service.GetFirstIn(card, "2026-11-02"));
            Assert.True(Convert.ToInt32(Db.Scalar("SELECT COUNT(*) FROM TA_Tbl_ErrLog WHERE ErrMessage LIKE '%p_SwipeCardNo%' AND ErrDate >= NOW() - INTERVAL 5 MINUTE")) > 0);
            bool logged = false;
            // Every file under the local store is searched recursively, so the test does not
            // depend on the store's folder layout; any file naming the method counts.
            foreach (string file in Directory.GetFiles(ServiceFixture.EventLogPath, "*", SearchOption.AllDirectories))
            {
                logged |= File.ReadAllText(file).Contains("GetFirstIn");
            }
            Assert.True(logged, "no event log entry under " + ServiceFixture.EventLogPath);
        }
    }
}
