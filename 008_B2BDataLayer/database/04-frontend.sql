-- The public sites' procedures (WebLayout, MiniWebSites, Shopping): accounts, members, lookup lists,
-- products, pages and mini-sites, and the older procedures that only unreached code calls.
DELIMITER //

-- Front-end accounts. A login or a verification link that matches returns the account (the
-- session's LoggedAccount); one that does not returns no result set.
CREATE PROCEDURE FE_ManageMyAccounts(IN ActionName VARCHAR(50), IN RandomId VARCHAR(50), IN Email VARCHAR(255),
  IN hashedPassword VARCHAR(100), IN FirstName VARCHAR(100), IN LastName VARCHAR(100), IN MyPhoto VARCHAR(100),
  IN IsActive TINYINT(1), IN IsAnonymous TINYINT(1), IN Role_Id INT, IN Email_VerificationCode VARCHAR(100),
  OUT HasEmailVerified TINYINT(1), OUT OUTPUT_MSG VARCHAR(100), IN User_Id INT, IN Gender VARCHAR(100), IN DOB DATETIME)
BEGIN
  DECLARE accountId INT DEFAULT NULL;
  IF ActionName = 'GET_ROLES' THEN
    SELECT r.RoleName, r.Id AS RoleId FROM Roles r WHERE r.TypeName = 'Member' ORDER BY r.Id;
  ELSEIF ActionName = 'REGISTER_ACCOUNT' THEN
    -- An e-mail already registered inserts nothing (0 rows).
    INSERT INTO Users (RandomId, Email_Id, hashedPassword, First_Name, Last_Name, MyPhoto, IsActive, IsAnonymous, Role_Id,
      Email_VerificationCode, HasEmailVerified)
    SELECT RandomId, Email, hashedPassword, FirstName, LastName, NULLIF(MyPhoto, ''), COALESCE(IsActive, 0), COALESCE(IsAnonymous, 0),
      Role_Id, Email_VerificationCode, 0 FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM Users u WHERE u.Email_Id = Email);
  ELSEIF ActionName = 'VERIFY_LOGIN' THEN
    SELECT u.Id, u.HasEmailVerified INTO accountId, HasEmailVerified FROM Users u
    WHERE u.Email_Id = Email AND u.hashedPassword = hashedPassword;
    IF accountId IS NULL THEN
      SET HasEmailVerified = 0, OUTPUT_MSG = 'Invalid email or password.';
    ELSE
      SET OUTPUT_MSG = '';
      SELECT u.Id, u.Email_Id, u.First_Name, u.Last_Name, u.DOB, u.Gender, u.MyPhoto, u.RandomId, u.Role_Id
      FROM Users u WHERE u.Id = accountId;
    END IF;
  ELSEIF ActionName = 'UPDATE_MAIL_VERIFICATION' THEN
    -- A link works once: the code is spent when the address is verified.
    SELECT u.Id INTO accountId FROM Users u WHERE u.Email_VerificationCode = Email_VerificationCode AND COALESCE(Email_VerificationCode, '') <> '';
    IF accountId IS NOT NULL THEN
      UPDATE Users u SET u.HasEmailVerified = 1, u.IsActive = 1, u.Email_VerificationCode = NULL WHERE u.Id = accountId;
      SELECT u.Id, u.Email_Id, u.First_Name, u.Last_Name, u.DOB, u.Gender, u.MyPhoto, u.RandomId, u.Role_Id
      FROM Users u WHERE u.Id = accountId;
    END IF;
  ELSEIF ActionName = 'UPDATE_RESEND_MAIL_VERIFICATION' THEN
    UPDATE Users u SET u.Email_VerificationCode = Email_VerificationCode WHERE u.Email_Id = Email;
  ELSEIF ActionName = 'SavePersonalDetail' THEN
    -- No new photo keeps the stored one; an unset date of birth stays unset.
    UPDATE Users u SET u.First_Name = FirstName, u.Last_Name = LastName, u.Gender = Gender,
      u.DOB = IF(YEAR(DOB) > 1900, DOB, u.DOB), u.MyPhoto = COALESCE(NULLIF(MyPhoto, ''), u.MyPhoto)
    WHERE u.Id = User_Id;
  END IF;
END//

CREATE PROCEDURE sp_members(IN ActionName VARCHAR(50), IN callmethod VARCHAR(50), IN Email VARCHAR(255), IN memberemail VARCHAR(255))
BEGIN
  IF ActionName = 'CHECK_EMAIL_AVAILABILITY' THEN
    SELECT COUNT(*) AS EmailCount FROM Users u WHERE u.Email_Id = Email;
  ELSEIF callmethod = 'getpersonalprofile' THEN
    -- T1 (the first contact) comes whenever T0 does. Gender reads 1 for male, 0 for female.
    IF EXISTS (SELECT 1 FROM Users u WHERE u.Email_Id = memberemail) THEN
      SELECT u.First_Name AS FirstName, u.MiddleName, u.Last_Name AS LastName, IF(LOWER(u.Gender) = 'male', 1, 0) AS Gender
      FROM Users u WHERE u.Email_Id = memberemail;
      SELECT c.Address1, c.Address2, c.Country_Id AS CountryId, c.State_Id AS StateId, c.City_Id AS CityId, c.ZipCode,
        c.TelephoneNo, c.MobileNo, c.FaxNo, c.WebSite AS Website
      FROM Users u JOIN Contacts c ON c.User_Id = u.Id WHERE u.Email_Id = memberemail ORDER BY c.Id LIMIT 1;
    END IF;
  ELSEIF callmethod = 'memberroles' THEN
    SELECT r.RoleName, r.Id AS RoleId FROM Roles r WHERE r.TypeName = 'Member' ORDER BY r.Id;
  ELSEIF callmethod = 'ResendMemberVerificationLink' THEN
    SELECT u.Email_Id, u.First_Name, u.Last_Name, u.Email_VerificationCode FROM Users u
    WHERE u.Email_Id = memberemail AND u.HasEmailVerified = 0;
  END IF;
  -- 'savecompanyprofile' is sent with no values, so it changes nothing.
END//

-- Lookup lists of the member forms; category lists start with the "-1" placeholder row.
CREATE PROCEDURE sp_common(IN callmethod VARCHAR(50), IN countryid INT, IN stateid INT, IN masterCategoryId INT)
BEGIN
  IF callmethod = 'getcountries' THEN
    SELECT n.CountryName, n.Id AS CountryId, n.Flagname FROM Countries n ORDER BY n.CountryName;
  ELSEIF callmethod = 'getstates' THEN
    SELECT s.StateName, s.Id AS StateId FROM States s WHERE s.Country_Id = countryid ORDER BY s.StateName;
  ELSEIF callmethod = 'getcities' THEN
    SELECT ci.CityName, ci.Id AS CityId FROM Cities ci WHERE ci.State_Id = stateid ORDER BY ci.CityName;
  ELSEIF callmethod = 'getbusinesstypes' THEN
    SELECT b.BusinessTypeName AS BusinessName, b.Id AS BusinessTypeId FROM BusinessTypes b ORDER BY b.Id;
  ELSEIF callmethod = 'getcontacttypes' THEN
    SELECT t.ContactTypeName, t.Id AS ContactTypeId FROM ContactTypes t ORDER BY t.Id;
  ELSEIF callmethod IN ('ParentCategory', 'ChildCategory') THEN
    SELECT x.CategoryName, x.recId FROM (
      SELECT '-select category-' AS CategoryName, -1 AS recId, -1 AS Position
      UNION ALL
      SELECT c.CategoryName, c.Id, c.Position FROM Categories c
      WHERE c.IsActive = 1 AND c.Parent_Id = IF(callmethod = 'ParentCategory', 0, masterCategoryId)) x
    ORDER BY x.Position, x.CategoryName;
  END IF;
END//

CREATE PROCEDURE sp_products(IN CallMethod VARCHAR(50), IN memberemail VARCHAR(255), IN ProductName VARCHAR(255),
  IN ProductKeyword VARCHAR(1000), IN ListDesc TEXT, IN ProductPhoto VARCHAR(255), IN CategoryId INT, IN MaterialId INT,
  IN IndustrialUseId INT, IN SealingTypeId INT, IN SurfaceHandlingId INT, IN PlaceofOriginId INT, IN BrandName VARCHAR(255),
  IN ModelNumber VARCHAR(255), IN ProductDesc MEDIUMTEXT, IN MinOrder VARCHAR(50), IN MinOrderUnitTypeId INT,
  IN FOBPriceCurrencyId INT, IN FOBPriceStart DECIMAL(18,2), IN FOBPriceEnd DECIMAL(18,2), IN FOBPriceUnitTypeId INT,
  IN Port VARCHAR(255), IN PaymentTerms INT, IN ProductionCapacity VARCHAR(255), IN ProductionCapacityUnitTypeId INT,
  IN ProductionCapacityTimeId INT, IN DeliveryTime VARCHAR(255), IN PackagingDetails TEXT, IN ProductId INT, IN recId INT,
  IN PageNumber INT, IN PageSize INT, IN User_Id INT)
BEGIN
  DECLARE memberId INT DEFAULT NULL;
  DECLARE total INT;
  DECLARE skipRows INT;
  IF CallMethod = 'postorsave' THEN
    -- A member posts or edits a product; a name the member already uses is refused (0 rows). The
    -- member is looked up inside the write, since a SELECT ... INTO would count as a row.
    SET memberId = (SELECT u.Id FROM Users u WHERE u.Email_Id = memberemail);
    IF COALESCE(ProductId, 0) = 0 THEN
      INSERT INTO Products (User_Id, Category_Id, ProductName, Keyword, ShortDescription, PrimaryPhoto, MaterialId, IndustrialUseId,
        SealingTypeId, SurfaceHandlingId, PlaceofOriginId, BrandName, ModelNumber, LongDescription, MinOrder, MinOrderUnitTypeId,
        FOBPriceCurrencyId, FOBPriceStart, FOBPriceEnd, FOBPriceUnitTypeId, Port, PaymentTerms, ProductionCapacity,
        ProductionCapacityUnitTypeId, ProductionCapacityTimeId, DeliveryTime, PackagingDetails)
      SELECT memberId, NULLIF(CategoryId, 0), ProductName, ProductKeyword, ListDesc, NULLIF(ProductPhoto, ''), MaterialId, IndustrialUseId,
        SealingTypeId, SurfaceHandlingId, PlaceofOriginId, BrandName, ModelNumber, ProductDesc, MinOrder, MinOrderUnitTypeId,
        FOBPriceCurrencyId, FOBPriceStart, FOBPriceEnd, FOBPriceUnitTypeId, Port, PaymentTerms, ProductionCapacity,
        ProductionCapacityUnitTypeId, ProductionCapacityTimeId, DeliveryTime, PackagingDetails FROM DUAL
      WHERE memberId IS NOT NULL AND NOT EXISTS (SELECT 1 FROM Products p WHERE p.User_Id = memberId AND p.ProductName = ProductName);
    ELSE
      UPDATE Products p SET p.Category_Id = NULLIF(CategoryId, 0), p.ProductName = ProductName, p.Keyword = ProductKeyword,
        p.ShortDescription = ListDesc, p.PrimaryPhoto = COALESCE(NULLIF(ProductPhoto, ''), p.PrimaryPhoto), p.MaterialId = MaterialId,
        p.IndustrialUseId = IndustrialUseId, p.SealingTypeId = SealingTypeId, p.SurfaceHandlingId = SurfaceHandlingId,
        p.PlaceofOriginId = PlaceofOriginId, p.BrandName = BrandName, p.ModelNumber = ModelNumber, p.LongDescription = ProductDesc,
        p.MinOrder = MinOrder, p.MinOrderUnitTypeId = MinOrderUnitTypeId, p.FOBPriceCurrencyId = FOBPriceCurrencyId,
        p.FOBPriceStart = FOBPriceStart, p.FOBPriceEnd = FOBPriceEnd, p.FOBPriceUnitTypeId = FOBPriceUnitTypeId, p.Port = Port,
        p.PaymentTerms = PaymentTerms, p.ProductionCapacity = ProductionCapacity,
        p.ProductionCapacityUnitTypeId = ProductionCapacityUnitTypeId, p.ProductionCapacityTimeId = ProductionCapacityTimeId,
        p.DeliveryTime = DeliveryTime, p.PackagingDetails = PackagingDetails, p.Date_Modified = NOW()
      WHERE p.Id = ProductId AND p.User_Id = memberId AND NOT EXISTS (SELECT 1 FROM (SELECT x.Id, x.User_Id, x.ProductName FROM Products x) o
        WHERE o.User_Id = memberId AND o.ProductName = ProductName AND o.Id <> ProductId);
    END IF;
  ELSEIF CallMethod = 'getproductlistbycategoryId' THEN
    -- Four tables: T0 the page of active products under the category, T1 its subcategories,
    -- T2 the totals, T3 the category's path and its product counts one to four levels down.
    SELECT COUNT(*) INTO total FROM vw_Products v WHERE v.IsActive = 1 AND recId IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id);
    SET PageSize = COALESCE(NULLIF(PageSize, 0), 10);
    SET skipRows = GREATEST(COALESCE(PageNumber, 1) - 1, 0) * PageSize;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 AND recId IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id)
    ORDER BY v.Position, v.Id DESC LIMIT skipRows, PageSize;
    SELECT c.Id AS recId, c.CategoryName FROM Categories c WHERE c.Parent_Id = recId AND c.IsActive = 1 ORDER BY c.Position, c.CategoryName;
    SELECT total AS TotalRecords, CEILING(total / PageSize) AS totalpages;
    SELECT v.node_name, v.node_recID, v.up1_name, v.up1_recID, v.up2_name, v.up2_recID, v.up3_name, v.up3_recID,
      (SELECT COUNT(*) FROM vw_Products p WHERE p.IsActive = 1 AND p.Category_Id = recId) AS cat1count,
      (SELECT COUNT(*) FROM vw_Products p WHERE p.IsActive = 1 AND p.up1_Id = recId) AS cat2count,
      (SELECT COUNT(*) FROM vw_Products p WHERE p.IsActive = 1 AND p.up2_Id = recId) AS cat3count,
      (SELECT COUNT(*) FROM vw_Products p WHERE p.IsActive = 1 AND p.up3_Id = recId) AS cat4count
    FROM (SELECT 1 AS one) d LEFT JOIN vw_CategoryPath v ON v.Id = recId;
  ELSEIF CallMethod = 'getproductdetailswithcompanyprofile' THEN
    -- T0 the product with its supplier (place from the first contact; MyPhoto as the photo's address),
    -- T1 its category path, T2 its long description.
    IF EXISTS (SELECT 1 FROM Products p WHERE p.Id = ProductId) THEN
      SELECT p.Id AS Product_Id, p.ProductName, p.PrimaryPhoto, u.RandomId, co.CompanyMiniWebName, co.CompanyName, co.CompanyIntroduction,
        ci.CityName, s.StateName, n.CountryName, n.Flagname,
        (SELECT COUNT(*) FROM Products x WHERE x.User_Id = p.User_Id AND x.IsActive = 1) AS TotalProductsCount, b.BusinessTypeName,
        IF(COALESCE(u.MyPhoto, '') = '', '', CONCAT('/Uploads/', u.RandomId, '/MyPhotos/', u.MyPhoto)) AS MyPhoto,
        CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName
      FROM Products p LEFT JOIN Users u ON u.Id = p.User_Id LEFT JOIN Companies co ON co.User_Id = p.User_Id
      LEFT JOIN BusinessTypes b ON b.Id = co.BusinessType_Id
      LEFT JOIN Contacts c ON c.Id = (SELECT MIN(c2.Id) FROM Contacts c2 WHERE c2.User_Id = p.User_Id)
      LEFT JOIN Cities ci ON ci.Id = c.City_Id LEFT JOIN States s ON s.Id = c.State_Id LEFT JOIN Countries n ON n.Id = c.Country_Id
      WHERE p.Id = ProductId;
      SELECT v.node_name, v.node_recID, v.up1_name, v.up1_recID, v.up2_name, v.up2_recID, v.up3_name, v.up3_recID
      FROM Products p LEFT JOIN vw_CategoryPath v ON v.Id = p.Category_Id WHERE p.Id = ProductId;
      SELECT p.LongDescription FROM Products p WHERE p.Id = ProductId;
    END IF;
  ELSEIF CallMethod = 'GetSupplierContactDetail' THEN
    SELECT CONCAT_WS(' ', u.First_Name, u.Last_Name) AS Full_Name, u.Email_Id
    FROM Products p JOIN Users u ON u.Id = p.User_Id WHERE p.Id = ProductId;
  ELSEIF CallMethod = 'getcompanyprofilewithproductdetails' THEN
    SELECT co.CompanyName, co.CompanyIntroduction, co.CompanyLogo, co.CompanyMiniWebName, u.RandomId,
      CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName
    FROM Users u LEFT JOIN Companies co ON co.User_Id = u.Id WHERE u.Id = User_Id;
    SELECT v.* FROM vw_Products v WHERE v.User_Id = User_Id AND v.IsActive = 1 ORDER BY v.Position, v.Id DESC;
  END IF;
END//

CREATE PROCEDURE sp_webpages(IN CallMethod VARCHAR(50), IN parentCategory_Id INT, IN pageIndex INT, IN pageSize INT,
  OUT RecordCount INT, IN SearchText VARCHAR(255))
BEGIN
  DECLARE skipRows INT;
  IF CallMethod = 'HomePage' THEN
    -- Seven tables: menu categories, suppliers, buyers, then hot (newest), featured (by position),
    -- spotlight (newest changed) and sponsored (by position, with a company) products.
    SELECT c.Id, c.Id AS recId, c.CategoryName, c.Icon, c.Banner FROM Categories c
    WHERE c.Parent_Id = 0 AND c.IsActive = 1 ORDER BY c.Position, c.CategoryName;
    SELECT u.Id AS User_Id, u.RandomId, co.CompanyName, co.CompanyMiniWebName, co.CompanyLogo, co.CompanyIntroduction
    FROM Companies co JOIN Users u ON u.Id = co.User_Id JOIN Roles r ON r.Id = u.Role_Id
    WHERE r.RoleName = 'Supplier' ORDER BY co.Id DESC LIMIT 10;
    SELECT u.Id AS User_Id, u.RandomId, CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName, u.MyPhoto, co.CompanyName, co.CompanyMiniWebName
    FROM Users u JOIN Roles r ON r.Id = u.Role_Id LEFT JOIN Companies co ON co.User_Id = u.Id
    WHERE r.RoleName = 'Buyer' AND u.IsActive = 1 ORDER BY u.Id DESC LIMIT 10;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 ORDER BY v.Date_Created DESC, v.Id DESC LIMIT 8;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 ORDER BY v.Position, v.Id DESC LIMIT 8;
    SELECT v.* FROM vw_Products v JOIN Products p ON p.Id = v.Id WHERE v.IsActive = 1
    ORDER BY COALESCE(p.Date_Modified, p.Date_Created) DESC, v.Id DESC LIMIT 8;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 AND v.CompanyName IS NOT NULL ORDER BY v.Position, v.Id LIMIT 8;
  ELSEIF CallMethod IN ('productcategories', 'GetProductPagingCall') THEN
    SELECT COUNT(*) INTO RecordCount FROM vw_Products v
    WHERE v.IsActive = 1 AND parentCategory_Id IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id);
    SET pageSize = COALESCE(NULLIF(pageSize, 0), 25);
    SET skipRows = GREATEST(COALESCE(pageIndex, 1) - 1, 0) * pageSize;
    IF CallMethod = 'productcategories' THEN
      -- T0 the category and its path, T1 its subcategories, T2 sponsored products; T3 the page.
      SELECT c.Banner AS node_Banner, c.SEO_Title AS node_SEO_Title, c.SEO_MetaDescription AS node_SEO_MetaDescription,
        c.SEO_MetaKeyword AS node_SEO_MetaKeyword, c.SEO_MarqueeText AS node_SEO_MarqueeText, v.node_recID, v.node_name,
        v.up1_recID, v.up1_name, v.up2_recID, v.up2_name, v.up3_recID, v.up3_name
      FROM (SELECT 1 AS one) d LEFT JOIN Categories c ON c.Id = parentCategory_Id LEFT JOIN vw_CategoryPath v ON v.Id = c.Id;
      SELECT c.Id, c.Id AS recId, c.CategoryName, c.Icon,
        (SELECT COUNT(*) FROM vw_Products v WHERE v.IsActive = 1 AND c.Id IN (v.Category_Id, v.up1_Id, v.up2_Id)) AS ProductCount
      FROM Categories c WHERE c.Parent_Id = parentCategory_Id AND c.IsActive = 1 ORDER BY c.Position, c.CategoryName;
      SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 AND v.CompanyName IS NOT NULL
        AND parentCategory_Id IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id) ORDER BY v.Position, v.Id LIMIT 5;
    END IF;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 AND parentCategory_Id IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id)
    ORDER BY v.Position, v.Id DESC LIMIT skipRows, pageSize;
  ELSEIF CallMethod LIKE 'GetTop%SearchResult' THEN
    -- Autocomplete: the word between GetTop and SearchResult names what is searched.
    IF CallMethod IN ('GetTopSupplierSearchResult', 'GetTopCompanySearchResult') THEN
      SELECT co.CompanyName AS MatchedName, co.CompanyMiniWebName AS MatchedId, 'Supplier' AS MatchedType FROM Companies co
      WHERE co.CompanyName LIKE CONCAT(SearchText, '%') ORDER BY co.CompanyName LIMIT 10;
    ELSEIF CallMethod = 'GetTopCategorySearchResult' THEN
      SELECT c.CategoryName AS MatchedName, c.Id AS MatchedId, 'Category' AS MatchedType FROM Categories c
      WHERE c.IsActive = 1 AND c.CategoryName LIKE CONCAT(SearchText, '%') ORDER BY c.CategoryName LIMIT 10;
    ELSE
      SELECT p.ProductName AS MatchedName, p.Id AS MatchedId, 'Product' AS MatchedType FROM Products p
      WHERE p.IsActive = 1 AND p.ProductName LIKE CONCAT(SearchText, '%') ORDER BY p.ProductName LIMIT 10;
    END IF;
  END IF;
END//

-- A company's mini-site, found by its mini-site name.
CREATE PROCEDURE sp_miniweb(IN ActionName VARCHAR(50), IN CompanyMinWebName VARCHAR(255), IN product_Id INT)
BEGIN
  DECLARE ownerId INT DEFAULT NULL;
  SELECT co.User_Id INTO ownerId FROM Companies co WHERE co.CompanyMiniWebName = CompanyMinWebName;
  IF ActionName = 'GetContactDetail' THEN
    SELECT CONCAT_WS(' ', u.First_Name, u.Last_Name) AS Full_Name, u.Email_Id FROM Users u WHERE u.Id = ownerId;
  ELSEIF ActionName IN ('home', 'contactus', 'productdetails') THEN
    -- T0 the company, T1 its active products; then the contacts (contactus) or one product (productdetails).
    SELECT u.Id AS User_Id, u.RandomId, co.CompanyLogo, TIMESTAMPDIFF(YEAR, co.Date_Created, NOW()) + 1 AS Years,
      co.CompanyIntroduction, co.CompanyName, co.CompanyMiniWebName,
      IF(COALESCE(u.MyPhoto, '') = '', '', CONCAT('/Uploads/', u.RandomId, '/MyPhotos/', u.MyPhoto)) AS MyPhoto,
      CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName
    FROM Companies co JOIN Users u ON u.Id = co.User_Id WHERE co.User_Id = ownerId;
    SELECT v.* FROM vw_Products v WHERE v.User_Id = ownerId AND v.IsActive = 1 ORDER BY v.Position, v.Id DESC;
    IF ActionName = 'contactus' THEN
      SELECT c.Id, t.ContactTypeName, c.Address1, c.Address2, ci.CityName, s.StateName, n.CountryName, c.ZipCode,
        c.TelephoneNo, c.MobileNo, c.FaxNo, c.WebSite
      FROM Contacts c LEFT JOIN ContactTypes t ON t.Id = c.ContactType_Id LEFT JOIN Cities ci ON ci.Id = c.City_Id
      LEFT JOIN States s ON s.Id = c.State_Id LEFT JOIN Countries n ON n.Id = c.Country_Id
      WHERE c.User_Id = ownerId ORDER BY c.Id;
    ELSEIF ActionName = 'productdetails' THEN
      SELECT p.Id AS Product_Id, p.ProductName, p.PrimaryPhoto, u.RandomId, ci.CityName, s.StateName, n.CountryName, p.LongDescription
      FROM Products p JOIN Users u ON u.Id = p.User_Id
      LEFT JOIN Contacts c ON c.Id = (SELECT MIN(c2.Id) FROM Contacts c2 WHERE c2.User_Id = p.User_Id)
      LEFT JOIN Cities ci ON ci.Id = c.City_Id LEFT JOIN States s ON s.Id = c.State_Id LEFT JOIN Countries n ON n.Id = c.Country_Id
      WHERE p.Id = product_Id AND p.User_Id = ownerId;
    END IF;
  END IF;
END//

-- Procedures that only unreached code calls (BLCategory, DALHorizontalMenu, DALAdminUser).
CREATE PROCEDURE sp_horizontalmenu(IN CallMethod VARCHAR(50))
BEGIN
  IF CallMethod = 'ListMenuCategories' THEN
    SELECT c.Id AS recId, c.CategoryName, c.Parent_Id FROM Categories c WHERE c.IsActive = 1 ORDER BY c.Parent_Id, c.Position, c.CategoryName;
  END IF;
END//

CREATE PROCEDURE sp_categoriescontents(IN CallMethod VARCHAR(50), IN recId INT, IN pageindex INT, IN pagesize INT)
BEGIN
  DECLARE skipRows INT;
  IF CallMethod = 'categorycontent' THEN
    SET pagesize = COALESCE(NULLIF(pagesize, 0), 25);
    SET skipRows = GREATEST(COALESCE(pageindex, 1) - 1, 0) * pagesize;
    SELECT v.* FROM vw_CategoryPath v WHERE v.Id = recId;
    SELECT v.* FROM vw_Products v WHERE v.IsActive = 1 AND recId IN (v.Category_Id, v.up1_Id, v.up2_Id, v.up3_Id)
    ORDER BY v.Position, v.Id DESC LIMIT skipRows, pagesize;
  END IF;
END//

CREATE PROCEDURE sp_adminusers(IN CallMethod VARCHAR(50), IN EmailID VARCHAR(255), IN EncryptedEmail VARCHAR(500), IN Password1 VARCHAR(500))
BEGIN
  IF CallMethod = 'CheckLogin' THEN
    SELECT a.Id, a.EmailID, a.IsVerified FROM AdminUsers a WHERE a.EmailID = EmailID AND a.Password1 = Password1;
  ELSEIF CallMethod = 'SaveUser' THEN
    INSERT INTO AdminUsers (EmailID, EncryptedEmail, Password1)
    SELECT EmailID, EncryptedEmail, Password1 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM AdminUsers a WHERE a.EmailID = EmailID);
  ELSEIF CallMethod = 'EmailVerification' THEN
    UPDATE AdminUsers a SET a.IsVerified = 1 WHERE a.EncryptedEmail = EncryptedEmail;
    SELECT a.Id, a.EmailID, a.IsVerified FROM AdminUsers a WHERE a.EncryptedEmail = EncryptedEmail;
  END IF;
END//

CREATE PROCEDURE Customer_Insert(IN id INT, IN name VARCHAR(255))
BEGIN
  INSERT INTO Customers (id, name) VALUES (id, name) ON DUPLICATE KEY UPDATE Customers.name = name;
END//

DELIMITER ;
