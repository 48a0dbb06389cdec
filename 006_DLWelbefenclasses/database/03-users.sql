-- Welbefen_ManageUsers: accounts, sign-in, profile, password tokens, PayPal account, followers and
-- the administrator's account. Passwords arrive already hashed by the caller and are compared as
-- given. Writes end with their DML so that the call reports its affected rows.
SET NAMES utf8mb4;

-- The administrator of /adminlogin: admin@welbefen.local, password hashed with
-- StringCryptography.GetMD5HashData like the users' passwords.
INSERT INTO AdminUsers (Email, Password, FirstName, LastName)
VALUES ('admin@welbefen.local', '27174170250190250128149109127146220227408980', 'Admin', 'Welbefen');

DELIMITER //
CREATE PROCEDURE Welbefen_ManageUsers(
  IN ActionName VARCHAR(50),
  IN email VARCHAR(150),
  IN password VARCHAR(200),
  IN user_id INT,
  IN `datetime` DATETIME,
  IN firstname VARCHAR(100),
  IN lastname VARCHAR(100),
  INOUT id INT,
  IN facebookid VARCHAR(50),
  IN facebookimagepath VARCHAR(500),
  IN forgotpassemail VARCHAR(150),
  IN TokenData VARCHAR(200),
  IN ExpiryDate DATETIME,
  IN Title VARCHAR(255),
  IN Description TEXT,
  IN Country VARCHAR(100),
  IN Language VARCHAR(50),
  IN FaceBookAccount VARCHAR(255),
  IN TwitterAccount VARCHAR(255),
  IN LinkedInAccount VARCHAR(255),
  IN ModifiedDate DATETIME,
  IN City VARCHAR(100),
  IN ProfilePhoto VARCHAR(255),
  IN FacebookIdsList TEXT,
  IN FollowerId INT)
BEGIN
  IF ActionName = 'UserRegistration' THEN
    -- The new user's id comes back in @id; 0 when the e-mail is already registered.
    IF EXISTS (SELECT 1 FROM Users u WHERE u.Email = email) THEN
      SET id = 0;
    ELSE
      INSERT INTO Users (Email, Password, FirstName, LastName, CreatedDate)
      VALUES (email, password, firstname, lastname, COALESCE(`datetime`, NOW()));
      SET id = LAST_INSERT_ID();
    END IF;

  ELSEIF ActionName = 'UserLogin' THEN
    SELECT u.User_Id, u.Email, u.FirstName, u.LastName, u.ProfilePhoto
    FROM Users u WHERE u.Email = email AND u.Password = password;

  ELSEIF ActionName = 'UserfbRegistration' THEN
    -- A Facebook sign-up of an e-mail already registered joins the Facebook id to that account.
    SET id = (SELECT u.User_Id FROM Users u WHERE u.Email = email);
    IF id IS NULL THEN
      INSERT INTO Users (Email, Password, FirstName, LastName, FacebookId, FacebookImagepath)
      VALUES (email, password, firstname, lastname, facebookid, facebookimagepath);
      SET id = LAST_INSERT_ID();
    ELSE
      UPDATE Users u SET u.FacebookId = facebookid,
        u.FacebookImagepath = COALESCE(facebookimagepath, u.FacebookImagepath)
      WHERE u.User_Id = id;
    END IF;

  ELSEIF ActionName = 'UserfbLogin' THEN
    SELECT u.User_Id, u.Email, u.FirstName, u.LastName, u.ProfilePhoto, u.FacebookId, u.FacebookImagepath
    FROM Users u WHERE u.Email = email;

  ELSEIF ActionName = 'ForgotPassEmailAvalCheck' THEN
    SELECT u.User_Id, u.Email, u.FirstName, u.LastName
    FROM Users u WHERE u.Email = forgotpassemail;

  ELSEIF ActionName = 'Insertpasswordtoken' THEN
    INSERT INTO PasswordTokens (User_Id, TokenData, ExpiryDate) VALUES (user_id, TokenData, ExpiryDate);

  ELSEIF ActionName = 'GetForgotUser_Id' THEN
    -- Only a token that has not expired names its user.
    SELECT t.User_Id FROM PasswordTokens t
    WHERE t.TokenData = TokenData AND t.ExpiryDate >= NOW()
    ORDER BY t.Token_Id DESC LIMIT 1;

  ELSEIF ActionName = 'UserProfile' THEN
    SELECT u.User_Id, u.Email, u.ProfilePhoto, u.FirstName, u.LastName, u.Headline, u.Description,
      u.Country, u.Language, u.FaceBookAccount, u.TwitterAccount, u.LinkedInAccount, u.City,
      u.TeacherCredentials, u.FacebookImagepath, u.CreatedDate
    FROM Users u WHERE u.User_Id = user_id;

  ELSEIF ActionName = 'UpdateProfileTable' THEN
    UPDATE Users u SET u.FirstName = firstname, u.LastName = lastname,
      u.Email = COALESCE(NULLIF(email, ''), u.Email), u.Headline = Title, u.Description = Description,
      u.Country = Country, u.Language = Language, u.FaceBookAccount = FaceBookAccount,
      u.TwitterAccount = TwitterAccount, u.LinkedInAccount = LinkedInAccount,
      u.City = City, u.ModifiedDate = COALESCE(ModifiedDate, NOW())
    WHERE u.User_Id = user_id;

  ELSEIF ActionName = 'UpdateProfileImage' THEN
    UPDATE Users u SET u.ProfilePhoto = ProfilePhoto, u.ModifiedDate = NOW() WHERE u.User_Id = user_id;

  ELSEIF ActionName = 'GetUserId' THEN
    SELECT u.User_Id, u.Email FROM Users u WHERE u.Email = email;

  ELSEIF ActionName = 'UpdateUserPwd' THEN
    -- A new password spends the user's reset tokens.
    DELETE FROM PasswordTokens WHERE PasswordTokens.User_Id = user_id;
    UPDATE Users u SET u.Password = password, u.ModifiedDate = COALESCE(`datetime`, NOW())
    WHERE u.User_Id = user_id;

  ELSEIF ActionName = 'paypalaccount' THEN
    UPDATE Users u SET u.PaypalEmail = email, u.PaypalDate = COALESCE(`datetime`, NOW()) WHERE u.User_Id = id;

  ELSEIF ActionName = 'GetPayPalAccount' THEN
    SELECT u.User_Id, u.PaypalEmail, u.PaypalDate FROM Users u
    WHERE u.User_Id = id AND u.PaypalEmail IS NOT NULL;

  ELSEIF ActionName = 'deletepaypalaccount' THEN
    UPDATE Users u SET u.PaypalEmail = NULL, u.PaypalDate = NULL WHERE u.User_Id = id;

  ELSEIF ActionName = 'InsertFBFollowers' THEN
    -- The user follows each registered account whose Facebook id is in the comma-separated list.
    INSERT IGNORE INTO Followers (User_Id, FollowerId)
    SELECT user_id, u.User_Id FROM Users u
    WHERE u.FacebookId IS NOT NULL AND FIND_IN_SET(u.FacebookId, REPLACE(FacebookIdsList, ' ', '')) > 0
      AND u.User_Id <> user_id;

  ELSEIF ActionName = 'InsertFollowers' THEN
    INSERT IGNORE INTO Followers (User_Id, FollowerId) VALUES (user_id, FollowerId);

  ELSEIF ActionName = 'GetFollower' THEN
    SELECT f.Id, f.User_Id, f.FollowerId FROM Followers f
    WHERE f.User_Id = user_id AND f.FollowerId = FollowerId;

  ELSEIF ActionName = 'DeleteFollowers' THEN
    DELETE FROM Followers WHERE Followers.User_Id = user_id AND Followers.FollowerId = FollowerId;

  ELSEIF ActionName = 'GetFollowers' THEN
    -- The accounts that follow user_id.
    SELECT u.User_Id AS UserId, u.Email, u.ProfilePhoto, u.FirstName, u.LastName
    FROM Followers f JOIN Users u ON u.User_Id = f.User_Id
    WHERE f.FollowerId = user_id ORDER BY f.CreatedDate DESC;

  ELSEIF ActionName = 'Getprofileimageexstornot' THEN
    SELECT u.User_Id, u.ProfilePhoto, u.FacebookImagepath FROM Users u WHERE u.Email = email;

  ELSEIF ActionName = 'UpdateFBimagepath' THEN
    UPDATE Users u SET u.FacebookImagepath = facebookimagepath WHERE u.User_Id = user_id;

  ELSEIF ActionName = 'AdminLogin' THEN
    SELECT a.AdminUser_Id, a.Email, a.FirstName, a.LastName FROM AdminUsers a
    WHERE a.Email = email AND a.Password = password;

  ELSEIF ActionName = 'GetAdminInfo' THEN
    SELECT a.AdminUser_Id, a.Email, a.FirstName, a.LastName FROM AdminUsers a WHERE a.Email = email;

  ELSEIF ActionName = 'UpdateAdminUserPwd' THEN
    UPDATE AdminUsers a SET a.Password = password, a.ModifiedDate = NOW() WHERE a.AdminUser_Id = user_id;

  ELSEIF ActionName = 'Getadminemailformailsend' THEN
    SELECT a.Email AS adminEmail FROM AdminUsers a ORDER BY a.AdminUser_Id LIMIT 1;
  END IF;
END//
DELIMITER ;
