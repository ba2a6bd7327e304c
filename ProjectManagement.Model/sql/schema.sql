-- Schema of the ProjectManagement database for MariaDB (10.3 or later): tables and the view behind the EF4 model
-- (ProjectManagement.Model/Model/ProjectManagementModel.ssdl), the stored procedures the code calls, and the
-- rows a fresh install needs. Load it into an empty database made with CHARACTER SET utf8mb4: mariadb <database> < schema.sql
-- Tables are utf8mb4: MySql.Data 6.9.12 knows no character set named utf8mb3. It also reads information_schema (utf8mb3)
-- to check stored-procedure parameters, so its connection strings need CheckParameters=false.
SET NAMES utf8mb4;
SET SESSION sql_mode = CONCAT(@@sql_mode, ',NO_AUTO_VALUE_ON_ZERO');
SET FOREIGN_KEY_CHECKS = 0;

CREATE TABLE `Activity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `StartDate` DATETIME NOT NULL,
  `EndDate` DATETIME NOT NULL,
  `Duration` VARCHAR(255) NULL,
  `WorkingFund` DECIMAL(18,2) NULL,
  `Price` DECIMAL(18,2) NULL,
  `ParentId` BIGINT NULL,
  `PriorityId` BIGINT NULL,
  `Progress` INT NULL,
  `EstimatedTimeHours` INT NULL,
  `EstimatedTimeMinutes` INT NULL,
  `Activated` INT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `ProjectId` BIGINT NOT NULL,
  `CurrencyId` BIGINT NULL,
  `OrdinalNumber` INT NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `IsMilestone` TINYINT(1) NOT NULL,
  `SolveDate` DATETIME NULL,
  `DateUpdated` DATETIME NOT NULL,
  `UpdatedBy` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Activity_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`),
  CONSTRAINT `FK_Activity_Currency` FOREIGN KEY (`CurrencyId`) REFERENCES `Currency` (`Id`),
  CONSTRAINT `FK_Activity_Activity` FOREIGN KEY (`ParentId`) REFERENCES `Activity` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityDocument` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `FilePath` VARCHAR(255) NULL,
  `OriginId` BIGINT NULL,
  `UploadType` INT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityDocumentNote` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityPreprocess` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `NumberOfDays` INT NULL,
  `PreprocessType` BIGINT NOT NULL,
  `ReferingActivityId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ActivityPreprocess_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_ActivityPreprocess_Activity1` FOREIGN KEY (`ReferingActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_ActivityPreprocess_EnumPreprocessType` FOREIGN KEY (`PreprocessType`) REFERENCES `EnumPreprocessType` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityResource` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `Allocation` INT NULL,
  `Amount` DECIMAL(18,2) NULL,
  `Cost` DECIMAL(18,2) NULL,
  `UnitPrice` DECIMAL(18,2) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateUpdated` DATETIME NULL,
  `UpdatedBy` BIGINT NULL,
  `DeactivationDate` DATETIME NULL,
  `Name` VARCHAR(255) NULL,
  `ProjectResourceId` BIGINT NOT NULL,
  `ResourceDescription` LONGTEXT NULL,
  `ValueResource` BIGINT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityUpdate` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `ActivityUpdate` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ActivityUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ActivityUser_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_ActivityUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Addomain` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DName` VARCHAR(255) NULL,
  `DPort` INT NULL,
  `DServer` VARCHAR(255) NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `IsActive` TINYINT(1) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Alteration` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateUpdated` DATETIME NULL,
  `UpdatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Influence` INT NULL,
  `Priority` INT NULL,
  `InformationDate` DATETIME NULL,
  `Informee` VARCHAR(255) NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `ResolveUntil` DATETIME NULL,
  `SolveDate` DATETIME NULL,
  `SolveDescription` LONGTEXT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Alteration_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `AlterationActivity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `AlterationId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_AlterationActivity_Alteration` FOREIGN KEY (`AlterationId`) REFERENCES `Alteration` (`Id`),
  CONSTRAINT `FK_AlterationActivity_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `AlterationUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `AlterationId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_AlterationUser_Alteration` FOREIGN KEY (`AlterationId`) REFERENCES `Alteration` (`Id`),
  CONSTRAINT `FK_AlterationUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `AlternationDocument` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `AlternationId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `AlternationDocumentNote` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DocumentName` VARCHAR(255) NOT NULL,
  `AlternationUpdateId` BIGINT NOT NULL,
  `OriginId` BIGINT NULL,
  `UploadType` INT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `FileName` VARCHAR(255) NOT NULL,
  `ContentLength` VARCHAR(255) NULL,
  `FilePath` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_AlternationDocumentNote_AlternationUpdate` FOREIGN KEY (`AlternationUpdateId`) REFERENCES `AlternationUpdate` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `AlternationUpdate` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `AlternationUpdate` LONGTEXT NOT NULL,
  `AlternationId` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_AlternationUpdate_Alteration` FOREIGN KEY (`AlternationId`) REFERENCES `Alteration` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Currency` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Display` VARCHAR(255) NULL,
  `IsDefault` TINYINT(1) NOT NULL,
  `Name` VARCHAR(255) NULL,
  `Rate` DECIMAL(18,6) NOT NULL,
  `Symbol` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `CurrencyLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Display` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `Symbol` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumInfluence` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumInfluenceLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumPreprocessType` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumPreprocessTypeLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Code` VARCHAR(255) NOT NULL,
  `Prefix` VARCHAR(255) NOT NULL,
  `Sufix` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NULL,
  `Name` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumPriority` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumPriorityLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  `FileName` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumProbability` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumProbabilityLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `EnumUploadType` (
  `Id` INT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Expense` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NULL,
  `ExpenseTypeId` BIGINT NULL,
  `ExpenseDate` DATETIME NULL,
  `Price` DECIMAL(18,2) NULL,
  `Registered` VARCHAR(255) NULL,
  `IsPlanned` TINYINT(1) NULL,
  `AmortizationTroughProject` TINYINT(1) NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `ActivityId` BIGINT NULL,
  `UnitOfMeasure` VARCHAR(255) NULL,
  `Quantity` DECIMAL(18,2) NULL,
  `AlternativeCurrencyId` BIGINT NULL,
  `TaxPercentage` DECIMAL(18,2) NULL,
  `PriceByUnitOfMeasure` DECIMAL(18,2) NULL,
  `IsAlternativeCurrency` TINYINT(1) NULL,
  `PriceByUnitOfMeasureAlternative` DECIMAL(18,2) NULL,
  `TaxAmountAlternative` DECIMAL(18,2) NULL,
  `PriceAlternative` DECIMAL(18,2) NULL,
  `DateUpdated` DATETIME NOT NULL,
  `UpdatedBy` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Expense_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_Expense_Currency` FOREIGN KEY (`AlternativeCurrencyId`) REFERENCES `Currency` (`Id`),
  CONSTRAINT `FK_Expense_ExpenseType` FOREIGN KEY (`ExpenseTypeId`) REFERENCES `ExpenseType` (`Id`),
  CONSTRAINT `FK_Expense_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ExpenseActivity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ExpenseId` BIGINT NOT NULL,
  `ActivityId` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ExpenseActivity_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_ExpenseActivity_Expense` FOREIGN KEY (`ExpenseId`) REFERENCES `Expense` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ExpenseNote` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ExpenseType` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ExpenseTypeLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `InstitutionType` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `InstitutionTypeLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanColor` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanColumn` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  `ColumnColor` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanColumnsLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `KanbanColumnKanbanColumnsLocalized` FOREIGN KEY (`ParentId`) REFERENCES `KanbanColumn` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanProjectActivity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ActivityId` BIGINT NOT NULL,
  `ColumnId` BIGINT NOT NULL,
  `RowId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `LastUpdatedBy` BIGINT NOT NULL,
  `LastUpdatedDate` DATETIME NOT NULL,
  `OrdinalNumber` INT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanProjectSetting` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ColumnId` BIGINT NOT NULL,
  `ColumnColor` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `kanbanrowId` BIGINT NOT NULL,
  `ColumnOrdinalNumber` INT NOT NULL,
  `RowOrdinalNumber` INT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_KanbanProjectSettings_KanbanColumns` FOREIGN KEY (`ColumnId`) REFERENCES `KanbanColumn` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanRow` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  `RowColor` BIGINT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanRowsLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `LanguageCode` VARCHAR(255) NOT NULL,
  `ParentId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `KanbanRowKanbanRowsLocalized` FOREIGN KEY (`ParentId`) REFERENCES `KanbanRow` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `KanbanUserProjectSetting` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ColumnId` BIGINT NOT NULL,
  `ColumnColor` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `UserId` BIGINT NOT NULL,
  `Hide` TINYINT(1) NOT NULL,
  `OrdinalNumber` INT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Language` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Code` VARCHAR(255) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Logframe` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `CommonGoalTitle` LONGTEXT NULL,
  `CommonGoalIndicators` LONGTEXT NULL,
  `CommonGoalVerificationSource` LONGTEXT NULL,
  `CommonGoalAssumptions` LONGTEXT NULL,
  `SpecificGoalTitle` LONGTEXT NULL,
  `SpecificGoalIndicators` LONGTEXT NULL,
  `SpecificGoalVerificationSource` LONGTEXT NULL,
  `SpecificGoalAssumptions` LONGTEXT NULL,
  `Version` INT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `ResultTitle` LONGTEXT NULL,
  `ResultIndicators` LONGTEXT NULL,
  `ResultVerificationSource` LONGTEXT NULL,
  `ResultAssumptions` LONGTEXT NULL,
  `ActivityTitle` LONGTEXT NULL,
  `ActivityIndicators` LONGTEXT NULL,
  `ActivityVerificationSource` LONGTEXT NULL,
  `ActivityAssumptions` LONGTEXT NULL,
  `IsLastVersion` TINYINT(1) NULL,
  `Assumptions` LONGTEXT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Logframe_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Mailsetting` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `mailServer` VARCHAR(255) NOT NULL,
  `mailUsername` VARCHAR(255) NOT NULL,
  `mailPassword` VARCHAR(255) NOT NULL,
  `mailPort` BIGINT NOT NULL,
  `mailFrom` VARCHAR(255) NOT NULL,
  `enableSSL` TINYINT(1) NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `IsMailValidated` TINYINT(1) NOT NULL,
  `protocol` VARCHAR(255) NULL,
  `DisplayName` VARCHAR(255) NOT NULL,
  `useWebService` TINYINT(1) NOT NULL,
  `IsActive` TINYINT(1) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Message` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Body` LONGTEXT NULL,
  `Comment` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateSentReceived` DATETIME NULL,
  `DeactivationDate` DATETIME NULL,
  `Folder` INT NULL,
  `IsRead` TINYINT(1) NOT NULL,
  `MessagePriority` INT NULL,
  `ProjectId` BIGINT NULL,
  `Title` VARCHAR(255) NULL,
  `Type` INT NULL,
  `Url` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MessageUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `MessageId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `IsRead` TINYINT(1) NOT NULL,
  `IsReplayed` TINYINT(1) NULL,
  `IsForwarded` TINYINT(1) NULL,
  `IsDeleted` TINYINT(1) NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_MessageUser_Message` FOREIGN KEY (`MessageId`) REFERENCES `Message` (`Id`),
  CONSTRAINT `FK_MessageUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Milestone` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DeactivationDate` DATETIME NULL,
  `ActivityId` BIGINT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `Description` LONGTEXT NULL,
  `StartDate` DATETIME NOT NULL,
  `EndDate` DATETIME NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `Name` VARCHAR(255) NULL,
  `ProjectId` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Milestone_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`),
  CONSTRAINT `FK_Milestone_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `MilestoneUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `MilestoneId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_MilestoneUser_Milestone` FOREIGN KEY (`MilestoneId`) REFERENCES `Milestone` (`Id`),
  CONSTRAINT `FK_MilestoneUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `OrganizationUnit` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Address` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `ContactPersonName` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `Email` VARCHAR(255) NULL,
  `InstitutionTypeId` BIGINT NULL,
  `Name` VARCHAR(255) NULL,
  `TelephoneNumber` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_OrganizationUnit_InstitutionType` FOREIGN KEY (`InstitutionTypeId`) REFERENCES `InstitutionType` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `OrganizationUnitLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Address` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `TelephoneNumber` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Permission` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NOT NULL,
  `Description` LONGTEXT NULL,
  `DateCreated` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Problem` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateUpdated` DATETIME NULL,
  `UpdatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Influence` INT NULL,
  `Priority` INT NULL,
  `InformationDate` DATETIME NULL,
  `Informee` VARCHAR(255) NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `ResolveUntil` DATETIME NULL,
  `SolveDate` DATETIME NULL,
  `SolveDescription` LONGTEXT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Problem_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProblemActivity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `ProblemId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProblemDocument` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProblemId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProblemDocumentNote` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProblemId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProblemUpdate` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProblemId` BIGINT NOT NULL,
  `ProblemUpdate` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProblemUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProblemId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProblemUser_Problem` FOREIGN KEY (`ProblemId`) REFERENCES `Problem` (`Id`),
  CONSTRAINT `FK_ProblemUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Project` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `ProjectNumber` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `StartDate` DATETIME NULL,
  `EndDate` DATETIME NULL,
  `IsArchived` TINYINT(1) NOT NULL,
  `IsPrivate` TINYINT(1) NOT NULL,
  `ManagerId` BIGINT NULL,
  `CurrencyId` BIGINT NULL,
  `PriorityId` BIGINT NULL,
  `ProjectCategoryId` BIGINT NULL,
  `ProjectInAccordanceWithId` BIGINT NULL,
  `ProjectStatusId` BIGINT NULL,
  `ProjectPrice` DECIMAL(18,2) NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Project_Currency` FOREIGN KEY (`CurrencyId`) REFERENCES `Currency` (`Id`),
  CONSTRAINT `FK_Project_User` FOREIGN KEY (`ManagerId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectApplied` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Address` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `ContactPersonName` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Email` VARCHAR(255) NULL,
  `InstitutionTypeId` BIGINT NULL,
  `Name` VARCHAR(255) NULL,
  `TelephoneNumber` VARCHAR(255) NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectApplied_InstitutionType` FOREIGN KEY (`InstitutionTypeId`) REFERENCES `InstitutionType` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectAppliedLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Address` VARCHAR(255) NULL,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `TelephoneNumber` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectBudget` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `CurrencyId` BIGINT NOT NULL,
  `ComputedCurrencyId` BIGINT NULL,
  `ComputedValue` DECIMAL(18,2) NULL,
  `OrganizationUnitId` BIGINT NULL,
  `Value` DECIMAL(18,2) NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectBudget_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectCategory` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectCategoryLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectDemographicData` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `NumberOfUsers` INT NOT NULL,
  `GenderPresence` TINYINT(1) NOT NULL,
  `Men` INT NULL,
  `Women` INT NULL,
  `Children` INT NULL,
  `Unknown` INT NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `ProjectUserId` BIGINT NOT NULL,
  `Description` LONGTEXT NULL,
  `MenInPercentage` TINYINT(1) NULL,
  `WomenInPercentage` TINYINT(1) NULL,
  `ChildrenInPercentage` TINYINT(1) NULL,
  `UnknownInPercentage` TINYINT(1) NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectDemographicData_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`),
  CONSTRAINT `FK_ProjectDemographicData_ProjectUser` FOREIGN KEY (`ProjectUserId`) REFERENCES `ProjectUser` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectDocument` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectGoalsTree` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectInAccordanceWith` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectInAccordanceWithLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectLocation` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectLocationLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectPriority` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectPriorityLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `PriorityId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectProblemTree` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectProjectApplied` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DeactivationDate` DATETIME NULL,
  `ProjectAppliedId` BIGINT NOT NULL,
  `ProjectId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectProjectApplied_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectProjectLocation` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DeactivationDate` DATETIME NULL,
  `ProjectId` BIGINT NOT NULL,
  `ProjectLocationId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectProjectLocation_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectProjectUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `ProjectId` BIGINT NOT NULL,
  `ProjectUserId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectProjectUser_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectSetting` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `DashbordVisible` TINYINT(1) NULL,
  `BasicDataVisible` TINYINT(1) NULL,
  `TeamMembersVisible` TINYINT(1) NULL,
  `CalendarVisible` TINYINT(1) NULL,
  `LocationsVisible` TINYINT(1) NULL,
  `ProjectAppliedVisible` TINYINT(1) NULL,
  `ProjectUsersVisible` TINYINT(1) NULL,
  `BudgetVisible` TINYINT(1) NULL,
  `DemographicDataVisible` TINYINT(1) NULL,
  `DocumentsVisible` TINYINT(1) NULL,
  `LogframeVisible` TINYINT(1) NULL,
  `ActivitiesVisible` TINYINT(1) NULL,
  `ProjectOverviewVisible` TINYINT(1) NULL,
  `DateCreated` DATETIME NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `DefaultActivityView` INT NOT NULL,
  `ReportsView` TINYINT(1) NULL,
  `BudgetInAnotherCurrencyVisible` TINYINT(1) NULL,
  `RecalculatedCostsVisible` TINYINT(1) NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_ProjectSettings_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectStatus` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectStatusLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ProjectUserLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Resource` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ResourceName` VARCHAR(255) NOT NULL,
  `ResourceDescription` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `ResourceTypeId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `ResourceTypeResource` FOREIGN KEY (`ResourceTypeId`) REFERENCES `ResourceType` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ResourceMesurmentUnit` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ResourceMesurmentUnitLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `NameLocalized` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ResourceType` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `ResourceTypeLocalized` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Code` VARCHAR(255) NULL,
  `LanguageCode` VARCHAR(255) NULL,
  `Name` VARCHAR(255) NULL,
  `ParentId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Risk` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateUpdated` DATETIME NULL,
  `UpdatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Influence` INT NULL,
  `Priority` INT NULL,
  `InformationDate` DATETIME NULL,
  `Informee` VARCHAR(255) NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `ResolveUntil` DATETIME NULL,
  `SolveDate` DATETIME NULL,
  `SolveDescription` LONGTEXT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Risk_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RiskActivity` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ActivityId` BIGINT NOT NULL,
  `RiskId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_RiskActivity_Risk` FOREIGN KEY (`RiskId`) REFERENCES `Risk` (`Id`),
  CONSTRAINT `FK_RiskActivity_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RiskDocument` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `RiskId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RiskDocumentNote` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `RiskUpdateId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `DocumentName` VARCHAR(255) NULL,
  `FileName` VARCHAR(255) NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_RiskDocumentNote_RiskUpdate` FOREIGN KEY (`RiskUpdateId`) REFERENCES `RiskUpdate` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RiskUpdate` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `RiskId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `RiskUpdate` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RiskUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `RiskId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_RiskUser_Risk` FOREIGN KEY (`RiskId`) REFERENCES `Risk` (`Id`),
  CONSTRAINT `FK_RiskUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Role` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  `IsProjectManager` TINYINT(1) NOT NULL,
  `IsSuperAdmin` TINYINT(1) NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `RolePermission` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `PermissionId` BIGINT NOT NULL,
  `RoleId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_RolePermission_Permission` FOREIGN KEY (`PermissionId`) REFERENCES `Permission` (`Id`),
  CONSTRAINT `FK_RolePermission_Role` FOREIGN KEY (`RoleId`) REFERENCES `Role` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `Task` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ActivityId` BIGINT NULL,
  `Name` VARCHAR(255) NULL,
  `Description` LONGTEXT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `IsClosed` TINYINT(1) NOT NULL,
  `PriorityId` BIGINT NULL,
  `ResolveUntil` DATETIME NULL,
  `SolveDate` DATETIME NULL,
  `SolveDescription` LONGTEXT NULL,
  `TaskDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_Task_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`),
  CONSTRAINT `FK_Task_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `TaskUser` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `TaskId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_TaskUser_Task` FOREIGN KEY (`TaskId`) REFERENCES `Task` (`Id`),
  CONSTRAINT `FK_TaskUser_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `TimeUse` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ActivityId` BIGINT NULL,
  `UserId` BIGINT NOT NULL,
  `Amount` DECIMAL(18,2) NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DateUpdated` DATETIME NULL,
  `UpdatedBy` BIGINT NOT NULL,
  `DeactivationDate` DATETIME NULL,
  `Description` LONGTEXT NULL,
  `Hours` INT NULL,
  `Minutes` INT NULL,
  `Payable` TINYINT(1) NULL,
  `TimeUseDate` DATETIME NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_TimeUse_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`),
  CONSTRAINT `FK_TimeUse_Activity` FOREIGN KEY (`ActivityId`) REFERENCES `Activity` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `User` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `Name` VARCHAR(255) NULL,
  `UserName` VARCHAR(255) NULL,
  `Email` VARCHAR(255) NULL,
  `Password` VARCHAR(255) NULL,
  `AvatarFileName` VARCHAR(255) NULL,
  `RoleId` BIGINT NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  `DeactivationDate` DATETIME NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_User_Role` FOREIGN KEY (`RoleId`) REFERENCES `Role` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `UserProject` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `UserId` BIGINT NOT NULL,
  `RoleId` BIGINT NOT NULL,
  PRIMARY KEY (`Id`),
  CONSTRAINT `FK_UserProject_Project` FOREIGN KEY (`ProjectId`) REFERENCES `Project` (`Id`),
  CONSTRAINT `FK_UserProject_Role` FOREIGN KEY (`RoleId`) REFERENCES `Role` (`Id`),
  CONSTRAINT `FK_UserProject_User` FOREIGN KEY (`UserId`) REFERENCES `User` (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `elmah_error` (
  `ErrorId` VARCHAR(36) NOT NULL,
  `Application` VARCHAR(255) NOT NULL,
  `Host` VARCHAR(255) NOT NULL,
  `Type` VARCHAR(255) NOT NULL,
  `Source` VARCHAR(255) NOT NULL,
  `Message` VARCHAR(255) NOT NULL,
  `User` VARCHAR(255) NOT NULL,
  `StatusCode` INT NOT NULL,
  `TimeUtc` DATETIME NOT NULL,
  `Sequence` INT NOT NULL,
  `AllXml` LONGTEXT NOT NULL,
  PRIMARY KEY (`ErrorId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `projectresource` (
  `Id` BIGINT NOT NULL AUTO_INCREMENT,
  `ProjectId` BIGINT NOT NULL,
  `ResourceId` BIGINT NOT NULL,
  `ResourceTypeId` BIGINT NOT NULL,
  `ValueProjectResource` BIGINT NOT NULL,
  `Cost` DECIMAL(18,2) NOT NULL,
  `PlanedAmount` DECIMAL(18,2) NOT NULL,
  `CreatedBy` BIGINT NOT NULL,
  `DateCreated` DATETIME NOT NULL,
  PRIMARY KEY (`Id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Messages per recipient: a Message joined with each of its MessageUser rows (read by MessageRepository); a NULL
-- IsDeleted reads as 0 (not deleted), as the repository means it: its filters become CASE expressions that drop NULLs.
CREATE VIEW `ViewMessage` AS
SELECT m.`Id`, IFNULL(m.`Type`, 0) AS `Type`, m.`Folder`, m.`CreatedBy`, IFNULL(m.`Title`, '') AS `Title`, m.`Body`, m.`Url`,
       m.`Comment`, m.`DateCreated`, p.`Name` AS `ProjectName`, mu.`IsRead`, mu.`IsReplayed`, mu.`IsForwarded`, IFNULL(mu.`IsDeleted`, 0) AS `IsDeleted`,
       u.`Name` AS `UserName`, mu.`UserId`, mu.`Id` AS `MessageUserId`, m.`MessagePriority`, m.`DateSentReceived` AS `DateSendReceived`,
       IFNULL(mu.`DeactivationDate`, m.`DeactivationDate`) AS `DeactivationDate`
FROM `Message` m
JOIN `MessageUser` mu ON mu.`MessageId` = m.`Id`
LEFT JOIN `User` u ON u.`Id` = mu.`UserId`
LEFT JOIN `Project` p ON p.`Id` = m.`ProjectId`;

DELIMITER ;;

-- Active activities of a project in tree order. Rednibroj is the outline number (1, 1.1, 1.2, 2, ...) built from
-- ParentId and OrdinalNumber; IsSumary tells whether the activity has active children; Assigned lists its users.
-- A userId other than empty/0 keeps the activities that user created or is assigned to; PriorityName is in language.
CREATE PROCEDURE `sp_GetProjectActivitiesGantt`(IN ProjectId BIGINT, IN language VARCHAR(20), IN userId VARCHAR(20))
BEGIN
  WITH RECURSIVE act AS (
    SELECT a.*, ROW_NUMBER() OVER (PARTITION BY IFNULL(a.`ParentId`, 0) ORDER BY a.`OrdinalNumber`, a.`Id`) AS rn
    FROM `Activity` a WHERE a.`ProjectId` = ProjectId AND a.`DeactivationDate` IS NULL
  ), tree AS (
    SELECT act.`Id`, CAST(act.rn AS CHAR(255)) AS Rednibroj, CAST(LPAD(act.rn, 6, '0') AS CHAR(1000)) AS SortKey
    FROM act WHERE IFNULL(act.`ParentId`, 0) = 0
    UNION ALL
    SELECT c.`Id`, CONCAT(t.Rednibroj, '.', c.rn), CONCAT(t.SortKey, '.', LPAD(c.rn, 6, '0'))
    FROM act c JOIN tree t ON c.`ParentId` = t.`Id`
  )
  SELECT t.Rednibroj, EXISTS (SELECT 1 FROM act ch WHERE ch.`ParentId` = a.`Id`) AS IsSumary,
         a.`Id`, a.`Name`, a.`Description`, a.`StartDate`, a.`EndDate`, a.`Duration`, a.`WorkingFund`, a.`Price`, a.`ParentId`,
         a.`PriorityId`, a.`Progress`, a.`EstimatedTimeHours`, a.`EstimatedTimeMinutes`, a.`Activated`, a.`DateCreated`, a.`CreatedBy`,
         a.`DeactivationDate`, a.`ProjectId`, a.`CurrencyId`, a.`OrdinalNumber`, a.`IsClosed`, a.`IsMilestone` AS IsMIlestone, a.`SolveDate`,
         (SELECT GROUP_CONCAT(u.`Name` ORDER BY u.`Name` SEPARATOR ', ') FROM `ActivityUser` au JOIN `User` u ON u.`Id` = au.`UserId`
           WHERE au.`ActivityId` = a.`Id`) AS Assigned,
         (SELECT IFNULL(MAX(epl.`Name`), MAX(ep.`Name`)) FROM `EnumPriority` ep
            LEFT JOIN `EnumPriorityLocalized` epl ON epl.`ParentId` = ep.`Id` AND epl.`LanguageCode` = language
           WHERE ep.`Id` = a.`PriorityId`) AS PriorityName
  FROM tree t JOIN act a ON a.`Id` = t.`Id`
  WHERE IFNULL(userId, '') IN ('', '0') OR a.`CreatedBy` = userId
     OR EXISTS (SELECT 1 FROM `ActivityUser` au WHERE au.`ActivityId` = a.`Id` AND au.`UserId` = userId)
  ORDER BY t.SortKey;
END;;

-- The activity of a project at outline number ordinalnumber (as numbered by sp_GetProjectActivitiesGantt): Rednibroj, Id.
CREATE PROCEDURE `sp_GetProjectActivitiesGantt_update`(IN ProjectId BIGINT, IN language VARCHAR(20), IN userId VARCHAR(20), IN ordinalnumber VARCHAR(255))
BEGIN
  WITH RECURSIVE act AS (
    SELECT a.`Id`, a.`ParentId`, a.`CreatedBy`, ROW_NUMBER() OVER (PARTITION BY IFNULL(a.`ParentId`, 0) ORDER BY a.`OrdinalNumber`, a.`Id`) AS rn
    FROM `Activity` a WHERE a.`ProjectId` = ProjectId AND a.`DeactivationDate` IS NULL
  ), tree AS (
    SELECT act.`Id`, CAST(act.rn AS CHAR(255)) AS Rednibroj FROM act WHERE IFNULL(act.`ParentId`, 0) = 0
    UNION ALL
    SELECT c.`Id`, CONCAT(t.Rednibroj, '.', c.rn) FROM act c JOIN tree t ON c.`ParentId` = t.`Id`
  )
  SELECT t.Rednibroj, t.`Id` FROM tree t WHERE t.Rednibroj = ordinalnumber;
END;;

-- Function import GetActivityAmountsByYearAndProject: sum of the prices of the active activities per start month.
CREATE PROCEDURE `GetActivityAmountsByYearAndProject`(IN projectId BIGINT, IN year INT)
BEGIN
  SELECT MONTH(a.`StartDate`) AS ActivityMonth, SUM(IFNULL(a.`Price`, 0)) AS MonthAmount, c.`Symbol` AS Currency
  FROM `Activity` a
  JOIN `Project` p ON p.`Id` = a.`ProjectId`
  LEFT JOIN `Currency` c ON c.`Id` = IFNULL(a.`CurrencyId`, p.`CurrencyId`)
  WHERE a.`DeactivationDate` IS NULL AND (projectId IS NULL OR a.`ProjectId` = projectId) AND (year IS NULL OR YEAR(a.`StartDate`) = year)
  GROUP BY MONTH(a.`StartDate`), c.`Symbol`
  ORDER BY ActivityMonth;
END;;

-- Function import GetProjectResourcesChart: planned amounts and costs of the project resources per project and
-- resource type (name in language), for active projects filtered by category, status and start year.
CREATE PROCEDURE `GetProjectResourcesChart`(IN projectCategoryId BIGINT, IN yearFrom INT, IN yearTo INT, IN statusId BIGINT, IN language VARCHAR(20))
BEGIN
  SELECT p.`Name` AS ProjectName, IFNULL(MAX(rtl.`Name`), rt.`Name`) AS ResourceType, YEAR(p.`StartDate`) AS Year,
         SUM(pr.`PlanedAmount`) AS PlanedAmount, SUM(pr.`PlanedAmount` * pr.`Cost`) AS PlanedCost, c.`Symbol` AS Currency
  FROM `projectresource` pr
  JOIN `Project` p ON p.`Id` = pr.`ProjectId`
  JOIN `ResourceType` rt ON rt.`Id` = pr.`ResourceTypeId`
  LEFT JOIN `ResourceTypeLocalized` rtl ON rtl.`ParentId` = rt.`Id` AND rtl.`LanguageCode` = language
  LEFT JOIN `Currency` c ON c.`Id` = p.`CurrencyId`
  WHERE p.`DeactivationDate` IS NULL
    AND (projectCategoryId IS NULL OR p.`ProjectCategoryId` = projectCategoryId)
    AND (statusId IS NULL OR p.`ProjectStatusId` = statusId)
    AND (yearFrom IS NULL OR YEAR(p.`StartDate`) >= yearFrom)
    AND (yearTo IS NULL OR YEAR(p.`StartDate`) <= yearTo)
  GROUP BY p.`Id`, p.`Name`, rt.`Id`, rt.`Name`, YEAR(p.`StartDate`), c.`Symbol`
  ORDER BY p.`Name`, ResourceType;
END;;

-- Function import GetFinanceReview: per active project its budget (of the organisation unit, when given) and its
-- expenses, filtered by category, project and start year.
CREATE PROCEDURE `GetFinanceReview`(IN orgUnit BIGINT, IN categoryId BIGINT, IN projectId BIGINT, IN yearFrom INT, IN yearTo INT)
BEGIN
  SELECT p.`Name` AS ProjectName,
         (SELECT GROUP_CONCAT(DISTINCT ou.`Name` SEPARATOR ', ') FROM `ProjectBudget` b JOIN `OrganizationUnit` ou ON ou.`Id` = b.`OrganizationUnitId`
           WHERE b.`ProjectId` = p.`Id` AND b.`DeactivationDate` IS NULL AND (orgUnit IS NULL OR b.`OrganizationUnitId` = orgUnit)) AS OrganizationUnit,
         pc.`Name` AS ProjectCategory, YEAR(p.`StartDate`) AS Year,
         (SELECT SUM(b.`Value`) FROM `ProjectBudget` b
           WHERE b.`ProjectId` = p.`Id` AND b.`DeactivationDate` IS NULL AND (orgUnit IS NULL OR b.`OrganizationUnitId` = orgUnit)) AS Budget,
         (SELECT SUM(e.`Price`) FROM `Expense` e WHERE e.`ProjectId` = p.`Id` AND e.`DeactivationDate` IS NULL) AS Expenses,
         c.`Symbol` AS Currency
  FROM `Project` p
  LEFT JOIN `ProjectCategory` pc ON pc.`Id` = p.`ProjectCategoryId`
  LEFT JOIN `Currency` c ON c.`Id` = p.`CurrencyId`
  WHERE p.`DeactivationDate` IS NULL
    AND (categoryId IS NULL OR p.`ProjectCategoryId` = categoryId)
    AND (projectId IS NULL OR p.`Id` = projectId)
    AND (yearFrom IS NULL OR YEAR(p.`StartDate`) >= yearFrom)
    AND (yearTo IS NULL OR YEAR(p.`StartDate`) <= yearTo)
    AND (orgUnit IS NULL OR EXISTS (SELECT 1 FROM `ProjectBudget` b WHERE b.`ProjectId` = p.`Id` AND b.`DeactivationDate` IS NULL AND b.`OrganizationUnitId` = orgUnit))
  ORDER BY p.`Name`;
END;;

DELIMITER ;

-- ---------------------------------------------------------------------------------------------------------------
-- Rows a fresh install needs
-- ---------------------------------------------------------------------------------------------------------------

-- The 8 cultures of the language switch (BasePage ?ln=).
INSERT INTO `Language` (`Id`, `Name`, `Code`) VALUES
 (1, 'Srpski', 'sr-Latn-RS'), (2, 'English', 'en-US'), (3, 'English (Australia)', 'en-AU'), (4, 'Deutsch', 'de-DE'),
 (5, 'Hrvatski', 'hr-HR'), (6, 'Español', 'es-ES'), (7, 'Slovenščina', 'sl-SI'), (8, 'Italiano', 'it-IT');

-- Roles by the ids the code compares with: 1 system administrator, 2 project manager, 4 member who may only view,
-- 7 external user (sent away from projects he is not on).
INSERT INTO `Role` (`Id`, `Name`, `IsProjectManager`, `IsSuperAdmin`) VALUES
 (1, 'Administrator', 1, 1), (2, 'Project manager', 1, 0), (4, 'Viewer', 0, 0), (7, 'External user', 0, 0);

-- Permissions: ids and names of Repository.Enumerators.Permissions, then the further names the GUI checks.
INSERT INTO `Permission` (`Id`, `Name`, `Description`, `DateCreated`, `CreatedBy`) VALUES
 (5, 'Project', 'Project', NOW(), 1),
 (6, 'ProjectNew', 'ProjectNew', NOW(), 1),
 (7, 'ProjectEdit', 'ProjectEdit', NOW(), 1),
 (8, 'ProjectView', 'ProjectView', NOW(), 1),
 (9, 'ProjectDelete', 'ProjectDelete', NOW(), 1),
 (10, 'ProjectViewAll', 'ProjectViewAll', NOW(), 1),
 (11, 'ProjectEditAll', 'ProjectEditAll', NOW(), 1),
 (12, 'ActivityDelete', 'ActivityDelete', NOW(), 1),
 (13, 'ActivityDocumentDelete', 'ActivityDocumentDelete', NOW(), 1),
 (14, 'ActivityDocumentNew', 'ActivityDocumentNew', NOW(), 1),
 (15, 'ActivityDocumentView', 'ActivityDocumentView', NOW(), 1),
 (16, 'ActivityEdit', 'ActivityEdit', NOW(), 1),
 (17, 'ActivityNew', 'ActivityNew', NOW(), 1),
 (18, 'ActivityPreprocessDelete', 'ActivityPreprocessDelete', NOW(), 1),
 (19, 'ActivityPreprocessEdit', 'ActivityPreprocessEdit', NOW(), 1),
 (20, 'ActivityPreprocessNew', 'ActivityPreprocessNew', NOW(), 1),
 (21, 'ActivityPreprocessView', 'ActivityPreprocessView', NOW(), 1),
 (22, 'ActivityReordering', 'ActivityReordering', NOW(), 1),
 (23, 'ActivityResourcesDelete', 'ActivityResourcesDelete', NOW(), 1),
 (24, 'ActivityResourcesEdit', 'ActivityResourcesEdit', NOW(), 1),
 (25, 'ActivityResourcesNew', 'ActivityResourcesNew', NOW(), 1),
 (26, 'ActivityResourcesView', 'ActivityResourcesView', NOW(), 1),
 (27, 'ActivityUpdateNew', 'ActivityUpdateNew', NOW(), 1),
 (28, 'ActivityUpdateView', 'ActivityUpdateView', NOW(), 1),
 (29, 'ActivityUserDelete', 'ActivityUserDelete', NOW(), 1),
 (30, 'ActivityUserNew', 'ActivityUserNew', NOW(), 1),
 (31, 'ActivityUserView', 'ActivityUserView', NOW(), 1),
 (32, 'ActivityView', 'ActivityView', NOW(), 1),
 (33, 'AdministrationCodeTablesDelete', 'AdministrationCodeTablesDelete', NOW(), 1),
 (34, 'AdministrationCodeTablesEdit', 'AdministrationCodeTablesEdit', NOW(), 1),
 (35, 'AdministrationCodeTablesNew', 'AdministrationCodeTablesNew', NOW(), 1),
 (36, 'AdministrationCodeTablesView', 'AdministrationCodeTablesView', NOW(), 1),
 (37, 'AdministrationRoleDelete', 'AdministrationRoleDelete', NOW(), 1),
 (38, 'AdministrationRoleEdit', 'AdministrationRoleEdit', NOW(), 1),
 (39, 'AdministrationRoleNew', 'AdministrationRoleNew', NOW(), 1),
 (40, 'AdministrationRoleView', 'AdministrationRoleView', NOW(), 1),
 (41, 'AdministrationUsersDelete', 'AdministrationUsersDelete', NOW(), 1),
 (42, 'AdministrationUsersEdit', 'AdministrationUsersEdit', NOW(), 1),
 (43, 'AdministrationUsersNew', 'AdministrationUsersNew', NOW(), 1),
 (44, 'AdministrationUsersView', 'AdministrationUsersView', NOW(), 1),
 (45, 'CalendarView', 'CalendarView', NOW(), 1),
 (46, 'MilestoneDelete', 'MilestoneDelete', NOW(), 1),
 (47, 'MilestoneEdit', 'MilestoneEdit', NOW(), 1),
 (48, 'MilestoneNew', 'MilestoneNew', NOW(), 1),
 (49, 'MilestoneView', 'MilestoneView', NOW(), 1),
 (50, 'ProjectAlterationDelete', 'ProjectAlterationDelete', NOW(), 1),
 (51, 'ProjectAlterationEdit', 'ProjectAlterationEdit', NOW(), 1),
 (52, 'ProjectAlterationNew', 'ProjectAlterationNew', NOW(), 1),
 (53, 'ProjectAlterationView', 'ProjectAlterationView', NOW(), 1),
 (54, 'ProjectApliedDelete', 'ProjectApliedDelete', NOW(), 1),
 (55, 'ProjectApliedNew', 'ProjectApliedNew', NOW(), 1),
 (56, 'ProjectApliedView', 'ProjectApliedView', NOW(), 1),
 (57, 'ProjectBudgetDelete', 'ProjectBudgetDelete', NOW(), 1),
 (58, 'ProjectBudgetEdit', 'ProjectBudgetEdit', NOW(), 1),
 (59, 'ProjectBudgetNew', 'ProjectBudgetNew', NOW(), 1),
 (60, 'ProjectBudgetView', 'ProjectBudgetView', NOW(), 1),
 (61, 'ProjectDemographicDataDelete', 'ProjectDemographicDataDelete', NOW(), 1),
 (62, 'ProjectDemographicDataEdit', 'ProjectDemographicDataEdit', NOW(), 1),
 (63, 'ProjectDemographicDataNew', 'ProjectDemographicDataNew', NOW(), 1),
 (64, 'ProjectDemographicDataView', 'ProjectDemographicDataView', NOW(), 1),
 (65, 'ProjectDocumentsDelete', 'ProjectDocumentsDelete', NOW(), 1),
 (66, 'ProjectDocumentsEdit', 'ProjectDocumentsEdit', NOW(), 1),
 (67, 'ProjectDocumentsNew', 'ProjectDocumentsNew', NOW(), 1),
 (68, 'ProjectDocumentsView', 'ProjectDocumentsView', NOW(), 1),
 (69, 'ProjectExpensesDelete', 'ProjectExpensesDelete', NOW(), 1),
 (70, 'ProjectExpensesEdit', 'ProjectExpensesEdit', NOW(), 1),
 (71, 'ProjectExpensesNew', 'ProjectExpensesNew', NOW(), 1),
 (72, 'ProjectExpensesView', 'ProjectExpensesView', NOW(), 1),
 (73, 'ProjectLocationDelete', 'ProjectLocationDelete', NOW(), 1),
 (74, 'ProjectLocationEdit', 'ProjectLocationEdit', NOW(), 1),
 (75, 'ProjectLocationNew', 'ProjectLocationNew', NOW(), 1),
 (76, 'ProjectLogMatrixDelete', 'ProjectLogMatrixDelete', NOW(), 1),
 (77, 'ProjectLogMatrixEdit', 'ProjectLogMatrixEdit', NOW(), 1),
 (78, 'ProjectLogMatrixNew', 'ProjectLogMatrixNew', NOW(), 1),
 (79, 'ProjectLogMatrixView', 'ProjectLogMatrixView', NOW(), 1),
 (80, 'ProjectProblemsDelete', 'ProjectProblemsDelete', NOW(), 1),
 (81, 'ProjectProblemsEdit', 'ProjectProblemsEdit', NOW(), 1),
 (82, 'ProjectProblemsNew', 'ProjectProblemsNew', NOW(), 1),
 (83, 'ProjectProblemsTreeDelete', 'ProjectProblemsTreeDelete', NOW(), 1),
 (84, 'ProjectProblemsTreeNew', 'ProjectProblemsTreeNew', NOW(), 1),
 (85, 'ProjectProblemsTreeView', 'ProjectProblemsTreeView', NOW(), 1),
 (86, 'ProjectProblemsView', 'ProjectProblemsView', NOW(), 1),
 (87, 'ProjectRiskDelete', 'ProjectRiskDelete', NOW(), 1),
 (88, 'ProjectRiskEdit', 'ProjectRiskEdit', NOW(), 1),
 (89, 'ProjectRiskNew', 'ProjectRiskNew', NOW(), 1),
 (90, 'ProjectRiskView', 'ProjectRiskView', NOW(), 1),
 (91, 'ProjectTargetTreeDelete', 'ProjectTargetTreeDelete', NOW(), 1),
 (92, 'ProjectTargetTreeNew', 'ProjectTargetTreeNew', NOW(), 1),
 (93, 'ProjectTargetTreeView', 'ProjectTargetTreeView', NOW(), 1),
 (94, 'ProjectUsersDelete', 'ProjectUsersDelete', NOW(), 1),
 (95, 'ProjectUsersNew', 'ProjectUsersNew', NOW(), 1),
 (96, 'ProjectUsersView', 'ProjectUsersView', NOW(), 1),
 (97, 'TaskDelete', 'TaskDelete', NOW(), 1),
 (98, 'TaskEdit', 'TaskEdit', NOW(), 1),
 (99, 'TaskNew', 'TaskNew', NOW(), 1),
 (100, 'TaskView', 'TaskView', NOW(), 1),
 (101, 'TeamMembersDelete', 'TeamMembersDelete', NOW(), 1),
 (102, 'TeamMembersEdit', 'TeamMembersEdit', NOW(), 1),
 (103, 'TeamMembersNew', 'TeamMembersNew', NOW(), 1),
 (104, 'TeamMembersView', 'TeamMembersView', NOW(), 1),
 (105, 'TimeUseDelete', 'TimeUseDelete', NOW(), 1),
 (106, 'TimeUseEdit', 'TimeUseEdit', NOW(), 1),
 (107, 'TimeUseNew', 'TimeUseNew', NOW(), 1),
 (108, 'TimeUseView', 'TimeUseView', NOW(), 1),
 (109, 'AlterationUpdateNew', 'AlterationUpdateNew', NOW(), 1),
 (110, 'AlterationUpdateView', 'AlterationUpdateView', NOW(), 1),
 (111, 'KanbanColumnAdd', 'KanbanColumnAdd', NOW(), 1),
 (112, 'KanbanColumnDelete', 'KanbanColumnDelete', NOW(), 1),
 (113, 'KanbanRowAdd', 'KanbanRowAdd', NOW(), 1),
 (114, 'KanbanRowDelete', 'KanbanRowDelete', NOW(), 1),
 (115, 'ProblemUpdateNew', 'ProblemUpdateNew', NOW(), 1),
 (116, 'ProblemUpdateView', 'ProblemUpdateView', NOW(), 1),
 (117, 'ProjectLocationView', 'ProjectLocationView', NOW(), 1),
 (118, 'ProjectResourceAdd', 'ProjectResourceAdd', NOW(), 1),
 (119, 'ProjectResourceDelete', 'ProjectResourceDelete', NOW(), 1),
 (120, 'ProjectResourceEdit', 'ProjectResourceEdit', NOW(), 1),
 (121, 'ProjectResourceView', 'ProjectResourceView', NOW(), 1);

-- Administrator: every permission; project manager: all but the administration ones; viewer and external user: the
-- View permissions (external users not ProjectViewAll).
INSERT INTO `RolePermission` (`RoleId`, `PermissionId`) SELECT 1, `Id` FROM `Permission`;
INSERT INTO `RolePermission` (`RoleId`, `PermissionId`) SELECT 2, `Id` FROM `Permission` WHERE `Name` NOT LIKE 'Administration%';
INSERT INTO `RolePermission` (`RoleId`, `PermissionId`) SELECT 4, `Id` FROM `Permission` WHERE `Name` LIKE '%View' AND `Name` NOT LIKE 'Administration%';
INSERT INTO `RolePermission` (`RoleId`, `PermissionId`) SELECT 7, `Id` FROM `Permission` WHERE `Name` LIKE '%View' AND `Name` NOT LIKE 'Administration%' AND `Name` <> 'ProjectViewAll';

-- The administrator (user name admin). Password: Utilities.Text.AesCrypt.EncryptStringAES(password, "<AES_PASSPHRASE>").
INSERT INTO `User` (`Id`, `Name`, `UserName`, `Email`, `Password`, `RoleId`, `CreatedBy`, `DateCreated`) VALUES
 (1, 'Administrator', 'admin', 'admin@localhost', 'EAAAAHRRkZEQMH1mUuwLF8HUxX9++p2xBEaRY8Caind8EDdu', 1, 1, NOW());

-- Code tables
INSERT INTO `Currency` (`Id`, `Code`, `Display`, `IsDefault`, `Name`, `Rate`, `Symbol`, `CreatedBy`, `DateCreated`) VALUES
 (1, 'EUR', 'EUR', 1, 'Euro', 1, '€', 1, NOW()), (2, 'USD', 'USD', 0, 'US dollar', 1, '$', 1, NOW());
INSERT INTO `EnumPriority` (`Id`, `Name`) VALUES (1, 'High'), (2, 'Low'), (3, 'Normal');
INSERT INTO `EnumInfluence` (`Id`, `Name`) VALUES (1, 'High'), (2, 'Low'), (3, 'Normal');
INSERT INTO `EnumProbability` (`Id`, `Name`, `Description`) VALUES (1, 'High', 'High'), (2, 'Low', 'Low'), (3, 'Normal', 'Normal');
-- Predecessor types are the Gantt link types 0..3.
INSERT INTO `EnumPreprocessType` (`Id`, `Name`) VALUES (0, 'Finish to start'), (1, 'Start to start'), (2, 'Finish to finish'), (3, 'Start to finish');
INSERT INTO `EnumUploadType` (`Id`, `Name`, `Description`) VALUES (1, 'File', 'Uploaded file');
INSERT INTO `ProjectStatus` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'ACT', 'Active', 1, NOW()), (2, 'FIN', 'Finished', 1, NOW());
INSERT INTO `ProjectCategory` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'GEN', 'General', 1, NOW());
INSERT INTO `ProjectPriority` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'HIGH', 'High', 1, NOW()), (2, 'LOW', 'Low', 1, NOW()), (3, 'NORMAL', 'Normal', 1, NOW());
INSERT INTO `ProjectInAccordanceWith` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'PLAN', 'Annual plan', 1, NOW());
INSERT INTO `ProjectLocation` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'HQ', 'Head office', 1, NOW());
INSERT INTO `ProjectUser` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'CIT', 'Citizens', 1, NOW());
INSERT INTO `InstitutionType` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'PUB', 'Public institution', 1, NOW()), (2, 'PRV', 'Private company', 1, NOW());
INSERT INTO `OrganizationUnit` (`Id`, `Code`, `Name`, `InstitutionTypeId`, `CreatedBy`, `DateCreated`) VALUES (1, 'HQ', 'Head office', 1, 1, NOW());
INSERT INTO `ExpenseType` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'MAT', 'Material', 1, NOW()), (2, 'TRV', 'Travel', 1, NOW()), (3, 'SRV', 'Services', 1, NOW());
INSERT INTO `ResourceType` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'HR', 'Human resources', 1, NOW()), (2, 'MAT', 'Material', 1, NOW()), (3, 'EQ', 'Equipment', 1, NOW());
INSERT INTO `ResourceTypeLocalized` (`Code`, `LanguageCode`, `Name`, `ParentId`, `CreatedBy`, `DateCreated`)
 SELECT r.`Code`, l.`Code`, r.`Name`, r.`Id`, 1, NOW() FROM `Language` l CROSS JOIN `ResourceType` r ORDER BY r.`Id`, l.`Id`;
INSERT INTO `ResourceMesurmentUnit` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES (1, 'h', 'Hour', 1, NOW()), (2, 'pcs', 'Piece', 1, NOW()), (3, 'd', 'Day', 1, NOW());
INSERT INTO `KanbanColor` (`Id`, `Code`, `Name`, `CreatedBy`, `DateCreated`) VALUES
 (1, '#3498DB', 'Blue', 1, NOW()), (2, '#F39C12', 'Orange', 1, NOW()), (3, '#2ECC71', 'Green', 1, NOW()), (4, '#E74C3C', 'Red', 1, NOW()),
 (11, '#95A5A6', 'Grey', 1, NOW());
INSERT INTO `KanbanColumn` (`Id`, `Name`, `Description`, `ColumnColor`, `CreatedBy`, `DateCreated`) VALUES
 (1, 'ToDo', 'To do', 1, 1, NOW()), (2, 'InProgress', 'In progress', 2, 1, NOW()), (3, 'Done', 'Done', 3, 1, NOW());
INSERT INTO `KanbanColumnsLocalized` (`LanguageCode`, `ParentId`, `Name`, `Description`)
 SELECT l.`Code`, k.`Id`, k.`Name`, k.`Description` FROM `Language` l CROSS JOIN `KanbanColumn` k ORDER BY k.`Id`, l.`Id`;
-- The board's default row (swimlane): settings and cards with row id 0 are in it; the board finds it by the name "default".
INSERT INTO `KanbanRow` (`Id`, `Name`, `Description`, `CreatedBy`, `DateCreated`) VALUES (0, 'default', 'Default', 1, NOW());
-- Mail goes to an SMTP server on this machine.
INSERT INTO `Mailsetting` (`Id`, `mailServer`, `mailUsername`, `mailPassword`, `mailPort`, `mailFrom`, `enableSSL`, `DateCreated`,
  `IsMailValidated`, `protocol`, `DisplayName`, `useWebService`, `IsActive`) VALUES
 (1, '127.0.0.1', 'pm', '', 2525, 'pm@localhost', 0, NOW(), 1, 'smtp', 'Project management', 0, 1);

SET FOREIGN_KEY_CHECKS = 1;
