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

-- Issue 7 (masters M1-M8): names of the organisation's depths, entrances with their In/Out terminals, rooms entered
-- through an entrance (an entrance in use), the policy configuration row.
CREATE TABLE TA_Tbl_LevelNames (
  LevelNo INT PRIMARY KEY,
  LevelName VARCHAR(50) NOT NULL
);

CREATE TABLE TA_Tbl_Entrance (
  Entrance_Id INT AUTO_INCREMENT PRIMARY KEY,
  Entrance_Name VARCHAR(100) NOT NULL,
  Entrance_Description VARCHAR(200) NULL,
  LevelId INT NOT NULL,
  NoOfInTerminals INT NOT NULL DEFAULT 0,
  NoOfOutTerminals INT NOT NULL DEFAULT 0,
  IsDeleted TINYINT NOT NULL DEFAULT 0,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL
);

-- Terminals and their entrances: the same tables as the terminal page's (M11; IF NOT EXISTS: at a merge M11's block goes first),
-- with the entrance's order of its terminals and the reader chosen for each.
CREATE TABLE IF NOT EXISTS TA_Tbl_Terminal (
  Terminal_Id INT AUTO_INCREMENT PRIMARY KEY,
  Terminal_ReaderID VARCHAR(30) NOT NULL,
  Terminal_Name VARCHAR(100) NOT NULL,
  Terminal_Desc VARCHAR(200) NULL,
  TerminalDatatypeId INT NULL,
  IsDeleted VARCHAR(5) NOT NULL DEFAULT 'False',
  CreatedBy INT NULL,
  CreatedDate DATETIME NULL,
  ModifiedBy INT NULL,
  ModifiedDate DATETIME NULL
);

CREATE TABLE IF NOT EXISTS TA_Tbl_EntranceTerminal (
  Entrance_Id INT NOT NULL,
  Terminal_Id INT NOT NULL,
  Direction VARCHAR(5) NOT NULL,
  PRIMARY KEY (Entrance_Id, Terminal_Id)
);
ALTER TABLE TA_Tbl_EntranceTerminal ADD COLUMN IF NOT EXISTS SlNo INT NOT NULL DEFAULT 1, ADD COLUMN IF NOT EXISTS Reader_Id INT NOT NULL DEFAULT 1;

CREATE TABLE TA_Tbl_Room (
  Room_Id INT AUTO_INCREMENT PRIMARY KEY,
  Room_Name VARCHAR(100) NOT NULL,
  Entrance_Id INT NOT NULL
);

CREATE TABLE TA_Tbl_PolicyConfig (
  Id INT PRIMARY KEY,
  Daily_Rrd VARCHAR(5) NOT NULL DEFAULT 'False',
  Daily_Hrs INT NOT NULL DEFAULT 0,
  Day_Rqrd VARCHAR(5) NOT NULL DEFAULT 'False',
  Day_Value INT NOT NULL DEFAULT 0,
  Weekly_Rqrd VARCHAR(5) NOT NULL DEFAULT 'False',
  Weekly_Hrs INT NOT NULL DEFAULT 0,
  Quarterly_Rqrd VARCHAR(5) NOT NULL DEFAULT 'False',
  Quarterly_Hrs INT NOT NULL DEFAULT 0,
  Cont_Absent VARCHAR(5) NOT NULL DEFAULT 'False',
  Cont_Value INT NOT NULL DEFAULT 0,
  ApproFolderPath VARCHAR(300) NULL,
  EmpAPI1 VARCHAR(300) NULL,
  EmpAPI2 VARCHAR(300) NULL,
  EmpAPI3 VARCHAR(300) NULL,
  BlockAPI VARCHAR(300) NULL,
  LogDownloadAPI VARCHAR(300) NULL,
  userName VARCHAR(100) NULL,
  password VARCHAR(100) NULL,
  DataProcessDate DATE NULL,
  ModifiedBy INT NULL,
  ModifiedOn DATETIME NULL
);
