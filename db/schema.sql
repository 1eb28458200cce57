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

-- Employees; DailyWage: a daily wager's pay a day; SanctioningAuthority: the employee who sanctions the leaves.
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
  IsDeleted TINYINT NOT NULL DEFAULT 0,
  OT_Eligible VARCHAR(5) NOT NULL DEFAULT 'True',
  CompOff_Eligible VARCHAR(5) NOT NULL DEFAULT 'False',
  DailyWage DECIMAL(8,2) NULL,
  SanctioningAuthority INT NULL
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

-- Errors of the service's data layer (DataFunction.WriteToErrLog).
CREATE TABLE TA_Tbl_ErrLog (
  ErrId INT AUTO_INCREMENT PRIMARY KEY,
  ErrMessage TEXT NULL,
  ErrSource VARCHAR(200) NULL,
  ErrStackTrace TEXT NULL,
  ErrException VARCHAR(200) NULL,
  ErrDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A company's processing settings: attendance is made for ProcessFromDate..MonthClosure_EndDate. Flexible hours:
-- IsFlexible 'True' with FlexibleFlag 1 (all employees) or 2 (employees whose IsFlexible is 'True'). Margins in minutes:
-- LateEntry (flexible late coming), EarlyExit (flexible early going), LateExit (OT counted from this late exit on),
-- EarlyEntry (early coming counted as OT from this on). WeekOffOT/HolidayOT: OT rate on weekly offs/holidays (0 = none).
-- otOption 'ShiftTime' (OT = early entry + late exit) or 'WorkHours' (OT = hours worked beyond the hours to work).
-- LateInsForHalfDay: every Nth late-in day of a month loses its first session (0 = never); SandwichAbsent 'True': weekly
-- offs and holidays between two absent days are absent too.
CREATE TABLE TA_Tbl_ShiftSettings (
  ShiftSettingId INT AUTO_INCREMENT PRIMARY KEY,
  CompanyId INT NOT NULL,
  ProcessFromDate DATE NOT NULL,
  MonthClosure_EndDate DATE NULL,
  IsFlexible VARCHAR(5) NOT NULL DEFAULT 'False',
  FlexibleFlag INT NOT NULL DEFAULT 0,
  HalfDayAttendance VARCHAR(5) NOT NULL DEFAULT 'True',
  WeekOffOT DECIMAL(5,2) NOT NULL DEFAULT 1,
  HolidayOT DECIMAL(5,2) NOT NULL DEFAULT 1,
  otOption VARCHAR(20) NOT NULL DEFAULT 'ShiftTime',
  OTRoundoffEnable VARCHAR(5) NOT NULL DEFAULT 'False',
  LateExit INT NOT NULL DEFAULT 0,
  EarlyExit INT NOT NULL DEFAULT 0,
  LateEntry INT NOT NULL DEFAULT 0,
  EarlyEntry INT NOT NULL DEFAULT 0,
  LateInsForHalfDay INT NOT NULL DEFAULT 0,
  SandwichAbsent VARCHAR(5) NOT NULL DEFAULT 'False'
);

-- OT round-off: OT minutes in FromMins..ToMins become RoundOffMins (beyond the ranges: down to whole half hours).
CREATE TABLE TA_Tbl_OTRoundOff (
  ShiftSettingId INT NOT NULL,
  FromMins INT NOT NULL,
  ToMins INT NOT NULL,
  RoundOffMins INT NOT NULL
);

-- Shifts: times 'hh:mm tt', durations 'HH:mm'; HalfDayMins/FullDayMins: minutes worked for a half/full day.
CREATE TABLE TA_Tbl_Shift (
  Shift_Id INT AUTO_INCREMENT PRIMARY KEY,
  Shift_Name VARCHAR(50) NOT NULL,
  CompanyId INT NOT NULL,
  Shift_StartTime VARCHAR(8) NOT NULL,
  Shift_EndTime VARCHAR(8) NOT NULL,
  Shift_GraceInTime VARCHAR(5) NOT NULL DEFAULT '00:00',
  Shift_GraceOutTime VARCHAR(5) NOT NULL DEFAULT '00:00',
  Shift_BreakStartTime1 VARCHAR(8) NULL,
  Shift_BreakEndTime1 VARCHAR(8) NULL,
  Shift_BreakStartTime2 VARCHAR(8) NULL,
  Shift_BreakEndTime2 VARCHAR(8) NULL,
  Shift_BreakStartTime3 VARCHAR(8) NULL,
  Shift_BreakEndTime3 VARCHAR(8) NULL,
  `24HrsShift` VARCHAR(5) NOT NULL DEFAULT 'False',
  Shift_WorkHours VARCHAR(5) NOT NULL,
  Shift_FirstHalfWorkingHours VARCHAR(5) NOT NULL,
  Shift_SecondHalfWorkingHours VARCHAR(5) NOT NULL,
  Shift_SecondHalfStartTime VARCHAR(8) NOT NULL,
  Shift_HalfDayMins INT NOT NULL,
  Shift_FullDayMins INT NOT NULL
);

-- An employee's shift and weekly off days (day names) from a date on.
CREATE TABLE TA_Tbl_EmployeeShift (
  Employee_Id INT NOT NULL,
  Shift_Id INT NOT NULL,
  FromDate DATE NOT NULL,
  WeeklyOff1 VARCHAR(10) NULL,
  WeeklyOff2 VARCHAR(10) NULL,
  PRIMARY KEY (Employee_Id, FromDate)
);

-- Additional weekly offs of a level and the levels under it, e.g. 'Saturday' of the 'Second Week'.
CREATE TABLE TA_Tbl_AdditionalWeekOff (
  LevelId INT NOT NULL,
  Addl_WeekOff_Day VARCHAR(10) NOT NULL,
  Addl_WeekOff_Week VARCHAR(15) NOT NULL
);

-- Holidays of a company (LevelId NULL) or of one level and the levels under it; HolidayType 'G' general.
CREATE TABLE TA_Tbl_Holiday (
  Holiday_Id INT AUTO_INCREMENT PRIMARY KEY,
  CompanyId INT NOT NULL,
  LevelId INT NULL,
  HolidayDate DATE NOT NULL,
  HolidayName VARCHAR(100) NOT NULL,
  HolidayType VARCHAR(5) NOT NULL DEFAULT 'G'
);

-- Permissions (hours off within a day), times 'HH:mm'; only Status 'Approved' counts; AppliedDate as a leave's.
CREATE TABLE TA_Tbl_Permission (
  Permission_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Code_Id VARCHAR(30) NOT NULL,
  Permission_Date DATE NOT NULL,
  Permission_FromTime VARCHAR(5) NOT NULL,
  Permission_ToTime VARCHAR(5) NOT NULL,
  No_Of_Hours VARCHAR(5) NOT NULL,
  Reason VARCHAR(200) NULL,
  Status VARCHAR(20) NOT NULL DEFAULT 'Approved',
  AppliedDate DATE NULL
);

-- The service's work tables: the levels of the company in process and its processing end date.
CREATE TABLE TA_Tbl_ServiceLevels (
  LevelId INT NOT NULL PRIMARY KEY
);
CREATE TABLE TA_Tbl_ServiceProcessDate (
  CompanyId INT NOT NULL PRIMARY KEY,
  ToDate DATE NOT NULL
);

-- A leave year; RetrictedHolidays: how many restricted holidays an employee may take in it.
CREATE TABLE TA_Tbl_YearSettings (
  YearSettings_Id INT AUTO_INCREMENT PRIMARY KEY,
  CompanyId INT NOT NULL DEFAULT 1,
  YearName VARCHAR(30) NOT NULL DEFAULT '',
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL,
  RetrictedHolidays INT NOT NULL DEFAULT 0
);

-- Leave types: LeaveType is the code the attendance shows (CL, SL, ...); Type the category
-- ('Leave', 'Restricted Holiday', 'Comp Off', 'ESI', 'LOP').
CREATE TABLE TA_Tbl_LeaveType (
  LeaveType_Id INT AUTO_INCREMENT PRIMARY KEY,
  LeaveType VARCHAR(10) NOT NULL,
  LeaveTypeName VARCHAR(50) NOT NULL,
  Type VARCHAR(30) NOT NULL DEFAULT 'Leave',
  IsEncashable VARCHAR(5) NOT NULL DEFAULT 'False'
);

-- Applied leaves; sessions 'First half' / 'Second half'; only Status 'Approved' counts. AppliedDate: when it was applied
-- (planned: before its first day; with intimation: on it; without: after it).
CREATE TABLE TA_Tbl_LeaveApplication (
  LeaveApplication_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL DEFAULT 1,
  Leave_FromDate DATE NOT NULL,
  Leave_ToDate DATE NOT NULL,
  Leave_SessionFrom VARCHAR(15) NOT NULL DEFAULT 'First half',
  Leave_SessionTo VARCHAR(15) NOT NULL DEFAULT 'Second half',
  NoOfDays DECIMAL(5,2) NOT NULL DEFAULT 1,
  RestrictedHoliday_Id INT NULL,
  Reason VARCHAR(200) NULL,
  Status VARCHAR(20) NOT NULL DEFAULT 'Approved',
  AppliedDate DATE NULL
);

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
  SlNo INT NOT NULL DEFAULT 1,
  Reader_Id INT NOT NULL DEFAULT 1,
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

-- Names of the organisation's depths, entrances with their In/Out terminals, rooms entered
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

-- Leave balance of an employee, leave type and year.
CREATE TABLE TA_Tbl_YearClosure (
  YearClosure_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL,
  OpeningBalance DECIMAL(6,2) NOT NULL DEFAULT 0,
  LeavesTaken DECIMAL(6,2) NOT NULL DEFAULT 0,
  EncashedDays DECIMAL(6,2) NOT NULL DEFAULT 0,
  RemainingNoOfLeaves DECIMAL(6,2) NOT NULL DEFAULT 0,
  UNIQUE KEY (Employee_Id, LeaveType_Id, YearSettings_Id)
);

CREATE TABLE TA_Tbl_Encashment (
  Encashment_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  LeaveType_Id INT NOT NULL,
  YearSettings_Id INT NOT NULL,
  NoOfDays DECIMAL(6,2) NOT NULL,
  Reason VARCHAR(200) NULL,
  AppliedDate DATE NULL
);

CREATE TABLE TA_Tbl_RestrictedHoliday (
  Holiday_Id INT AUTO_INCREMENT PRIMARY KEY,
  HolidayName VARCHAR(100) NOT NULL,
  Holiday_FromDate DATE NOT NULL,
  Holiday_ToDate DATE NOT NULL,
  YearSettings_Id INT NOT NULL
);

-- E-mail schedules of reports: the report (as the viewer's dispatcher names it), its type,
-- the filters as the schedule dialogs write them ("@Name=value,..."; " Duration_From "/" Duration_To " stand for the run's dates).
CREATE TABLE TA_Tbl_EmailSchedule (
  ScheduleId INT AUTO_INCREMENT PRIMARY KEY,
  displayName VARCHAR(100) NOT NULL,
  ReportType VARCHAR(30) NULL,
  Filters VARCHAR(4000) NOT NULL DEFAULT '',
  CompanyId INT NOT NULL DEFAULT 0,
  EmailTo VARCHAR(200) NULL
);

-- Report filters: employee categories and types (TA_Tbl_Employee.Category / EmployeeType hold their names).
CREATE TABLE TA_Tbl_Category (
  CategoryId INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(50) NOT NULL
);

CREATE TABLE TA_Tbl_EmployeeType (
  TypeId INT AUTO_INCREMENT PRIMARY KEY,
  TypeName VARCHAR(50) NOT NULL
);

-- The late entries, absences and early exits that an employee is asked (by e-mail) to give a reason for:
-- one row an employee-day and report, made when the reason entry first lists it; the reason and where it went (Pending with the
-- manager, Forwarded to the reporting authority).
CREATE TABLE TA_Tbl_EmailTrigger (
  EmailTriggerId INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  ShiftDate DATE NOT NULL,
  ReportName VARCHAR(20) NOT NULL,
  Reason VARCHAR(500) NULL,
  Status VARCHAR(20) NULL,
  ReasonDate DATETIME NULL,
  UNIQUE KEY (Employee_Id, ShiftDate, ReportName)
);

-- The texts of the notification e-mails, with <<placeholders>> that the sending page fills.
CREATE TABLE TA_Tbl_EmailScripts (
  ScriptName VARCHAR(100) PRIMARY KEY,
  ScriptText TEXT NOT NULL
);

-- Temporary shifts, manual time entries, employee documents, the audit trail, month closures and their payroll lines
-- (earnings and deductions of an employee in a closed month).
CREATE TABLE TA_Tbl_TempShift (
  TempShift_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  Shift_Id INT NOT NULL,
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL
);
CREATE TABLE TA_Tbl_ManualTimeEntry (
  ManualEntry_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  EntryDate DATE NOT NULL,
  InTime VARCHAR(5) NULL,
  OutTime VARCHAR(5) NULL,
  Reason VARCHAR(200) NULL,
  Status VARCHAR(20) NOT NULL DEFAULT 'Approved'
);
CREATE TABLE TA_Tbl_EmployeeDocument (
  Document_Id INT AUTO_INCREMENT PRIMARY KEY,
  Employee_Id INT NOT NULL,
  DocumentName VARCHAR(50) NOT NULL,
  DocumentNo VARCHAR(50) NULL,
  IssueDate DATE NULL,
  ExpiryDate DATE NOT NULL
);
CREATE TABLE TA_Tbl_AuditTrail (
  Audit_Id INT AUTO_INCREMENT PRIMARY KEY,
  AuditDate DATETIME NOT NULL,
  TableDescription VARCHAR(50) NOT NULL,
  Operation VARCHAR(20) NOT NULL,
  Description VARCHAR(400) NULL,
  UserName VARCHAR(50) NULL
);
CREATE TABLE TA_Tbl_MonthClosure (
  MonthClosure_Id INT AUTO_INCREMENT PRIMARY KEY,
  CompanyId INT NOT NULL DEFAULT 1,
  MonthName VARCHAR(30) NOT NULL,
  FromDate DATE NOT NULL,
  ToDate DATE NOT NULL
);
CREATE TABLE TA_Tbl_PayrollLine (
  PayrollLine_Id INT AUTO_INCREMENT PRIMARY KEY,
  MonthClosure_Id INT NOT NULL,
  Employee_Id INT NOT NULL,
  Component VARCHAR(50) NOT NULL,
  ComponentType VARCHAR(10) NOT NULL DEFAULT 'Earning',
  Amount DECIMAL(10,2) NOT NULL
);

-- The leave analysis report's notes of a month.
CREATE TABLE TA_Tbl_LeaveAnalysisNotes (
  NotesId INT AUTO_INCREMENT PRIMARY KEY,
  EntryDate DATE NOT NULL,
  Notes VARCHAR(1000) NOT NULL,
  CreatedBy INT NULL,
  ModifiedBy INT NULL
);
