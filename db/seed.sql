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

-- issue 10: report viewer. A late-entry schedule of the whole company, as the late/early report's schedule dialog writes it.
INSERT INTO TA_Tbl_EmailSchedule (ScheduleId, displayName, ReportType, Filters, CompanyId, EmailTo) VALUES
 (1, 'Report_Late_Entry', 'LateEntry', '@FromDate= Duration_From ,@ToDate= Duration_To ,@EmployeeID=,@shift=0,@EmployeeName=,@LevelID=0,@EmployeeCategory=0,@EmployeeType=0,@UserGroupName=SuperAdmin,@GradeLevel=G1,@EmpSwipeCard=,@ParentId=1,@DesignationID=0,@ExportType=1,@MINExceptionHOURS=,@Gender=Both,@EmpAutoId=0', 1, 'asha@demo.local');
-- A SuperAdmin login of its own for the viewer's tests, so that their logins don't end other tests' sessions.
INSERT INTO TA_Tbl_Users (LoginId, Password, Employee_Id, UserGroup_Id) VALUES ('viewer', 'viewer123', 1, 1);
