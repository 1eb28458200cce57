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

-- issue 8 (masters M9-M12, M14, M15) -----------------------------------------------------------
-- Copies (IF NOT EXISTS, one line each) of the service's tables TA_Tbl_Shift and TA_Tbl_LeaveType (issues 4, 5), which
-- this issue reads: when merged after the service's block they are skipped; drop them then.
CREATE TABLE IF NOT EXISTS TA_Tbl_Shift (Shift_Id INT AUTO_INCREMENT PRIMARY KEY, Shift_Name VARCHAR(50) NOT NULL, CompanyId INT NOT NULL, Shift_StartTime VARCHAR(8) NOT NULL, Shift_EndTime VARCHAR(8) NOT NULL, Shift_GraceInTime VARCHAR(5) NOT NULL DEFAULT '00:00', Shift_GraceOutTime VARCHAR(5) NOT NULL DEFAULT '00:00', Shift_BreakStartTime1 VARCHAR(8) NULL, Shift_BreakEndTime1 VARCHAR(8) NULL, Shift_BreakStartTime2 VARCHAR(8) NULL, Shift_BreakEndTime2 VARCHAR(8) NULL, Shift_BreakStartTime3 VARCHAR(8) NULL, Shift_BreakEndTime3 VARCHAR(8) NULL, `24HrsShift` VARCHAR(5) NOT NULL DEFAULT 'False', Shift_WorkHours VARCHAR(5) NOT NULL, Shift_FirstHalfWorkingHours VARCHAR(5) NOT NULL, Shift_SecondHalfWorkingHours VARCHAR(5) NOT NULL, Shift_SecondHalfStartTime VARCHAR(8) NOT NULL, Shift_HalfDayMins INT NOT NULL, Shift_FullDayMins INT NOT NULL);
CREATE TABLE IF NOT EXISTS TA_Tbl_LeaveType (LeaveType_Id INT AUTO_INCREMENT PRIMARY KEY, LeaveTypeName VARCHAR(50) NOT NULL, LeaveCode VARCHAR(10) NOT NULL, Type VARCHAR(30) NOT NULL DEFAULT 'Leave');

-- Shift patterns: a company's named cycle of days with a shift (TA_Tbl_Shift) for each day.
CREATE TABLE TA_Tbl_ShiftPattern (
  ShiftPatternId INT AUTO_INCREMENT PRIMARY KEY,
  ShiftPatternName VARCHAR(50) NOT NULL,
  CompanyId INT NOT NULL,
  NoOfDays INT NOT NULL,
  CreatedBy INT NULL,
  CreatedDate DATETIME NULL,
  IsDeleted TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE TA_Tbl_ShiftPatternDetails (
  ShiftPatternId INT NOT NULL,
  DayNo INT NOT NULL,
  Shift_Id INT NOT NULL,
  PRIMARY KEY (ShiftPatternId, DayNo)
);

-- Leave policies (days a leave type) and the policies given to an employee for a period.
CREATE TABLE TA_Tbl_LeavePolicy (
  LeavePolicyId INT AUTO_INCREMENT PRIMARY KEY,
  PolicyName VARCHAR(50) NOT NULL,
  CompanyId INT NOT NULL
);

CREATE TABLE TA_Tbl_LeavePolicyDetails (
  LeavePolicyId INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  No_Of_Days DECIMAL(5,1) NOT NULL,
  PRIMARY KEY (LeavePolicyId, LeaveType_Id)
);

CREATE TABLE TA_Tbl_Emp_LeavePolicy (
  Emp_LeavePolicyId INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  LeavePolicyId INT NOT NULL,
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL
);

-- Terminal data types (RDBMS ones keep the brand database's connection string, encrypted), terminals, their entrances.
CREATE TABLE TA_Tbl_TerminalDatatype (
  TerminalDatatypeId INT AUTO_INCREMENT PRIMARY KEY,
  DataTypeName VARCHAR(50) NOT NULL,
  FileType VARCHAR(20) NOT NULL,
  BrandId INT NOT NULL,
  ConnectionString VARCHAR(500) NULL,
  IsDeleted VARCHAR(5) NOT NULL DEFAULT 'False'
);

CREATE TABLE TA_Tbl_Terminal (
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

CREATE TABLE TA_Tbl_EntranceTerminal (
  Entrance_Id INT NOT NULL,
  Terminal_Id INT NOT NULL,
  Direction VARCHAR(5) NOT NULL,
  PRIMARY KEY (Entrance_Id, Terminal_Id)
);

-- Stand-in for the BioStar 1 server's device table (the sync reads it over the BioStar data type's connection string).
CREATE TABLE TB_READER (
  nReaderIdn INT PRIMARY KEY,
  sName VARCHAR(100) NOT NULL
);

-- Landmarks (address or map coordinates) and the fences drawn over them for a company.
CREATE TABLE TA_Tbl_GeoLocation (
  id INT AUTO_INCREMENT PRIMARY KEY,
  Options VARCHAR(30) NOT NULL,
  LocationName VARCHAR(100) NOT NULL,
  Radius INT NOT NULL DEFAULT 0,
  Description VARCHAR(200) NULL,
  Address VARCHAR(300) NULL,
  City VARCHAR(50) NULL,
  State VARCHAR(50) NULL,
  Country VARCHAR(50) NULL,
  latitude VARCHAR(30) NULL,
  longitude VARCHAR(30) NULL,
  CreatedBy INT NULL,
  CreatedDate DATETIME NULL,
  ModifiedBy INT NULL,
  ModifiedDate DATETIME NULL
);

CREATE TABLE TA_Tbl_GeoFencing (
  FencingId INT AUTO_INCREMENT PRIMARY KEY,
  Fencing_Name VARCHAR(100) NOT NULL,
  CompanyId INT NOT NULL,
  CreatedBy INT NULL,
  CreatedDate DATETIME NULL,
  ModifiedBy INT NULL,
  ModifiedDate DATETIME NULL
);

CREATE TABLE TA_Tbl_GeoFencingLandmark (
  FencingId INT NOT NULL,
  LandmarkId INT NOT NULL,
  PRIMARY KEY (FencingId, LandmarkId)
);

CREATE TABLE TA_Tbl_EmployeeGeoFencing (
  Employee_Id INT NOT NULL,
  FencingId INT NOT NULL,
  PRIMARY KEY (Employee_Id, FencingId)
);
