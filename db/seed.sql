-- A small demo company: levels, employees, user groups with one login each, the menu and its rights.

INSERT INTO TA_Tbl_Company (CompanyId, CompanyName) VALUES (1, 'Demo Company');

INSERT INTO TA_Tbl_OrgLevels (LevelId, ParentLevelId, LevelName, CompanyId) VALUES
 (1, 0, 'Demo Company', 1), (2, 1, 'Production', 1), (3, 1, 'Administration', 1), (4, 2, 'Assembly', 1);

INSERT INTO TA_Tbl_Designation (DesignationId, DesignationName) VALUES (1, 'Manager'), (2, 'Operator'), (3, 'Clerk');

-- E004 is a daily wager (800 a day), E005 is not OT eligible. Elena (E005) sanctions the leaves of E001-E003,
-- Asha (E001) those of E004 and E005.
INSERT INTO TA_Tbl_Employee (Employee_Id, Employee_Code_Id, Employee_Name, CompanyId, LevelId, DesignationId, Category, EmployeeType, GradeLevel, Gender, SwipeCard, Email, ReportingTo, DateOfJoining, IsFlexible, OT_Eligible, DailyWage, SanctioningAuthority) VALUES
 (1, 'E001', 'Asha Rao',    1, 3, 1, 'Staff',  'Permanent', 'G1', 'Female', 'C1001', 'asha@demo.local',  NULL, '2020-01-06', 'False', 'True',  NULL, 5),
 (2, 'E002', 'Ben Thomas',  1, 2, 2, 'Worker', 'Permanent', 'G3', 'Male',   'C1002', 'ben@demo.local',   1,    '2021-03-01', 'False', 'True',  NULL, 5),
 (3, 'E003', 'Chitra Nair', 1, 4, 2, 'Worker', 'Permanent', 'G3', 'Female', 'C1003', 'chitra@demo.local', 1,   '2021-07-12', 'False', 'True',  NULL, 5),
 (4, 'E004', 'David Paul',  1, 4, 2, 'Worker', 'Contract',  'G3', 'Male',   'C1004', 'david@demo.local', 1,    '2022-02-14', 'True',  'True',  800,  1),
 (5, 'E005', 'Elena Cruz',  1, 3, 3, 'Staff',  'Permanent', 'G2', 'Female', 'C1005', 'elena@demo.local', 1,    '2022-09-01', 'False', 'False', NULL, 1);

INSERT INTO TA_Tbl_UserGroup (UserGroup_Id, UserGroupName, ReportsBasedOn) VALUES
 (1, 'SuperAdmin', 'Level'), (2, 'Admin', 'Level'), (3, 'Employee', 'False');

INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES
 ('superadmin', 'super123', 1, 1), ('admin', 'admin123', 5, 2), ('employee', 'emp123', 2, 3);

INSERT INTO TA_Tbl_LevelRights (UserGroup_Id, LevelId) VALUES (1, 1), (1, 2), (1, 3), (1, 4), (2, 1), (2, 2), (2, 3), (2, 4), (3, 2);

INSERT INTO TA_Tbl_Pages (PageId, ParentId, ParentIdForSubMenu, DisplayName, Path, Css, SortOrder) VALUES
 (1,   0, NULL, 'Menu_Masters',        '#', 'fa fa-cogs', 1),
 (2,   0, NULL, 'Menu_Transactions',   '#', 'fa fa-exchange', 2),
 (3,   0, NULL, 'Menu_Reports',        '/Reports/ReportsLandingPage.aspx', 'fa fa-file-text', 3),
 (228, 1, NULL, 'Menu_UserGroup',      '/Masters/TA_UI_Master_groupEdit.aspx?gid=2', '', 1),
 (21,  1, NULL, 'Menu_LevelRights',    '/Masters/TA_UI_Master_LevelRights.aspx?gid=2', '', 2),
 (15,  1, NULL, 'Menu_Entrance',       '/Masters/TA_UI_Master_EntranceView.aspx?Entrance_Id=1', '', 3),
 (307, 1, NULL, 'Menu_PolicyConfig',   '/Masters/Policy_Config.aspx', '', 4),
 (201, 1, NULL, 'Menu_ShiftPattern',   '/Masters/TA_UI_Master_ShiftPatternAdd.aspx', '', 5),
 (224, 1, NULL, 'Menu_Terminal',       '/Masters/TA_UI_Master_Terminal.aspx', '', 6),
 (202, 1, NULL, 'Menu_Transportation', '/Master/TA_UI_MasterTransportationMappingMain.aspx', '', 7),
 (286, 1, NULL, 'Menu_Landmarks',      '/Masters/Landmarks.aspx', '', 8),
 (301, 2, NULL, 'Menu_OnDuty',         '/Transactions/TA_UI_Transactions_OnDutyAdd.aspx', '', 1),
 (100, 3, NULL, 'Menu_AttendanceReports', '', '', 1),
 (112, 3, NULL, 'Menu_LeaveReports',   '', '', 2),
 (105, -1, 100, 'Menu_MusterRoll',     '/Reports/TA_UI_Report_EmployeeInOut.aspx', '', 1),
 (37,  -1, 100, 'Menu_ExceptionReports', '/Reports/TA_UI_Report_LateInstance.aspx', '', 2),
 (234, -1, 100, 'Menu_MovementsEntry', '/Reports/TA_UI/XGReportMovementsEntry.aspx', '', 3),
 (44,  -1, 112, 'Menu_LeavePermissionDaily', '/Reports/TA_UI_LeavePermissionDailyReport.aspx', '', 1),
 (82,  -1, 112, 'Menu_LeaveAnalysis',  '/Reports/TA_UI_Report_LeaveAnalysis.aspx', '', 2),
 (70,  -1, 112, 'Menu_YearClosure',    '/Reports/TA_UI_Report_YearClosure.aspx', '', 3);

-- SuperAdmin and Admin may open every page; Employee the reports only.
INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId) SELECT 1, PageId FROM TA_Tbl_Pages;
INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId) SELECT 2, PageId FROM TA_Tbl_Pages;
INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId, addPrv, modifyPrv, deletePrv) VALUES
 (3, 3, 'False', 'False', 'False'), (3, 100, 'False', 'False', 'False'), (3, 105, 'False', 'False', 'False'), (3, 37, 'False', 'False', 'False');

-- Attendance: processing settings, shift, calendar, leaves, permissions and a fortnight of punches
-- (2026-11-02 Mon .. 2026-11-15 Sun) that the service turns into TA_Tbl_ProcessedData rows (ProcessFlag 1), one per
-- employee-day. Nothing here is processed by hand: scripts/service.sh (or the tests' fixture) makes the attendance.
-- Shift 1 'General' 09:00 AM-06:00 PM for everyone, break 01:00-02:00 PM, grace 10 min in and out, 8 h to work,
-- half day from 4 h worked, full day from 7 h. Weekly off Sunday (8th, 15th); additional weekly off the second
-- Saturday (14th); holiday Wednesday 11th. OT from 30 min late exit / 30 min early entry, rounded to the nearest
-- half hour; weekly-off OT x1.5, holiday OT x2. Company OT approval is off, so OT is 'Approved'. Every second late-in
-- day of a month loses its first session; weekly offs/holidays between two absent days are absent (sandwich rule).
-- Expected results (besides on-time days 09:00-18:00 -> Present):
--  E001 (C1001): 03 late in 25 min; 04 early out 30 min; 05 08:30-19:45 OT 135 -> 150 min; 09 leave CL (full day);
--                12 permission 09:00-10:00, in 10:00 -> not late, Present, PermissionHrs 01:00.
--  E002 (C1002): 03 absent; 04 in 09:05 (within grace); 05 late in 40 min; 06 09:00-13:00 half day (FN Present, AN Absent);
--                07 OT 120 min; 08 Sunday worked 10:00-14:00 -> Weekly Off, OffOT 3 h x1.5 = 04:30; 10 in punch only -> Absent;
--                11 holiday worked 09:00-13:00 -> Holiday, HolOT 4 h x2 = 08:00; 12 late in 30 min, his second late-in
--                of the month -> Half Day (FN Absent, AN Present); 13 CL first half + 14:00-18:00 (FN CL, AN Present).
--  E003 (C1003): 04 CL second half + 09:00-13:00 (FN Present, AN CL); 05 on duty 11:00-12:30 between punches -> 8 h worked;
--                07 and 09 absent, so Sunday 08 between them is Absent too (sandwich); 12 absent.
--  E004 (C1004, flexible hours: LateEntry 60, EarlyExit 60 min windows, OT over the 8 h): 02 10:00-19:00 not late;
--                03 10:30-19:30 late in 30 min (after 10:00); 04 08:00-19:30 OT 150 min; 05 09:00-15:00 half day, early out 120 min.
--  E005 (C1005, not OT eligible): 05 09:00-20:00 no OT (HrsExtra 02:00); 06 permission 16:00-18:00, out 16:00 -> not early;
--                10 Comp Off (full day).

INSERT INTO TA_Tbl_ShiftSettings (ShiftSettingId, CompanyId, ProcessFromDate, MonthClosure_EndDate, IsFlexible, FlexibleFlag, HalfDayAttendance, WeekOffOT, HolidayOT, otOption, OTRoundoffEnable, LateExit, EarlyExit, LateEntry, EarlyEntry, LateInsForHalfDay, SandwichAbsent) VALUES
 (1, 1, '2026-11-02', '2026-11-15', 'True', 2, 'True', 1.5, 2, 'ShiftTime', 'True', 30, 60, 60, 30, 2, 'True');

INSERT INTO TA_Tbl_OTRoundOff (ShiftSettingId, FromMins, ToMins, RoundOffMins) VALUES
 (1, 0, 14, 0), (1, 15, 44, 30), (1, 45, 74, 60), (1, 75, 104, 90), (1, 105, 134, 120), (1, 135, 164, 150), (1, 165, 194, 180), (1, 195, 224, 210), (1, 225, 254, 240), (1, 255, 284, 270), (1, 285, 314, 300);

INSERT INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_GraceInTime, Shift_GraceOutTime, Shift_BreakStartTime1, Shift_BreakEndTime1, Shift_WorkHours, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES
 (1, 'General', 1, '09:00 AM', '06:00 PM', '00:10', '00:10', '01:00 PM', '02:00 PM', '08:00', '04:00', '04:00', '02:00 PM', 240, 420);

INSERT INTO TA_Tbl_EmployeeShift (Employee_Id, Shift_Id, FromDate, WeeklyOff1) VALUES
 (1, 1, '2026-01-01', 'Sunday'), (2, 1, '2026-01-01', 'Sunday'), (3, 1, '2026-01-01', 'Sunday'), (4, 1, '2026-01-01', 'Sunday'), (5, 1, '2026-01-01', 'Sunday');

INSERT INTO TA_Tbl_AdditionalWeekOff (LevelId, Addl_WeekOff_Day, Addl_WeekOff_Week) VALUES (1, 'Saturday', 'Second Week');

INSERT INTO TA_Tbl_Holiday (CompanyId, LevelId, HolidayDate, HolidayName) VALUES (1, NULL, '2026-11-11', 'Foundation Day');

INSERT INTO TA_Tbl_YearSettings (YearSettings_Id, CompanyId, YearName, FromDate, ToDate, RetrictedHolidays) VALUES (1, 1, '2026', '2026-01-01', '2026-12-31', 3);

INSERT INTO TA_Tbl_LeaveType (LeaveType_Id, LeaveType, LeaveTypeName, Type, IsEncashable) VALUES
 (1, 'CL', 'Casual Leave', 'Leave', 'False'), (2, 'SL', 'Sick Leave', 'Leave', 'False'), (3, 'EL', 'Earned Leave', 'Leave', 'True'),
 (4, 'RH', 'Restricted Holiday', 'Restricted Holiday', 'False'), (5, 'CO', 'Comp Off', 'Comp Off', 'False');

-- Applied: E001's CL a week ahead (planned), E002's on its day (with intimation), E003's the day after (without intimation),
-- E005's comp off ahead; E005's permission on its day (unplanned).
INSERT INTO TA_Tbl_LeaveApplication (Employee_Id, LeaveType_Id, Leave_FromDate, Leave_ToDate, Leave_SessionFrom, Leave_SessionTo, Reason, AppliedDate) VALUES
 (1, 1, '2026-11-09', '2026-11-09', 'First half', 'Second half', 'Family function', '2026-11-02'),
 (2, 1, '2026-11-13', '2026-11-13', 'First half', 'First half', 'Bank work', '2026-11-13'),
 (3, 1, '2026-11-04', '2026-11-04', 'Second half', 'Second half', 'Doctor visit', '2026-11-05'),
 (5, 5, '2026-11-10', '2026-11-10', 'First half', 'Second half', 'Weekend work', '2026-11-06');

INSERT INTO TA_Tbl_Permission (Employee_Code_Id, Permission_Date, Permission_FromTime, Permission_ToTime, No_Of_Hours, Reason, AppliedDate) VALUES
 ('E001', '2026-11-12', '09:00', '10:00', '01:00', 'School visit', NULL),
 ('E005', '2026-11-06', '16:00', '18:00', '02:00', 'Personal', '2026-11-06');

INSERT INTO TA_Tbl_ClockDetails (Clk_EmpId, Clk_Date, Clk_InDate, Clk_InTime, Clk_OutDate, Clk_OutTime, Clk_InPunchType, Clk_OutPunchType, Clk_TerminalId) VALUES
 ('C1001', '2026-11-02', '2026-11-02', '08:55', '2026-11-02', '18:05', 'In', 'Out', 1),
 ('C1001', '2026-11-03', '2026-11-03', '09:25', '2026-11-03', '18:00', 'In', 'Out', 1),
 ('C1001', '2026-11-04', '2026-11-04', '09:00', '2026-11-04', '17:30', 'In', 'Out', 1),
 ('C1001', '2026-11-05', '2026-11-05', '08:30', '2026-11-05', '19:45', 'In', 'Out', 1),
 ('C1001', '2026-11-06', '2026-11-06', '09:00', '2026-11-06', '18:00', 'In', 'Out', 1),
 ('C1001', '2026-11-07', '2026-11-07', '09:00', '2026-11-07', '18:00', 'In', 'Out', 1),
 ('C1001', '2026-11-10', '2026-11-10', '09:00', '2026-11-10', '18:00', 'In', 'Out', 1),
 ('C1001', '2026-11-12', '2026-11-12', '10:00', '2026-11-12', '18:00', 'In', 'Out', 1),
 ('C1001', '2026-11-13', '2026-11-13', '09:00', '2026-11-13', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-02', '2026-11-02', '09:00', '2026-11-02', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-04', '2026-11-04', '09:05', '2026-11-04', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-05', '2026-11-05', '09:40', '2026-11-05', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-06', '2026-11-06', '09:00', '2026-11-06', '13:00', 'In', 'Out', 1),
 ('C1002', '2026-11-07', '2026-11-07', '09:00', '2026-11-07', '20:00', 'In', 'Out', 1),
 ('C1002', '2026-11-08', '2026-11-08', '10:00', '2026-11-08', '14:00', 'In', 'Out', 1),
 ('C1002', '2026-11-09', '2026-11-09', '09:00', '2026-11-09', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-10', '2026-11-10', '09:00', NULL, NULL, 'In', NULL, 1),
 ('C1002', '2026-11-11', '2026-11-11', '09:00', '2026-11-11', '13:00', 'In', 'Out', 1),
 ('C1002', '2026-11-12', '2026-11-12', '09:30', '2026-11-12', '18:00', 'In', 'Out', 1),
 ('C1002', '2026-11-13', '2026-11-13', '14:00', '2026-11-13', '18:00', 'In', 'Out', 1),
 ('C1003', '2026-11-02', '2026-11-02', '09:00', '2026-11-02', '18:00', 'In', 'Out', 1),
 ('C1003', '2026-11-03', '2026-11-03', '09:00', '2026-11-03', '18:00', 'In', 'Out', 1),
 ('C1003', '2026-11-04', '2026-11-04', '09:00', '2026-11-04', '13:00', 'In', 'Out', 1),
 ('C1003', '2026-11-05', '2026-11-05', '09:00', '2026-11-05', '11:00', 'In', 'In Duty', 1),
 ('C1003', '2026-11-05', '2026-11-05', '12:30', '2026-11-05', '18:00', 'Out Duty', 'Out', 1),
 ('C1003', '2026-11-06', '2026-11-06', '09:00', '2026-11-06', '18:00', 'In', 'Out', 1),
 ('C1003', '2026-11-10', '2026-11-10', '09:00', '2026-11-10', '18:00', 'In', 'Out', 1),
 ('C1003', '2026-11-13', '2026-11-13', '09:00', '2026-11-13', '18:00', 'In', 'Out', 1),
 ('C1004', '2026-11-02', '2026-11-02', '10:00', '2026-11-02', '19:00', 'In', 'Out', 1),
 ('C1004', '2026-11-03', '2026-11-03', '10:30', '2026-11-03', '19:30', 'In', 'Out', 1),
 ('C1004', '2026-11-04', '2026-11-04', '08:00', '2026-11-04', '19:30', 'In', 'Out', 1),
 ('C1004', '2026-11-05', '2026-11-05', '09:00', '2026-11-05', '15:00', 'In', 'Out', 1),
 ('C1004', '2026-11-06', '2026-11-06', '09:00', '2026-11-06', '18:00', 'In', 'Out', 1),
 ('C1004', '2026-11-07', '2026-11-07', '09:00', '2026-11-07', '18:00', 'In', 'Out', 1),
 ('C1004', '2026-11-09', '2026-11-09', '09:00', '2026-11-09', '18:00', 'In', 'Out', 1),
 ('C1004', '2026-11-10', '2026-11-10', '09:30', '2026-11-10', '17:30', 'In', 'Out', 1),
 ('C1004', '2026-11-12', '2026-11-12', '09:00', '2026-11-12', '18:00', 'In', 'Out', 1),
 ('C1004', '2026-11-13', '2026-11-13', '09:00', '2026-11-13', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-02', '2026-11-02', '09:00', '2026-11-02', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-03', '2026-11-03', '09:00', '2026-11-03', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-04', '2026-11-04', '09:00', '2026-11-04', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-05', '2026-11-05', '09:00', '2026-11-05', '20:00', 'In', 'Out', 1),
 ('C1005', '2026-11-06', '2026-11-06', '09:00', '2026-11-06', '16:00', 'In', 'Out', 1),
 ('C1005', '2026-11-07', '2026-11-07', '09:00', '2026-11-07', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-09', '2026-11-09', '09:00', '2026-11-09', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-12', '2026-11-12', '09:00', '2026-11-12', '18:00', 'In', 'Out', 1),
 ('C1005', '2026-11-13', '2026-11-13', '09:00', '2026-11-13', '18:00', 'In', 'Out', 1);

-- Shifts 2 and 3 for the shift patterns; leave policies, Ben's (probation, then permanent) and Chitra's.
INSERT INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_WorkHours, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES
 (2, 'Morning', 1, '06:00 AM', '02:00 PM', '08:00', '04:00', '04:00', '10:00 AM', 240, 420), (3, 'Night', 1, '10:00 PM', '06:00 AM', '08:00', '04:00', '04:00', '02:00 AM', 240, 420);
INSERT INTO TA_Tbl_LeavePolicy (LeavePolicyId, PolicyName, CompanyId) VALUES (1, 'Probation Policy', 1), (2, 'Permanent Policy', 1);
INSERT INTO TA_Tbl_LeavePolicyDetails (LeavePolicyId, LeaveType_Id, No_Of_Days) VALUES (1, 1, 6), (1, 2, 4), (2, 1, 12), (2, 2, 10);
INSERT INTO TA_Tbl_Emp_LeavePolicy (Employee_Id, LeavePolicyId, FromDate, ToDate) VALUES
 (2, 1, '2021-03-01', '2021-08-31'), (2, 2, '2021-09-01', '2099-12-31'), (3, 2, '2021-07-12', '2099-12-31');

-- Terminals: the BioStar data type points at this database (Data Source=127.0.0.1;Initial Catalog=timecheck;..., encrypted),
-- whose table TB_READER stands in for the BioStar server's devices. Terminal 1 is mapped to entrance 1; terminal 3 is deleted.
INSERT INTO TA_Tbl_TerminalDatatype (TerminalDatatypeId, DataTypeName, FileType, BrandId, ConnectionString) VALUES
 (1, 'Text File', 'Text', 1, NULL), (2, 'BioStar', 'RDBMS', 3, 'iRSTVklsGVi1W42W8aWA8DhTQ4pl4ljnzgOLaGfkt+x47x31qw04+mQIxA7RFRjubHu2KYi5WKZXmOGpuq7+z+dAvb6iksfybgmbZPwuCekENOoZ2TYXCt3SiSN4VyS4');
INSERT INTO TA_Tbl_Terminal (Terminal_Id, Terminal_ReaderID, Terminal_Name, Terminal_Desc, TerminalDatatypeId, IsDeleted) VALUES
 (1, 'T01', 'Main Gate In', 'Main gate entry reader', 1, 'False'), (2, 'T02', 'Main Gate Out', 'Main gate exit reader', 1, 'False'),
 (3, 'T03', 'Canteen', 'Canteen reader', 1, 'True');
INSERT INTO TA_Tbl_EntranceTerminal (Entrance_Id, Terminal_Id, Direction) VALUES (1, 1, 'In');
INSERT INTO TB_READER (nReaderIdn, sName) VALUES (540001, 'BioStation Lobby'), (540002, 'BioEntry Store'), (540003, 'BioEntry Lab'), (540004, 'BioLite Parking');

INSERT INTO TA_Tbl_GeoLocation (id, Options, LocationName, Radius, Description, Address, City, State, Country, latitude, longitude) VALUES
 (1, 'Street Address', 'Head Office', 100, 'Main office', '12 Park Street', 'Chennai', 'Tamil Nadu', 'India', '13.0827', '80.2707'),
 (2, 'Map Coordinates', 'Warehouse', 200, 'Storage yard', '', '', '', '', '13.0674', '80.2376'),
 (3, 'Map Coordinates', 'Branch', 150, 'Branch office', '', '', '', '', '12.9716', '77.5946');
INSERT INTO TA_Tbl_GeoFencing (FencingId, Fencing_Name, CompanyId) VALUES (1, 'Campus', 1);
INSERT INTO TA_Tbl_GeoFencingLandmark (FencingId, LandmarkId) VALUES (1, 1), (1, 2);
-- Rights rows for the page ids that the terminal (10) and landmark (18) pages check besides their menu ids.
INSERT INTO TA_Tbl_UserRights (UserGroup_Id, PageId) VALUES (1, 10), (2, 10), (1, 18), (2, 18);

-- Depth names, the entrance (used by a room) that terminal 1 is mapped to, the policy configuration row.
INSERT INTO TA_Tbl_LevelNames (LevelNo, LevelName) VALUES (1, 'Company'), (2, 'Department'), (3, 'Section');

INSERT INTO TA_Tbl_Entrance (Entrance_Id, Entrance_Name, Entrance_Description, LevelId, NoOfInTerminals, NoOfOutTerminals) VALUES
 (1, 'Main Gate', 'Front entrance of the plant', 1, 1, 0);

INSERT INTO TA_Tbl_Room (Room_Name, Entrance_Id) VALUES ('Reception', 1);

INSERT INTO TA_Tbl_PolicyConfig (Id, Daily_Rrd, Daily_Hrs, Day_Rqrd, Day_Value, ApproFolderPath, EmpAPI1, userName, password, DataProcessDate) VALUES
 (1, 'True', 480, 'True', 2, '/tmp', 'http://127.0.0.1/api/employees', 'api', 'api123', '2026-01-01');

-- Three restricted holidays of the leave year (Chitra took the first), earned leave balances, Ben's encashment.
INSERT INTO TA_Tbl_RestrictedHoliday (Holiday_Id, HolidayName, Holiday_FromDate, Holiday_ToDate, YearSettings_Id) VALUES
 (1, 'Pongal', '2026-01-14', '2026-01-14', 1), (2, 'Ugadi', '2026-03-19', '2026-03-19', 1), (3, 'Deepavali', '2026-11-08', '2026-11-08', 1);
INSERT INTO TA_Tbl_LeaveApplication (Employee_Id, LeaveType_Id, YearSettings_Id, Leave_FromDate, Leave_ToDate, NoOfDays, RestrictedHoliday_Id, Reason, Status) VALUES
 (3, 4, 1, '2026-01-14', '2026-01-14', 1, 1, 'Pongal', 'Approved');
INSERT INTO TA_Tbl_YearClosure (Employee_Id, LeaveType_Id, YearSettings_Id, OpeningBalance, LeavesTaken, EncashedDays, RemainingNoOfLeaves) VALUES
 (1, 3, 1, 15, 2, 0, 13), (2, 3, 1, 15, 2, 3, 10), (3, 3, 1, 15, 0, 0, 15), (4, 3, 1, 15, 1, 0, 14), (5, 3, 1, 15, 0, 0, 15);
INSERT INTO TA_Tbl_Encashment (Encashment_Id, Employee_Id, LeaveType_Id, YearSettings_Id, NoOfDays, Reason, AppliedDate) VALUES
 (1, 2, 3, 1, 3, 'Year-end encashment', '2026-11-30');

-- A late-entry e-mail schedule of the whole company, as the late/early report's schedule dialog writes it.
INSERT INTO TA_Tbl_EmailSchedule (ScheduleId, displayName, ReportType, Filters, CompanyId, EmailTo) VALUES
 (1, 'Report_Late_Entry', 'LateEntry', '@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@shift=0,@EmployeeName=,@LevelID=0,@EmployeeCategory=0,@EmployeeType=0,@UserGroupName=SuperAdmin,@GradeLevel=G1,@EmpSwipeCard=,@ParentId=1,@DesignationID=0,@ExportType=1,@MINExceptionHOURS=,@Gender=Both,@EmpAutoId=0', 1, 'asha@demo.local');

-- Report filters: the categories and types the employees have.
INSERT INTO TA_Tbl_Category (CategoryId, CategoryName) VALUES (1, 'Staff'), (2, 'Worker');
INSERT INTO TA_Tbl_EmployeeType (TypeId, TypeName) VALUES (1, 'Permanent'), (2, 'Contract');

-- The late-in reason e-mail to the approver.
INSERT INTO TA_Tbl_EmailScripts (ScriptName, ScriptText) VALUES ('Late IN Reason Approval',
 '<html><body><h3><<lblEmailNotificationapplicationform>></h3><table><tr><td><<lblemployeeid>></td><td><<employeeid>></td></tr><tr><td><<lblemployeename>></td><td><<employeename>></td></tr><tr><td><<lblDepartmentname>></td><td><<departmentname>></td></tr><tr><td><<lblShiftdate>></td><td><<Shiftdate>></td></tr><tr><td><<lblPunchtime>></td><td><<punchtime>></td></tr><tr><td><<lblhours>></td><td><<hours>></td></tr><tr><td><<lblReason>></td><td><<Reason>></td></tr></table><p><a href="<<LinkData>>">Open</a></p></body></html>');

-- Temporary shift: E005 on Morning 2026-11-16..18. Manual entries, documents, audit rows, one closed month with payroll lines
-- of E001, E002 and E004. E003 and E005 have a pending manual entry / no payroll. A note of November for the leave analysis.
INSERT INTO TA_Tbl_TempShift (Employee_Id, Shift_Id, FromDate, ToDate) VALUES (5, 2, '2026-11-16', '2026-11-18');
INSERT INTO TA_Tbl_ManualTimeEntry (Employee_Id, EntryDate, InTime, OutTime, Reason, Status) VALUES
 (2, '2026-11-10', '09:00', '18:00', 'Forgot to punch out', 'Approved'),
 (3, '2026-11-12', '09:00', '18:00', 'Card left at home', 'Pending');
INSERT INTO TA_Tbl_EmployeeDocument (Employee_Id, DocumentName, DocumentNo, IssueDate, ExpiryDate) VALUES
 (1, 'Passport', 'P1234567', '2016-11-20', '2026-11-20'), (4, 'Work Permit', 'WP-4411', '2025-12-05', '2026-12-05'),
 (2, 'Visa', 'V-99881', '2025-06-30', '2027-06-30');
INSERT INTO TA_Tbl_AuditTrail (AuditDate, TableDescription, Operation, Description, UserName) VALUES
 ('2026-11-03 10:15:00', 'Employee', 'Update', 'E004 David Paul: flexible hours set', 'admin'),
 ('2026-11-09 16:40:00', 'Shift', 'Insert', 'Shift Morning added', 'superadmin');
INSERT INTO TA_Tbl_MonthClosure (MonthClosure_Id, CompanyId, MonthName, FromDate, ToDate) VALUES (1, 1, 'November 2026', '2026-11-01', '2026-11-30');
INSERT INTO TA_Tbl_PayrollLine (MonthClosure_Id, Employee_Id, Component, ComponentType, Amount) VALUES
 (1, 1, 'Basic', 'Earning', 52000), (1, 1, 'HRA', 'Earning', 20800), (1, 1, 'PF', 'Deduction', 6240),
 (1, 2, 'Basic', 'Earning', 24000), (1, 2, 'HRA', 'Earning', 9600), (1, 2, 'PF', 'Deduction', 2880),
 (1, 4, 'Wages', 'Earning', 8000), (1, 4, 'Late penalty', 'Deduction', 150);
INSERT INTO TA_Tbl_LeaveAnalysisNotes (EntryDate, Notes, CreatedBy) VALUES ('2026-11-11', 'Foundation Day holiday', 1);
