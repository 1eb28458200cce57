// The attendance calculation that ProcessData calls for every unprocessed employee-day:
// NonFlexibleHoursCalculation and FlexibleHoursCalculation, built from the helpers beside them.
// Days without punches (and full-day leave) go through UpdateAttendance_PunchesNotAvailed; a day with a first in but
// no last out through UpdateAttendance_Absent; days with both punches get the UPDATE below, whose columns are those
// that the two existing UPDATE builders write. Then the company's rules: an absent day may turn the weekly offs and
// holidays before it absent (UpdateAttendanceAsAbsentOnOffAndHolidayDates), a late-in day may lose its first session
// (UpdateAttendanceLateIn). Shift times are 'hh:mm tt', durations 'HH:mm', minutes as numbers.
using System;
using System.Data;
using System.Data.OleDb;
using System.ServiceProcess;

namespace TimecheckDataProcess
{
    public partial class TimeCheckDataProcessService : ServiceBase
    {
        /// <summary>
        /// Fixed hours go through the same calculation as flexible hours, with isFlexible false and
        /// no late-entry or early-exit margins. Half-day option "True" makes a short day always a
        /// half day here. Only the early-entry and late-exit margins take part, and only for
        /// overtime.
        /// </summary>
        private void NonFlexibleHoursCalculation(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id, string inDate, string inInTime, string inOTEligible, string inStatus, double inWeekOffOTRate, double inHolidayOTRate, string inOTOption, long inShiftSettingId, string inOTRoundOff, string inLevelId, string inCompOff, int inEarlyComeEntry, int inLateGoOTMargin)
        {
            CalculateAttendance(inProcess_Rec_ID, inEmployee_Id, inEmployee_Code_Id, inDate, inOTEligible, inWeekOffOTRate, inHolidayOTRate, inOTOption, inShiftSettingId, inOTRoundOff, false, "True", 0, inLateGoOTMargin, inEarlyComeEntry, 0);
        }

        /// <summary>Flexible hours: late in only after shift start + LateEntry margin, early out only before shift end - EarlyExit margin,
        /// OT from the hours worked beyond the hours to work (counted from the LateExit margin on); a short day is a half day only
        /// when HalfDayAttendance is on, otherwise present with less hours.</summary>
        private void FlexibleHoursCalculation(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id, string inDate, string inInTime, string inOTEligible, string inStatus, double inWeekOffOTRate, double inHolidayOTRate, string inOTOption, long inShiftSettingId, string inOTRoundOff, string inHalfDayOption, string inLevelId, string inCompOff, int inLateComeOTMargin, int inLateGoOTMargin, int inEarlyComeEntry, int inEarlyGoExit)
        {
            CalculateAttendance(inProcess_Rec_ID, inEmployee_Id, inEmployee_Code_Id, inDate, inOTEligible, inWeekOffOTRate, inHolidayOTRate, inOTOption, inShiftSettingId, inOTRoundOff, true, inHalfDayOption, inLateComeOTMargin, inLateGoOTMargin, inEarlyComeEntry, inEarlyGoExit);
        }

        /// <summary>
        /// Both calculations run this for one employee-day: shift, holiday, weekly off and leave
        /// first, then the punches, then one of three ends (no punches or full-day leave, first in
        /// only, both punches). It writes the fields strLeaveDay, dtPermission, the permission
        /// times and the OT fields, which the helpers it calls read or fill, so one call must
        /// finish before the next starts.
        /// </summary>
        private void CalculateAttendance(long inProcess_Rec_ID, int inEmployee_Id, string inEmployee_Code_Id, string inDate, string inOTEligible, double inWeekOffOTRate, double inHolidayOTRate, string inOTOption, long inShiftSettingId, string inOTRoundOff, bool isFlexible, string inHalfDayOption, int inLateComeMargin, int inLateGoMargin, int inEarlyComeEntry, int inEarlyGoExit)
        {
            DateTime dtmDate = DateTime.Parse(inDate);
            string strDate = dtmDate.ToString("yyyy-MM-dd");
            string strSwipeCardNo = GetSwipeCardNo(inEmployee_Id);
            int intShiftId = GetShiftId(inEmployee_Id, dtmDate, inEmployee_Code_Id);
            int intHolidayId = CheckHoliday(strDate, inEmployee_Id);
            int isAdditionalWeeklyOff = CheckAdditionalWeekOff(dtmDate, strSwipeCardNo);
            int intYearSettingId = GetYearSettingId(dtmDate);
            // GetShiftId gives -1 on the employee's weekly off, and CheckAdditionalWeekOff gives 1
            // for an extra off day; either makes the day a weekly off.
            bool isWeeklyOff = intShiftId == -1 || isAdditionalWeeklyOff == 1;
            bool isOffDay = isWeeklyOff || intHolidayId != 0;
            // On a weekly off the details come from the weekly-off shift, so breaks and halves
            // still apply, while intShiftId stays -1 for the Shift_Id written.
            int intWorkShiftId = intShiftId == -1 ? GetWeeklyOffShiftId(inEmployee_Id, strDate, inEmployee_Code_Id) : intShiftId;
            DataTable dtShift = GettingShiftDetailsUsingShiftId(intWorkShiftId);
            bool hasShift = dtShift.Rows.Count > 0;

            // strLeaveDay is a field filled by the calls below; clearing it keeps the previous
            // employee-day's leave session from being read.
            strLeaveDay = string.Empty;
            string strLeaveCode = string.Empty;
            string strLeaveCategory = string.Empty;
            DataTable dtLeave = CheckLeaveAppliedorNot(inEmployee_Code_Id, dtmDate);
            // Only the first leave row of the day is used.
            if (dtLeave.Rows.Count > 0)
            {
                CheckLeave(dtmDate, Convert.ToString(dtLeave.Rows[0]["Leave_FromDate"]), Convert.ToString(dtLeave.Rows[0]["Leave_ToDate"]), Convert.ToString(dtLeave.Rows[0]["Leave_SessionFrom"]), Convert.ToString(dtLeave.Rows[0]["Leave_SessionTo"]));
                strLeaveCode = Convert.ToString(dtLeave.Rows[0]["LeaveCode"]);
                strLeaveCategory = GetLeaveCategory(Convert.ToString(dtLeave.Rows[0]["Type"]));
            }
            string strStartTime = ShiftValue(dtShift, "Shift_StartTime", string.Empty);
            string strEndTime = ShiftValue(dtShift, "Shift_EndTime", string.Empty);
            // Shift_WorkHours is parsed as a time of day: "08:30" gives 8 h 30 min as the hours to
            // work; without a shift it is zero.
            DateTime dtmWorkHrs = DateTime.Parse(ShiftValue(dtShift, "Shift_WorkHours", "00:00"));
            string strFirstIn = GetFirstIn(strSwipeCardNo, strDate);
            string strLastOut = strFirstIn == string.Empty ? string.Empty : GetLastOut(strSwipeCardNo, strDate, intWorkShiftId);
            // Reset so that the early returns and later checks see no permission left from the
            // previous day.
            dtPermission = new DataTable();

            // A full-day leave takes this path even when punches exist.
            if (strFirstIn == string.Empty || strLeaveDay == "Full Day")
            {
                UpdateAttendance_PunchesNotAvailed(inProcess_Rec_ID, inEmployee_Id, inEmployee_Code_Id, strDate, false, intYearSettingId, intShiftId, dtmDate, dtShift, dtmWorkHrs, string.Empty, isAdditionalWeeklyOff, intHolidayId, dtLeave, 0, 0, strLeaveCode, strLeaveCategory);
                // The rule for off days next to an absence runs only on a working day with no
                // leave row at all.
                if (!isOffDay && dtLeave.Rows.Count == 0)
                {
                    UpdateAttendanceAsAbsentOnOffAndHolidayDates(inEmployee_Code_Id, dtmDate, gintCompanyId);
                }
                return;
            }

            string strAttendance, strFN, strAN;
            DateTime dtmFirstIn = DateTime.Parse(strFirstIn);
            string strPunches = "InTime = '" + dtmFirstIn.ToString("HH:mm") + "',Indate = '" + strDate + "',Inpunch = '" + dtmFirstIn.ToString("yyyy-MM-dd HH:mm:ss") + "'";
            if (strLastOut == string.Empty) // a first in without a last out: no hours to count
            {
                // Writes the first punch and clears late in and permission before
                // UpdateAttendance_Absent records the status.
                ExecuteProcessedDataUpdate("UPDATE TA_Tbl_ProcessedData SET " + strPunches + ",LateIn = '00:00',LateInMins = 0,PermissionHrs = '00:00',PermissionHrsInMins = 0 WHERE Process_Rec_ID = " + inProcess_Rec_ID);
                // Absent is the default; a holiday, then a weekly off, replaces it.
                GetAbsentAttendanceDetails(out strAttendance, out strFN, out strAN);
                if (intHolidayId != 0)
                {
                    GetHolidayAttendanceStatus(out strAttendance, out strFN, out strAN);
                }
                else if (isWeeklyOff)
                {
                    GetWeeklyOffAttendanceStatus(out strAttendance, out strFN, out strAN);
                }
                // Shift times go out only for a real shift (intShiftId > 0), never for a
                // weekly-off shift.
                UpdateAttendance_Absent(strAttendance, intShiftId, 1, strLeaveCode, strFN, strAN, strFirstIn, string.Empty, false, string.Empty, dtmWorkHrs, intShiftId > 0 ? strStartTime : string.Empty, intShiftId > 0 ? strEndTime : string.Empty, intYearSettingId, (int)inProcess_Rec_ID, 0, 0);
                if (!isOffDay)
                {
                    UpdateAttendanceAsAbsentOnOffAndHolidayDates(inEmployee_Code_Id, dtmDate, gintCompanyId);
                }
                return;
            }
            DateTime dtmLastOut = DateTime.Parse(strLastOut);

            // Permission of the day: it moves the shift start for the late-in check and lessens the hours to work.
            dtPermission = CheckPermissionAppliedorNot(inEmployee_Code_Id, dtmDate);
            double dblPermissionMins = 0;
            // Back to MinValue so that a day without permission does not carry the previous day's
            // times.
            dtmPermissionFromDateTime = DateTime.MinValue;
            dtmPermissionToDateTime = DateTime.MinValue;
            if (dtPermission.Rows.Count > 0)
            {
                dtmPermissionFromDateTime = DateTime.Parse(strDate + " " + Convert.ToString(dtPermission.Rows[0]["Permission_FromTime"]));
                dtmPermissionToDateTime = DateTime.Parse(strDate + " " + Convert.ToString(dtPermission.Rows[0]["Permission_ToTime"]));
                // For example, a permission from 02:00 PM to 04:00 PM gives 120 minutes.
                dblPermissionMins = dtmPermissionToDateTime.Subtract(dtmPermissionFromDateTime).TotalMinutes;
            }

            // Without a shift row, the first in and last out take the place of the shift's start
            // and end, so late exit and early entry both come to zero.
            DateTime dtmShiftStart = hasShift ? DateTime.Parse(strDate + " " + strStartTime) : dtmFirstIn;
            DateTime dtmShiftEnd = hasShift ? DateTime.Parse(strDate + " " + strEndTime) : dtmLastOut;
            if (dtmShiftEnd <= dtmShiftStart)
            {
                // A night shift from 10:00 PM to 06:00 AM ends before it starts on the same date,
                // so its end moves to the next morning. An end equal to the start also moves,
                // giving a 24-hour shift.
                dtmShiftEnd = dtmShiftEnd.AddDays(1);
            }

            // Late in (CalculateLateEntry also reads the day's leave session into strLeaveDay)
            TimeSpan tsLateIn = TimeSpan.Zero;
            if (hasShift && !isOffDay)
            {
                // Flexible hours check late in against start plus margin: 09:00 AM with a
                // 30-minute margin gives 09:30 AM. Fixed hours use the start as stored.
                string strShiftInTime = isFlexible ? dtmShiftStart.AddMinutes(inLateComeMargin).ToString("hh:mm tt") : strStartTime;
                tsLateIn = CalculateLateEntry(inEmployee_Code_Id, dtmDate, strShiftInTime, ShiftValue(dtShift, "Shift_GraceInTime", "00:00"), ShiftValue(dtShift, "Shift_SecondHalfStartTime", strStartTime), dtmFirstIn.TimeOfDay, dtmFirstIn, strDate);
            }

            // Early out against the shift end (the end of the first half on a second-session leave, the permission start
            // when a permission runs to the end of the day), less the grace out time and, for flexible hours, the EarlyExit margin.
            double dblEarlyOutMins = 0;
            if (hasShift && !isOffDay)
            {
                DateTime dtmEnd = dtmShiftEnd;
                if (strLeaveDay == "Second Session")
                {
                    // On a second-session leave the day ends at the first break's start, else at
                    // the second half's start, else at the shift end. The time is parsed on the
                    // day's date.
                    dtmEnd = DateTime.Parse(strDate + " " + ShiftValue(dtShift, "Shift_BreakStartTime1", ShiftValue(dtShift, "Shift_SecondHalfStartTime", strEndTime)));
                }
                // Only a permission that starts before the end and reaches it moves the end back
                // to the permission's start.
                if (dtPermission.Rows.Count > 0 && dtmPermissionFromDateTime < dtmEnd && dtmPermissionToDateTime >= dtmEnd)
                {
                    dtmEnd = dtmPermissionFromDateTime;
                }
                if (isFlexible)
                {
                    dtmEnd = dtmEnd.AddMinutes(-inEarlyGoExit);
                }
                // The grace only decides whether there is an early out; the minutes are counted
                // from the end itself. With an end of 18:00 and a grace of 00:10, an out at 17:45
                // gives 15 minutes, and an out at 17:55 gives none.
                if (dtmLastOut < dtmEnd.Subtract(DateTime.Parse(ShiftValue(dtShift, "Shift_GraceOutTime", "00:00")).TimeOfDay))
                {
                    dblEarlyOutMins = dtmEnd.Subtract(dtmLastOut).TotalMinutes;
                }
            }

            // Hours worked: the punched pairs (and on-duty time) less the shift's breaks the punches span and did not already leave out.
            double dblPhysicalMins = CalculatePhysicalWorkHours(strSwipeCardNo, strDate);
            double dblBreakMins = 0;
            // Up to three shift breaks; without a shift the loop does not run and nothing is taken
            // off.
            for (int i = 1; hasShift && i <= 3; i++)
            {
                string strBreakStart = ShiftValue(dtShift, "Shift_BreakStartTime" + i, "00:00");
                string strBreakEnd = ShiftValue(dtShift, "Shift_BreakEndTime" + i, "00:00");
                if (strBreakStart != "00:00" && strBreakEnd != "00:00") // the minutes of the break within each punched in/out pair
                {
                    // GREATEST(0, …) gives zero to pairs outside the break, and only closed,
                    // non-void pairs count. For a break from 13:00 to 13:30, the pair 09:00–13:15
                    // adds 15 and the pair 13:20–18:00 adds 10, so 25 minutes in all.
                    dblBreakMins += Convert.ToDouble(objDatafunction.ExeQuery("SELECT IFNULL(SUM(GREATEST(0, TIMESTAMPDIFF(MINUTE, GREATEST(TIMESTAMP(Clk_InDate, Clk_InTime), TIMESTAMP('" + DateTime.Parse(strDate + " " + strBreakStart).ToString("yyyy-MM-dd HH:mm") + "')), LEAST(TIMESTAMP(Clk_OutDate, Clk_OutTime), TIMESTAMP('" + DateTime.Parse(strDate + " " + strBreakEnd).ToString("yyyy-MM-dd HH:mm") + "'))))), 0) FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = '" + strSwipeCardNo.Replace("'", "''") + "' AND Clk_Date = '" + strDate + "' AND IsVoid = 0 AND Clk_InDate IS NOT NULL AND Clk_OutDate IS NOT NULL", "TA_Tbl_ClockDetails").Rows[0][0]);
                }
            }
            double dblWorkMins = Math.Max(0, dblPhysicalMins - dblBreakMins);
            double dblFirstHalfMins = ConvertHoursMinsToMinutes(ShiftValue(dtShift, "Shift_FirstHalfWorkingHours", "00:00"));
            double dblSecondHalfMins = ConvertHoursMinsToMinutes(ShiftValue(dtShift, "Shift_SecondHalfWorkingHours", "00:00"));
            // An off day has nothing to work. Otherwise the hours to work come from the shift
            // hours, the two halves, the leave session and the permission minutes, floored at
            // zero.
            double dblToWorkMins = isOffDay ? 0 : Math.Max(0, CalculateSupposedToWorkHours(dtmWorkHrs.TimeOfDay, dblFirstHalfMins, dblSecondHalfMins, strLeaveDay, dblPermissionMins));
            double dblHalfDayMins = double.Parse(ShiftValue(dtShift, "Shift_HalfDayMins", "0"));
            // Capped by the hours to work, so a permission lowers the full-day mark: 480 full-day
            // minutes with 420 to work give 420. On an off day the mark is 0.
            double dblFullDayMins = Math.Min(double.Parse(ShiftValue(dtShift, "Shift_FullDayMins", "0")), dblToWorkMins);

            // Attendance of the day and of its two sessions
            double dblTotalDays = 1;
            strAttendance = "Present";
            strFN = "Present";
            strAN = "Present";
            // The order of precedence is holiday, weekly off, a half-session leave, an absent
            // short day, then a half day.
            if (intHolidayId != 0)
            {
                GetHolidayAttendanceStatus(out strAttendance, out strFN, out strAN);
            }
            else if (isWeeklyOff)
            {
                GetWeeklyOffAttendanceStatus(out strAttendance, out strFN, out strAN);
            }
            else if (strLeaveDay == "First Session" || strLeaveDay == "Second Session")
            {
                // A category of "Leave" is replaced by the leave type's name from LeaveType_id;
                // any other category is used as the session code itself.
                string strLeaveType = strLeaveCategory == "Leave" ? GetLeaveType(long.Parse(Convert.ToString(dtLeave.Rows[0]["LeaveType_id"]))) : strLeaveCategory;
                // On a half-session leave, the worked session is Present only when the minutes
                // worked reach the half-day mark.
                string strWorked = dblWorkMins >= dblHalfDayMins ? "Present" : "Absent";
                strAttendance = strWorked;
                strFN = strLeaveDay == "First Session" ? strLeaveType : strWorked;
                strAN = strLeaveDay == "Second Session" ? strLeaveType : strWorked;
            }
            else if (dblWorkMins < dblHalfDayMins)
            {
                GetAbsentAttendanceDetails(out strAttendance, out strFN, out strAN);
            }
            else if (dblWorkMins < dblFullDayMins && (!isFlexible || inHalfDayOption == "True"))
            {
                // The present session is the second half when the first in is at or after the
                // second half's start (or the shift end if none is set). A first in at 01:30 PM
                // against a second half from 01:00 PM gives FN Absent and AN Present.
                bool isSecondHalf = hasShift && dtmFirstIn >= DateTime.Parse(strDate + " " + ShiftValue(dtShift, "Shift_SecondHalfStartTime", strEndTime));
                strAttendance = "Half Day";
                strFN = isSecondHalf ? "Absent" : "Present";
                strAN = isSecondHalf ? "Present" : "Absent";
                dblTotalDays = 0.5;
            }

            // Overtime: on an off day all the hours worked; otherwise the early entry and late exit beyond their margins,
            // or (flexible hours, OT option "WorkHours") the hours worked beyond the hours to work. Rated and rounded by GetOvertimeDetails.
            double dblOTMins = 0;
            int intEarlyEntry = 0;
            int intLateExit = 0;
            // No overtime without eligibility "True" or on an Absent day.
            if (inOTEligible == "True" && strAttendance != "Absent")
            {
                if (isOffDay)
                {
                    dblOTMins = dblWorkMins;
                }
                else if (isFlexible || inOTOption == "WorkHours")
                {
                    // A margin of 0 still needs at least 1 minute. Once past the margin the whole
                    // excess counts: 480 minutes to work, 530 worked and a 30-minute margin give
                    // 50 OT minutes.
                    if (dblWorkMins - dblToWorkMins >= Math.Max(1, inLateGoMargin))
                    {
                        dblOTMins = dblWorkMins - dblToWorkMins;
                        intLateExit = 1;
                    }
                }
                else
                {
                    // Measured from the shift end, which is the next morning for a night shift.
                    double dblLateExitMins = dtmLastOut.Subtract(dtmShiftEnd).TotalMinutes;
                    double dblEarlyEntryMins = dtmShiftStart.Subtract(dtmFirstIn).TotalMinutes;
                    if (dblLateExitMins >= Math.Max(1, inLateGoMargin))
                    {
                        dblOTMins += dblLateExitMins;
                        intLateExit = 1;
                    }
                    // Early entry counts only with a margin above zero. With a 09:00 start, an
                    // 08:20 first in and a 30-minute margin, 40 minutes are added.
                    if (inEarlyComeEntry > 0 && dblEarlyEntryMins >= inEarlyComeEntry)
                    {
                        dblOTMins += dblEarlyEntryMins;
                        intEarlyEntry = 1;
                    }
                }
            }
            // GetOvertimeDetails fills these fields; without the reset a day with no OT would
            // write the previous day's figures.
            NormalOTmins = 0;
            Spec_OTmins1 = 0;
            Spec_OTmins2 = 0;
            strNormalOT = "00:00";
            strspecialOT1 = "00:00";
            strspecialOT2 = "00:00";
            if (dblOTMins > 0)
            {
                // A holiday rate wins over a weekly-off rate; a working day has rate 1. The same
                // order gives the type code H, W or N.
                double dblRate = intHolidayId != 0 ? inHolidayOTRate : (isWeeklyOff ? inWeekOffOTRate : 1);
                GetOvertimeDetails(dtmFirstIn, dtmLastOut, gintCompanyId, Math.Floor(dblOTMins), dblRate, inOTRoundOff, inShiftSettingId, intHolidayId != 0 ? "H" : (isWeeklyOff ? "W" : "N"), intWorkShiftId, dtmDate);
            }
            // The OT written is the rated split from GetOvertimeDetails, not dblOTMins itself.
            double dblTotalOTMins = NormalOTmins + Spec_OTmins1 + Spec_OTmins2;
            double dblExtraMins = Math.Max(0, dblWorkMins - dblToWorkMins);
            // Less hours are zero on off days and on absent days; extra hours are written on any
            // day.
            double dblLessMins = isOffDay || strAttendance == "Absent" ? 0 : Math.Max(0, dblToWorkMins - dblWorkMins);

            // Text values have their quotes doubled before being written in. ProcessFlag 1 and a
            // NULL Status mark the row as done. Shift times are NULL unless the day has a real
            // shift.
            string strQuery = "UPDATE TA_Tbl_ProcessedData SET Shift_Id = " + intShiftId +
                ",Shift_StartTime = " + (hasShift && intShiftId > 0 ? "'" + strStartTime + "'" : "NULL") +
                ",Shift_EndTime = " + (hasShift && intShiftId > 0 ? "'" + strEndTime + "'" : "NULL") +
                ",TotalDays = " + dblTotalDays + ",LeaveCode = N'" + strLeaveCode.Replace("'", "''") + "',ProcessFlag = 1,Status = NULL" +
                ",Attendance = N'" + strAttendance.Replace("'", "''") + "',FNAttendanceCode = N'" + strFN.Replace("'", "''") + "',ANAttendanceCode = N'" + strAN.Replace("'", "''") + "'" +
                "," + strPunches + ",OutTime = '" + dtmLastOut.ToString("HH:mm") + "',Outdate = '" + dtmLastOut.ToString("yyyy-MM-dd") + "',Outpunch = '" + dtmLastOut.ToString("yyyy-MM-dd HH:mm:ss") + "'" +
                ",LateIn = '" + GetTotalHours(tsLateIn) + "',LateInMins = " + (int)tsLateIn.TotalMinutes +
                ",EarlyOut = '" + TimeFormat(dblEarlyOutMins) + "',EarlyOutMins = " + (int)dblEarlyOutMins +
                ",EarlyEntry = " + intEarlyEntry + ",LateExit = " + intLateExit +
                ",WorkHrs = '" + ConvertMinutesToHoursMins(dblToWorkMins) + "',WorkHoursInMins = " + (int)dblToWorkMins +
                ",HrsWork = '" + ConvertMinutesToHoursMins(dblWorkMins) + "',HoursWorkInMins = " + (int)dblWorkMins +
                ",HrsLess = '" + ConvertMinutesToHoursMins(dblLessMins) + "',LessHoursInMins = " + (int)dblLessMins +
                ",HrsExtra = '" + ConvertMinutesToHoursMins(dblExtraMins) + "',ExtraMins = " + (int)dblExtraMins +
                ",HrsOT = '" + TimeFormat(dblTotalOTMins) + "',OtMins = " + (int)dblTotalOTMins +
                ",OvertimeStatus = " + (dblTotalOTMins > 0 ? (gStrOverTimeStatus == "Approved" ? "'Approved'" : "'Pending'") : "NULL") +
                ",NormOT = '" + strNormalOT + "',OffOT = '" + strspecialOT1 + "',HolOT = '" + strspecialOT2 + "'" +
                ",BreakHrs = '" + ConvertMinutesToHoursMins(dblBreakMins) + "',BreakHrsInMins = " + (int)dblBreakMins + ",LunchHrs = '00:00',LunchHrsInMins = 0" +
                ",PermissionHrs = '" + (dtPermission.Rows.Count > 0 ? Convert.ToString(dtPermission.Rows[0]["No_Of_Hours"]) : "00:00") + "',PermissionHrsInMins = " + (int)dblPermissionMins +
                ",YearSettingId = " + intYearSettingId +
                " WHERE Process_Rec_ID = " + inProcess_Rec_ID;
            ExecuteProcessedDataUpdate(strQuery);
            // An absent day applies the off-day rule; otherwise a late in applies the late-in
            // rule, never both.
            if (strAttendance == "Absent")
            {
                UpdateAttendanceAsAbsentOnOffAndHolidayDates(inEmployee_Code_Id, dtmDate, gintCompanyId);
            }
            else if (tsLateIn > TimeSpan.Zero)
            {
                UpdateAttendanceLateIn(inEmployee_Code_Id, dtmDate, gintCompanyId);
            }
        }

        private void ExecuteProcessedDataUpdate(string strQuery)
        {
            // The whole UPDATE statement goes as a single parameter to the stored procedure, which
            // runs it.
            OleDbParameter[] parList = { new OleDbParameter("@UpdateQuery", strQuery) };
            objDatafunction.SP_Execute(parList, "Proc_Ta_UpdateProcessedDataForService");
        }

        /// <summary>The employee's swipe card: the punches' Clk_EmpId.</summary>
        private string GetSwipeCardNo(int inEmployeeId)
        {
            DataTable dtbl = objDatafunction.ExeQuery("SELECT SwipeCard FROM TA_Tbl_Employee WHERE Employee_Id = " + inEmployeeId, "TA_Tbl_Employee");
            // No employee row gives an empty card, which matches no punches.
            return dtbl.Rows.Count > 0 ? Convert.ToString(dtbl.Rows[0]["SwipeCard"]) : string.Empty;
        }

        private static string ShiftValue(DataTable dtShift, string strColumn, string strDefault)
        {
            // The default is used when there is no row, or the value is DBNull or empty; only the
            // first row is read, and a column missing from the table throws.
            if (dtShift.Rows.Count > 0 && dtShift.Rows[0][strColumn] != DBNull.Value && Convert.ToString(dtShift.Rows[0][strColumn]) != string.Empty)
            {
                return Convert.ToString(dtShift.Rows[0][strColumn]);
            }
            return strDefault;
        }
    }
}
