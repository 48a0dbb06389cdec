-- Roles of the B2B sites (CheckWork_ManageRoles), in MariaDB's dialect. TypeName 'Member' marks the
-- member types that registration offers (FE_ManageMyAccounts GET_ROLES).
CREATE TABLE Roles (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RoleName VARCHAR(50) NOT NULL,
  TypeName VARCHAR(50) NULL,
  Description VARCHAR(250) NULL
);
INSERT INTO Roles (RoleName, TypeName, Description) VALUES
  ('Administrator', 'Admin', 'Manages the marketplace'),
  ('Supplier', 'Member', 'Sells products'),
  ('Buyer', 'Member', 'Buys products');

DELIMITER //
CREATE PROCEDURE CheckWork_ManageRoles(IN ActionName VARCHAR(50), IN RoleName VARCHAR(50), IN TypeName VARCHAR(50),
  IN Description VARCHAR(250), IN Role_Id INT)
BEGIN
  IF ActionName = 'SELECT_ROLES' THEN
    SELECT r.RoleName, r.Id, r.TypeName, r.Description FROM Roles r ORDER BY r.Id;
  ELSEIF ActionName = 'SELECT_ROLE' THEN
    SELECT r.RoleName, r.Id, r.TypeName, r.Description FROM Roles r WHERE r.Id = Role_Id;
  ELSEIF ActionName = 'INSERT_ROLE' THEN
    INSERT INTO Roles (RoleName, TypeName, Description) VALUES (RoleName, TypeName, Description);
  ELSEIF ActionName = 'UPDATE_ROLE' THEN
    UPDATE Roles r SET r.RoleName = RoleName, r.TypeName = TypeName, r.Description = Description WHERE r.Id = Role_Id;
  ELSEIF ActionName = 'DELETE_ROLE' THEN
    DELETE FROM Roles WHERE Id = Role_Id;
  END IF;
END//
DELIMITER ;
