-- Schema of the time-and-attendance database (MariaDB standing in for the SQL Server the code was written for).
-- Loaded in order: schema.sql, procedures.sql, seed.sql.

CREATE TABLE TA_Tbl_Company (
  CompanyId INT AUTO_INCREMENT PRIMARY KEY,
  CompanyName VARCHAR(100) NOT NULL,
  OverTimeApproval VARCHAR(5) NOT NULL DEFAULT 'False',
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE TA_Tbl_OrgLevels (
  LevelId INT AUTO_INCREMENT PRIMARY KEY,
  ParentLevelId INT NOT NULL DEFAULT 0,
  LevelName VARCHAR(100) NOT NULL,
  CompanyId INT NOT NULL
);

CREATE TABLE TA_Tbl_Designation (
  DesignationId INT AUTO_INCREMENT PRIMARY KEY,
  DesignationName VARCHAR(100) NOT NULL
);

CREATE TABLE TA_Tbl_Employee (
  Employee_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Code_Id VARCHAR(30) NOT NULL UNIQUE,
  Employee_Name VARCHAR(100) NOT NULL,
  CompanyId INT NOT NULL,
  LevelId INT NOT NULL,
  DesignationId INT NULL,
  Category VARCHAR(50) NULL,
  EmployeeType VARCHAR(50) NULL,
  GradeLevel VARCHAR(20) NULL,
  Gender VARCHAR(10) NULL,
  SwipeCard VARCHAR(30) NULL,
  Email VARCHAR(100) NULL,
  ReportingTo INT NULL,
  DateOfJoining DATE NULL,
  IsFlexible VARCHAR(5) NOT NULL DEFAULT 'False',
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE TA_Tbl_UserGroup (
  UserGroup_Id INT AUTO_INCREMENT PRIMARY KEY,
  UserGroupName VARCHAR(50) NOT NULL,
  ReportsBasedOn VARCHAR(20) NOT NULL DEFAULT 'Level',
  IndividualUsers VARCHAR(5) NOT NULL DEFAULT 'False',
  SpecialRights VARCHAR(5) NOT NULL DEFAULT 'False',
  PastLeaveApproval VARCHAR(5) NOT NULL DEFAULT 'False'
);

CREATE TABLE TA_Tbl_Users (
  User_Id INT AUTO_INCREMENT PRIMARY KEY,
  LoginId VARCHAR(50) NOT NULL UNIQUE,
  Password VARCHAR(100) NOT NULL,
  Employee_Id INT NOT NULL,
  UserGroup_Id INT NOT NULL,
  LastLogin DATETIME NULL,
  LastLogout DATETIME NULL
);

-- Menu: top entries have ParentId 0; report pages under a sub-menu have ParentIdForSubMenu set and ParentId -1.
CREATE TABLE TA_Tbl_Pages (
  PageId INT PRIMARY KEY,
  ParentId INT NOT NULL DEFAULT 0,
  ParentIdForSubMenu INT NULL,
  DisplayName VARCHAR(100) NOT NULL,
  Path VARCHAR(200) NOT NULL DEFAULT '',
  Css VARCHAR(50) NOT NULL DEFAULT '',
  SortOrder INT NOT NULL DEFAULT 0,
  DemoType VARCHAR(20) NOT NULL DEFAULT ''
);

CREATE TABLE TA_Tbl_UserRights (
  UserGroup_Id INT NOT NULL,
  PageId INT NOT NULL,
  addPrv VARCHAR(5) NOT NULL DEFAULT 'True',
  viewPrv VARCHAR(5) NOT NULL DEFAULT 'True',
  modifyPrv VARCHAR(5) NOT NULL DEFAULT 'True',
  deletePrv VARCHAR(5) NOT NULL DEFAULT 'True',
  PRIMARY KEY (UserGroup_Id, PageId)
);

CREATE TABLE TA_Tbl_LIC_Details (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  PackageVersion VARCHAR(500) NULL,
  PageIds VARCHAR(2000) NULL
);

-- The organisation levels a user group may see (Masters/TA_UI_Master_LevelRights.aspx).
CREATE TABLE TA_Tbl_LevelRights (
  UserGroup_Id INT NOT NULL,
  LevelId INT NOT NULL,
  PRIMARY KEY (UserGroup_Id, LevelId)
);

-- Punches: one row a pair of in and out swipes (Clk_EmpId is the swipe card); on-duty entries are 'In Duty'/'Out Duty' punches.
CREATE TABLE TA_Tbl_ClockDetails (
  Clk_Id INT AUTO_INCREMENT PRIMARY KEY,
  Clk_EmpId VARCHAR(30) NOT NULL,
  Clk_Date DATE NOT NULL,
  Clk_InDate DATE NULL,
  Clk_InTime VARCHAR(8) NULL,
  Clk_OutDate DATE NULL,
  Clk_OutTime VARCHAR(8) NULL,
  Clk_InPunchType VARCHAR(20) NULL,
  Clk_OutPunchType VARCHAR(20) NULL,
  Clk_TerminalId INT NULL,
  Reason VARCHAR(200) NULL,
  IsVoid TINYINT NOT NULL DEFAULT 0,
  KEY (Clk_EmpId, Clk_Date)
);

-- Attendance: one row an employee-day, filled by the service (TimeCheckDataProcessService).
CREATE TABLE TA_Tbl_ProcessedData (
  Process_Rec_ID INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  Employee_Code_Id VARCHAR(30) NOT NULL,
  PDate DATE NOT NULL,
  CompanyId INT NULL,
  LevelId INT NULL,
  Shift_Id INT NULL,
  Shift_StartTime VARCHAR(8) NULL,
  Shift_EndTime VARCHAR(8) NULL,
  ProcessFlag TINYINT NOT NULL DEFAULT 0,
  Attendance VARCHAR(30) NULL,
  FNAttendanceCode VARCHAR(10) NULL,
  ANAttendanceCode VARCHAR(10) NULL,
  LeaveCode VARCHAR(20) NULL,
  TotalDays DECIMAL(5,2) NULL,
  Indate DATE NULL,
  Inpunch DATETIME NULL,
  InTime VARCHAR(8) NULL,
  Outdate DATE NULL,
  Outpunch DATETIME NULL,
  OutTime VARCHAR(8) NULL,
  LateIn VARCHAR(8) NULL,
  LateInMins INT NULL,
  EarlyOut VARCHAR(8) NULL,
  EarlyOutMins INT NULL,
  EarlyEntry VARCHAR(8) NULL,
  LateExit VARCHAR(8) NULL,
  HrsWork VARCHAR(8) NULL,
  WorkHrs VARCHAR(8) NULL,
  WorkHoursInMins INT NULL,
  HoursWorkInMins INT NULL,
  HrsLess VARCHAR(8) NULL,
  LessHoursInMins INT NULL,
  HrsExtra VARCHAR(8) NULL,
  ExtraMins INT NULL,
  HrsOT VARCHAR(8) NULL,
  OtMins INT NULL,
  OvertimeStatus VARCHAR(20) NULL,
  NormOT VARCHAR(8) NULL,
  OffOT VARCHAR(8) NULL,
  HolOT VARCHAR(8) NULL,
  BreakHrs VARCHAR(8) NULL,
  BreakHrsInMins INT NULL,
  LunchHrs VARCHAR(8) NULL,
  LunchHrsInMins INT NULL,
  PermissionHrs VARCHAR(8) NULL,
  PermissionHrsInMins INT NULL,
  Status VARCHAR(30) NULL,
  YearSettingId INT NULL,
  UNIQUE KEY (Employee_Id, PDate)
);

-- issue 10: report viewer. E-mail schedules of reports: the report (as the viewer's dispatcher names it), its type,
-- the filters as the schedule dialogs write them ("@Name=value,..."; " Duration_From "/" Duration_To " stand for the run's dates).
CREATE TABLE TA_Tbl_EmailSchedule (
  ScheduleId INT AUTO_INCREMENT PRIMARY KEY,
  displayName VARCHAR(100) NOT NULL,
  ReportType VARCHAR(30) NULL,
  Filters VARCHAR(4000) NOT NULL DEFAULT '',
  CompanyId INT NOT NULL DEFAULT 0,
  EmailTo VARCHAR(200) NULL
);
