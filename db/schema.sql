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
