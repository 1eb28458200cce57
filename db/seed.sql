-- A small demo company: levels, employees, user groups with one login each, the menu and its rights.

INSERT INTO TA_Tbl_Company (CompanyId, CompanyName) VALUES (1, 'Demo Company');

INSERT INTO TA_Tbl_OrgLevels (LevelId, ParentLevelId, LevelName, CompanyId) VALUES
 (1, 0, 'Demo Company', 1), (2, 1, 'Production', 1), (3, 1, 'Administration', 1), (4, 2, 'Assembly', 1);

INSERT INTO TA_Tbl_Designation (DesignationId, DesignationName) VALUES (1, 'Manager'), (2, 'Operator'), (3, 'Clerk');

INSERT INTO TA_Tbl_Employee (Employee_Id, Employee_Code_Id, Employee_Name, CompanyId, LevelId, DesignationId, Category, EmployeeType, GradeLevel, Gender, SwipeCard, Email, ReportingTo, DateOfJoining, IsFlexible) VALUES
 (1, 'E001', 'Asha Rao',    1, 3, 1, 'Staff',  'Permanent', 'G1', 'Female', 'C1001', 'asha@demo.local',  NULL, '2020-01-06', 'False'),
 (2, 'E002', 'Ben Thomas',  1, 2, 2, 'Worker', 'Permanent', 'G3', 'Male',   'C1002', 'ben@demo.local',   1,    '2021-03-01', 'False'),
 (3, 'E003', 'Chitra Nair', 1, 4, 2, 'Worker', 'Permanent', 'G3', 'Female', 'C1003', 'chitra@demo.local', 1,   '2021-07-12', 'False'),
 (4, 'E004', 'David Paul',  1, 4, 2, 'Worker', 'Contract',  'G3', 'Male',   'C1004', 'david@demo.local', 1,    '2022-02-14', 'True'),
 (5, 'E005', 'Elena Cruz',  1, 3, 3, 'Staff',  'Permanent', 'G2', 'Female', 'C1005', 'elena@demo.local', 1,    '2022-09-01', 'False');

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

-- issue 8 (masters M9-M12, M14, M15) -----------------------------------------------------------
-- Shift 1 and leave types 1, 2 as issues 4, 5 seed them (IGNORE: present once merged); shifts 2 and 3 for the patterns.
INSERT IGNORE INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_GraceInTime, Shift_GraceOutTime, Shift_BreakStartTime1, Shift_BreakEndTime1, Shift_WorkHours, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES
 (1, 'General', 1, '09:00 AM', '06:00 PM', '00:10', '00:10', '01:00 PM', '02:00 PM', '08:00', '04:00', '04:00', '02:00 PM', 240, 420);
INSERT IGNORE INTO TA_Tbl_Shift (Shift_Id, Shift_Name, CompanyId, Shift_StartTime, Shift_EndTime, Shift_WorkHours, Shift_FirstHalfWorkingHours, Shift_SecondHalfWorkingHours, Shift_SecondHalfStartTime, Shift_HalfDayMins, Shift_FullDayMins) VALUES
 (2, 'Morning', 1, '06:00 AM', '02:00 PM', '08:00', '04:00', '04:00', '10:00 AM', 240, 420), (3, 'Night', 1, '10:00 PM', '06:00 AM', '08:00', '04:00', '04:00', '02:00 AM', 240, 420);
INSERT IGNORE INTO TA_Tbl_LeaveType (LeaveType_Id, LeaveTypeName) VALUES (1, 'Casual Leave'), (2, 'Sick Leave');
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
-- A second Admin and SuperAdmin login for the tests of issue 8 (a login's second session ends its first one, and other tests use admin).
INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES ('admin8', 'admin123', 5, 2), ('super8', 'super123', 1, 1);
