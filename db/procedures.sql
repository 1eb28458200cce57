
-- The procedures that the service (TimeCheckDataProcessService) calls, parameters in the order it passes
-- them (OLE DB binds by position), result columns as it reads them; dates it pastes into SQL as 'yyyy-MM-dd' text.
DELIMITER $$

-- Licence: run as text by its bare name; no licence row is made, so it returns no row.
CREATE PROCEDURE Proc_TA_SelectTA_Tbl_LIC_Details()
BEGIN
  SELECT PackageVersion FROM TA_Tbl_LIC_Details;
END$$

CREATE PROCEDURE Proc_TA_CheckPageExistsInLicense(IN p_PageId INT)
BEGIN
  DECLARE v INT DEFAULT 0;
  SELECT COUNT(*) INTO v FROM TA_Tbl_LIC_Details WHERE FIND_IN_SET(p_PageId, PageIds) > 0;
  SELECT v AS PageExists;
END$$

CREATE PROCEDURE Proc_Ta_GettingCompanyDetailsForService()
BEGIN
  SELECT CompanyId FROM TA_Tbl_Company WHERE IsDeleted = 0 ORDER BY CompanyId;
END$$

CREATE PROCEDURE Proc_Ta_GetOverTimeApprovalStatusForService(IN p_CompanyId INT)
BEGIN
  SELECT OverTimeApproval AS OTApproval FROM TA_Tbl_Company WHERE CompanyId = p_CompanyId;
END$$

CREATE PROCEDURE Proc_Ta_GetBasicShiftSettingDetailsForService(IN p_CompanyId INT)
BEGIN
  SELECT ShiftSettingId, DATE_FORMAT(MonthClosure_EndDate, '%Y-%m-%d') AS MonthClosure_EndDate, IsFlexible, FlexibleFlag,
         HalfDayAttendance, WeekOffOT, HolidayOT, otOption, OTRoundoffEnable, LateExit, EarlyExit, LateEntry, EarlyEntry
  FROM TA_Tbl_ShiftSettings WHERE CompanyId = p_CompanyId ORDER BY ShiftSettingId LIMIT 1;
END$$

-- The date up to which the company's employee-days are made (the month closure end date, else today).
CREATE PROCEDURE Proc_Ta_GetMonthClosureEndDateForService(IN p_CompanyId INT, IN p_DefaultMonthClosureDate VARCHAR(30))
BEGIN
  REPLACE INTO TA_Tbl_ServiceProcessDate (CompanyId, ToDate) VALUES (p_CompanyId, IFNULL(DATE(NULLIF(p_DefaultMonthClosureDate, '')), CURDATE()));
END$$

CREATE PROCEDURE Proc_Ta_Delete_CompanyDetailsForService()
BEGIN
  DELETE FROM TA_Tbl_ServiceLevels;
END$$

-- The levels of the company in process (the service passes the company id as the parent).
CREATE PROCEDURE Proc_Ta_GetChildrenLevels(IN p_ParentID INT)
BEGIN
  INSERT IGNORE INTO TA_Tbl_ServiceLevels (LevelId) SELECT LevelId FROM TA_Tbl_OrgLevels WHERE CompanyId = p_ParentID;
END$$

-- One unprocessed row an employee-day (employees of the levels in process, from joining), ProcessFromDate..ToDate.
CREATE PROCEDURE PROC_TA_INSERT_PROCESSDATA_SERVICE()
BEGIN
  DECLARE d DATE;
  DECLARE last DATE;
  SELECT MIN(s.ProcessFromDate), MAX(p.ToDate) INTO d, last
  FROM TA_Tbl_ShiftSettings s JOIN TA_Tbl_ServiceProcessDate p ON p.CompanyId = s.CompanyId
  WHERE s.CompanyId IN (SELECT o.CompanyId FROM TA_Tbl_OrgLevels o JOIN TA_Tbl_ServiceLevels l ON l.LevelId = o.LevelId);
  WHILE d IS NOT NULL AND d <= last DO
    INSERT IGNORE INTO TA_Tbl_ProcessedData (Employee_Id, Employee_Code_Id, PDate, CompanyId, LevelId, ProcessFlag)
    SELECT e.Employee_Id, e.Employee_Code_Id, d, e.CompanyId, e.LevelId, 0
    FROM TA_Tbl_Employee e JOIN TA_Tbl_ServiceLevels l ON l.LevelId = e.LevelId
    WHERE e.IsDeleted = 0 AND (e.DateOfJoining IS NULL OR e.DateOfJoining <= d)
      AND NOT EXISTS (SELECT 1 FROM TA_Tbl_ProcessedData x WHERE x.Employee_Id = e.Employee_Id AND x.PDate = d);
    SET d = DATE_ADD(d, INTERVAL 1 DAY);
  END WHILE;
END$$

CREATE PROCEDURE Proc_Ta_GettingUnProcessedDataForService(IN p_CompanyId INT)
BEGIN
  SELECT p.Process_Rec_ID, p.Employee_Id, p.Employee_Code_Id, DATE_FORMAT(p.PDate, '%Y-%m-%d') AS Date, p.InTime, p.Status,
         e.IsFlexible, e.OT_Eligible, e.CompOff_Eligible, e.LevelId
  FROM TA_Tbl_ProcessedData p JOIN TA_Tbl_Employee e ON e.Employee_Id = p.Employee_Id
  WHERE p.CompanyId = p_CompanyId AND p.ProcessFlag = 0 ORDER BY p.PDate, p.Employee_Id;
END$$

CREATE PROCEDURE Proc_Ta_UpdateProcessedDataForService(IN p_UpdateQuery LONGTEXT)
BEGIN
  SET @tc_update = p_UpdateQuery;
  PREPARE tc_stmt FROM @tc_update;
  EXECUTE tc_stmt;
  DEALLOCATE PREPARE tc_stmt;
END$$

-- A row whose calculation failed: left out of later ticks (ProcessFlag 2) and its error kept in TA_Tbl_ErrLog.
CREATE PROCEDURE Proc_Ta_SkipErroredDataForService(IN p_Process_Rec_ID BIGINT, IN p_errorMessage TEXT)
BEGIN
  UPDATE TA_Tbl_ProcessedData SET ProcessFlag = 2, Status = 'Error' WHERE Process_Rec_ID = p_Process_Rec_ID;
  INSERT INTO TA_Tbl_ErrLog (ErrMessage, ErrSource, ErrException)
  VALUES (CONCAT('Process_Rec_ID ', p_Process_Rec_ID, ': ', p_errorMessage), 'TimeCheckDataProcessService', 'Proc_Ta_SkipErroredDataForService');
END$$

CREATE PROCEDURE Proc_Ta_GetLevelIdForService(IN p_inClk_EmpId VARCHAR(30), IN p_inClk_Date VARCHAR(40))
BEGIN
  SELECT LevelId FROM TA_Tbl_Employee WHERE Employee_Code_Id = p_inClk_EmpId;
END$$

-- Shift of the day, -1 on the employee's weekly off, 0 without a shift.
CREATE PROCEDURE Proc_TA_SelectShiftIdForService(IN p_EmployeeAutoId INT, IN p_Date DATE, IN p_CompanyId INT)
BEGIN
  SELECT CASE WHEN DAYNAME(p_Date) IN (IFNULL(WeeklyOff1, ''), IFNULL(WeeklyOff2, '')) THEN -1 ELSE Shift_Id END AS ShiftId
  FROM TA_Tbl_EmployeeShift WHERE Employee_Id = p_EmployeeAutoId AND FromDate <= p_Date ORDER BY FromDate DESC LIMIT 1;
END$$

CREATE PROCEDURE Proc_TA_ShiftDetailsByIdForService(IN p_ShiftId INT)
BEGIN
  SELECT * FROM TA_Tbl_Shift WHERE Shift_Id = p_ShiftId;
END$$

-- Additional weekly offs of the employee's level or of a level above it.
CREATE PROCEDURE Proc_Ta_CheckAdditionalWeekOffForService(IN p_SwipeCardNo VARCHAR(30), IN p_Date DATE)
BEGIN
  WITH RECURSIVE up AS (
    SELECT o.LevelId, o.ParentLevelId FROM TA_Tbl_OrgLevels o JOIN TA_Tbl_Employee e ON e.LevelId = o.LevelId WHERE e.SwipeCard = p_SwipeCardNo
    UNION ALL
    SELECT o.LevelId, o.ParentLevelId FROM TA_Tbl_OrgLevels o JOIN up ON o.LevelId = up.ParentLevelId)
  SELECT a.Addl_WeekOff_Day, a.Addl_WeekOff_Week FROM TA_Tbl_AdditionalWeekOff a WHERE a.LevelId IN (SELECT LevelId FROM up);
END$$

-- Holiday id of the day for the employee's company or level (0 if none), as a 32-bit int.
CREATE PROCEDURE Proc_TA_CheckHolidayBasedOnLevel(IN p_FromDate VARCHAR(20), IN p_ToDate VARCHAR(20), IN p_HolidayType VARCHAR(5), IN p_EmployeeAutoId INT)
BEGIN
  DECLARE v INT DEFAULT 0;
  SELECT h.Holiday_Id INTO v FROM TA_Tbl_Holiday h JOIN TA_Tbl_Employee e ON e.CompanyId = h.CompanyId
  WHERE e.Employee_Id = p_EmployeeAutoId AND h.HolidayType = p_HolidayType AND h.HolidayDate BETWEEN DATE(p_FromDate) AND DATE(p_ToDate)
    AND (h.LevelId IS NULL OR h.LevelId = e.LevelId) ORDER BY h.Holiday_Id LIMIT 1;
  SELECT v AS HolidayId;
END$$

CREATE PROCEDURE Proc_Ta_GetYearSettingIdForService(IN p_Date DATE)
BEGIN
  SELECT YearSettings_Id FROM TA_Tbl_YearSettings WHERE p_Date BETWEEN FromDate AND ToDate ORDER BY YearSettings_Id LIMIT 1;
END$$

CREATE PROCEDURE Proc_Ta_SelectLeaveDetailsForService(IN p_Employee_Code_Id VARCHAR(30), IN p_Date DATE)
BEGIN
  SELECT DATE_FORMAT(l.Leave_FromDate, '%Y-%m-%d') AS Leave_FromDate, DATE_FORMAT(l.Leave_ToDate, '%Y-%m-%d') AS Leave_ToDate,
         l.Leave_SessionFrom, l.Leave_SessionTo, l.LeaveType_Id AS LeaveType_id, t.Type, t.LeaveType AS LeaveCode
  FROM TA_Tbl_LeaveApplication l JOIN TA_Tbl_LeaveType t ON t.LeaveType_Id = l.LeaveType_Id
  JOIN TA_Tbl_Employee e ON e.Employee_Id = l.Employee_Id
  WHERE e.Employee_Code_Id = p_Employee_Code_Id AND l.Status = 'Approved' AND p_Date BETWEEN l.Leave_FromDate AND l.Leave_ToDate
  ORDER BY l.LeaveApplication_Id;
END$$

-- The leave type as the attendance shows it: its code.
CREATE PROCEDURE Proc_Ta_GetLeaveTypeForservice(IN p_LeaveTypeId BIGINT)
BEGIN
  SELECT LeaveType FROM TA_Tbl_LeaveType WHERE LeaveType_Id = p_LeaveTypeId;
END$$

CREATE PROCEDURE Proc_Ta_GettingPermissionDetailsForService(IN p_Employee_Code_Id VARCHAR(30), IN p_Date DATE)
BEGIN
  SELECT Permission_FromTime, Permission_ToTime, No_Of_Hours FROM TA_Tbl_Permission
  WHERE Employee_Code_Id = p_Employee_Code_Id AND Permission_Date = p_Date AND Status = 'Approved' ORDER BY Permission_Id;
END$$

-- Punches: Clk_EmpId is the swipe card; times as 'yyyy-MM-dd HH:mm'.
CREATE PROCEDURE Proc_Ta_GetFirstInDetailsForService(IN p_SwipeCardNo VARCHAR(30), IN p_Date VARCHAR(20))
BEGIN
  SELECT DATE_FORMAT(MIN(TIMESTAMP(Clk_InDate, Clk_InTime)), '%Y-%m-%d %H:%i') AS FirstIn FROM TA_Tbl_ClockDetails
  WHERE Clk_EmpId = p_SwipeCardNo AND Clk_Date = p_Date AND IsVoid = 0 AND Clk_InDate IS NOT NULL;
END$$

CREATE PROCEDURE Proc_Ta_GetLastOutForServiceDataProcess(IN p_Employeecode VARCHAR(30), IN p_Date VARCHAR(20), IN p_CompanyId VARCHAR(30), IN p_ShiftId INT)
BEGIN
  SELECT DATE_FORMAT(MAX(TIMESTAMP(Clk_OutDate, Clk_OutTime)), '%Y-%m-%d %H:%i') AS LastOut FROM TA_Tbl_ClockDetails
  WHERE Clk_EmpId = p_Employeecode AND Clk_Date = p_Date AND IsVoid = 0 AND Clk_OutDate IS NOT NULL;
END$$

CREATE PROCEDURE Proc_Ta_GetFirstInPunchTypeForService(IN p_SwipeCardNo VARCHAR(30), IN p_Date VARCHAR(20))
BEGIN
  SELECT Clk_InPunchType AS FirstIn FROM TA_Tbl_ClockDetails
  WHERE Clk_EmpId = p_SwipeCardNo AND Clk_Date = p_Date AND IsVoid = 0 AND Clk_InDate IS NOT NULL ORDER BY TIMESTAMP(Clk_InDate, Clk_InTime) LIMIT 1;
END$$

-- Minutes between the in and out of each punch pair of the day.
CREATE PROCEDURE Proc_TA_CalculatePhysicalWorkHoursForService(IN p_SwipeCardNo VARCHAR(30), IN p_Date VARCHAR(20))
BEGIN
  SELECT IFNULL(SUM(TIMESTAMPDIFF(MINUTE, TIMESTAMP(Clk_InDate, Clk_InTime), TIMESTAMP(Clk_OutDate, Clk_OutTime))), 0) AS PhysicalMins
  FROM TA_Tbl_ClockDetails WHERE Clk_EmpId = p_SwipeCardNo AND Clk_Date = p_Date AND IsVoid = 0 AND Clk_InDate IS NOT NULL AND Clk_OutDate IS NOT NULL;
END$$

-- OT minutes rounded by the shift setting's ranges (beyond them down to whole half hours); unchanged when round-off is off.
CREATE PROCEDURE Proc_Ta_GettingOTRoundOffValuesForService(IN p_ShiftSettingId BIGINT, IN p_OvertimeMins DOUBLE, IN p_IsOTRoundOff VARCHAR(5))
BEGIN
  DECLARE v DOUBLE DEFAULT NULL;
  IF p_IsOTRoundOff IN ('True', '1') THEN
    SELECT RoundOffMins INTO v FROM TA_Tbl_OTRoundOff WHERE ShiftSettingId = p_ShiftSettingId AND FLOOR(p_OvertimeMins) BETWEEN FromMins AND ToMins LIMIT 1;
    SET v = IFNULL(v, FLOOR(p_OvertimeMins / 30) * 30);
  END IF;
  SELECT IFNULL(v, p_OvertimeMins) AS RoundedOff;
END$$

-- OT split by the day: flag 'N' normal day, 'W' weekly off (Special1), 'H' holiday (Special2).
CREATE PROCEDURE CalculateSpecialOvertimeOnWeeklyAndHolidays(IN p_FirstInDateTime DATETIME, IN p_LastOutDateTime DATETIME, IN p_CompanyID INT, IN p_TotalOTMins DOUBLE, IN p_flag VARCHAR(5), IN p_ShiftID INT, IN p_ShiftDate DATE)
BEGIN
  SELECT CASE WHEN p_flag IN ('W', 'H') THEN 0 ELSE p_TotalOTMins END AS Normal,
         CASE WHEN p_flag = 'W' THEN p_TotalOTMins ELSE 0 END AS Special1,
         CASE WHEN p_flag = 'H' THEN p_TotalOTMins ELSE 0 END AS Special2;
END$$

-- Every LateInsForHalfDay-th late-in day of the month (company setting, 0 = off) turns a full present day into a half day.
CREATE PROCEDURE PROC_TA_AttendanceUpdationBasedOnLateIn(IN p_ShiftDate DATE, IN p_EmployeeCodeId VARCHAR(30), IN p_CompanyId INT)
BEGIN
  DECLARE n INT DEFAULT 0;
  DECLARE c INT DEFAULT 0;
  SELECT IFNULL(MAX(LateInsForHalfDay), 0) INTO n FROM TA_Tbl_ShiftSettings WHERE CompanyId = p_CompanyId;
  IF n > 0 THEN
    SELECT COUNT(*) INTO c FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = p_EmployeeCodeId AND ProcessFlag = 1 AND LateInMins > 0
      AND PDate BETWEEN DATE_FORMAT(p_ShiftDate, '%Y-%m-01') AND p_ShiftDate;
    IF c > 0 AND c MOD n = 0 THEN
      UPDATE TA_Tbl_ProcessedData SET Attendance = 'Half Day', FNAttendanceCode = 'Absent', TotalDays = 0.5
      WHERE Employee_Code_Id = p_EmployeeCodeId AND PDate = p_ShiftDate AND Attendance = 'Present' AND FNAttendanceCode = 'Present' AND ANAttendanceCode = 'Present';
    END IF;
  END IF;
END$$

-- Sandwich rule (company setting SandwichAbsent): on an absent day, the weekly offs and holidays since the last day that
-- was neither become absent when that day was absent too.
CREATE PROCEDURE Proc_TA_MarkAbsentForWeekoffHoliday(IN p_Date DATE, IN p_EmployeeCodeId VARCHAR(30), IN p_CompanyId INT)
BEGIN
  DECLARE prev DATE DEFAULT NULL;
  IF (SELECT MAX(SandwichAbsent) FROM TA_Tbl_ShiftSettings WHERE CompanyId = p_CompanyId) = 'True' THEN
    SELECT MAX(PDate) INTO prev FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = p_EmployeeCodeId AND PDate < p_Date
      AND (ProcessFlag <> 1 OR Attendance IS NULL OR Attendance NOT IN ('Weekly Off', 'Holiday'));
    IF prev < DATE_SUB(p_Date, INTERVAL 1 DAY)
       AND (SELECT Attendance FROM TA_Tbl_ProcessedData WHERE Employee_Code_Id = p_EmployeeCodeId AND PDate = prev) = 'Absent' THEN
      UPDATE TA_Tbl_ProcessedData SET Attendance = 'Absent', FNAttendanceCode = 'Absent', ANAttendanceCode = 'Absent'
      WHERE Employee_Code_Id = p_EmployeeCodeId AND PDate > prev AND PDate < p_Date;
    END IF;
  END IF;
END$$

-- No bonus leave rules in this database: nothing to reset or grant.
CREATE PROCEDURE Proc_Ta_ResetBonusLeaveForService(IN p_Employee_Code_Id VARCHAR(30), IN p_Date DATE)
BEGIN
  DO 0;
END$$

CREATE PROCEDURE Proc_Ta_UpdateBonusLeavesForService()
BEGIN
  DO 0;
END$$

DELIMITER ;
