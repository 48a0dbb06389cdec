-- Messages of the contact form (Welbefen_ManageContacts, called without an action), in MariaDB's dialect.
CREATE TABLE Contacts (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  Name VARCHAR(100) NULL,
  Email VARCHAR(100) NULL,
  PhoneNo VARCHAR(30) NULL,
  Subject VARCHAR(200) NULL,
  Message TEXT NULL,
  CreatedDate DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

DELIMITER //
CREATE PROCEDURE Welbefen_ManageContacts(IN Name VARCHAR(100), IN Email VARCHAR(100), IN PhoneNo VARCHAR(30),
  IN Subject VARCHAR(200), IN Message TEXT)
BEGIN
  INSERT INTO Contacts (Name, Email, PhoneNo, Subject, Message) VALUES (Name, Email, PhoneNo, Subject, Message);
END//
DELIMITER ;
