-- Back end's database: the tables and stored procedures that src/DAL calls, written for MariaDB,
-- which stands in for SQL Server behind stubs/SqlServer. One run drops and re-creates them all:
--   mariadb backend < db/schema.sql
-- A procedure declares no arguments. The stand-in sets one session variable per parameter of the
-- call, with the parameter's own name, so a procedure reads @pkGameID where the DAL sends
-- @pkGameID; a parameter the caller leaves out reads NULL.

DELIMITER //

-- Back-office accounts (the table Controller calls Aspnet_Admin), with the one seeded account.
DROP TABLE IF EXISTS Aspnet_Admin //
CREATE TABLE Aspnet_Admin (
  pkAdminID INT AUTO_INCREMENT PRIMARY KEY,
  varUserName VARCHAR(50) NOT NULL DEFAULT '',
  varPassword VARCHAR(50) NOT NULL DEFAULT ''
) //
INSERT INTO Aspnet_Admin (varUserName, varPassword) VALUES ('admin', 'admin') //

DROP PROCEDURE IF EXISTS spValidateLogin //
CREATE PROCEDURE spValidateLogin()
BEGIN
  SELECT pkAdminID FROM Aspnet_Admin
  WHERE varUserName = @varUserName AND varPassword = @varPassword;
END //

-- Visitor requests.
DROP TABLE IF EXISTS tblRequest //
CREATE TABLE tblRequest (
  pkRequestID INT AUTO_INCREMENT PRIMARY KEY,
  varUserName VARCHAR(50) NOT NULL DEFAULT '',
  varUserEmail VARCHAR(50) NOT NULL DEFAULT '',
  varType VARCHAR(50) NOT NULL DEFAULT '',
  varTypeDetails VARCHAR(50) NOT NULL DEFAULT '',
  varTitle VARCHAR(50) NOT NULL DEFAULT ''
) //

DROP PROCEDURE IF EXISTS spAddRequest //
CREATE PROCEDURE spAddRequest()
BEGIN
  INSERT INTO tblRequest (varUserName, varUserEmail, varType, varTypeDetails, varTitle)
  VALUES (@varUserName, @varUserEmail, @varType, @varTypeDetails, @varTitle);
  SELECT LAST_INSERT_ID();
END //

DELIMITER ;
