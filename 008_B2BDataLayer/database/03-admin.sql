-- The WebAdministrator procedures (CheckWork_*). Each takes the union of the parameters its callers
-- send (DBManager sends the rest as NULL); @ActionName picks the branch. A write ends with its
-- INSERT/UPDATE/DELETE, whose row count the caller reads as success.
DELIMITER //

CREATE PROCEDURE CheckWork_ManageCategories(IN ActionName VARCHAR(50), IN CategoryName VARCHAR(255), IN Description TEXT,
  INOUT Banner VARCHAR(100), IN SEO_Title VARCHAR(255), IN SEO_MetaKeyword VARCHAR(1000), IN SEO_MetaDescription VARCHAR(1000),
  IN SEO_MarqueeText VARCHAR(1000), IN Position INT, IN IsActive TINYINT(1), IN Parent_Id INT, INOUT Icon VARCHAR(100),
  IN Category_Id INT, IN PageIndex INT, IN PageSize INT, OUT RecordCount INT)
BEGIN
  DECLARE skipRows INT;
  IF ActionName = 'INSERT_CATEGORY' THEN
    INSERT INTO Categories (CategoryName, Description, Banner, Icon, SEO_Title, SEO_MetaKeyword, SEO_MetaDescription,
      SEO_MarqueeText, Position, IsActive, Parent_Id)
    VALUES (CategoryName, Description, NULLIF(Banner, ''), NULLIF(Icon, ''), SEO_Title, SEO_MetaKeyword, SEO_MetaDescription,
      SEO_MarqueeText, COALESCE(Position, 0), COALESCE(IsActive, 1), GREATEST(COALESCE(Parent_Id, 0), 0));
  ELSEIF ActionName = 'UPDATE_CATEGORY' THEN
    -- No new file posted: the banner and icon stay.
    UPDATE Categories c SET c.CategoryName = CategoryName, c.Description = Description,
      c.Banner = COALESCE(NULLIF(Banner, ''), c.Banner), c.Icon = COALESCE(NULLIF(Icon, ''), c.Icon),
      c.SEO_Title = SEO_Title, c.SEO_MetaKeyword = SEO_MetaKeyword, c.SEO_MetaDescription = SEO_MetaDescription,
      c.SEO_MarqueeText = SEO_MarqueeText, c.Position = COALESCE(Position, 0), c.IsActive = COALESCE(IsActive, 1),
      c.Parent_Id = GREATEST(COALESCE(Parent_Id, 0), 0)
    WHERE c.Id = Category_Id;
  ELSEIF ActionName = 'DELETE_CATEGORY' THEN
    DELETE FROM Categories WHERE Id = Category_Id;
  ELSEIF ActionName = 'SELECT_CATEGORY' THEN
    -- T0 the category; T1 the path of its parent (the page presets its parent lists from it).
    IF EXISTS (SELECT 1 FROM Categories c WHERE c.Id = Category_Id) THEN
      SELECT c.Id, c.Id AS Category_Id, c.CategoryName, c.Description, c.Banner, c.Icon, c.SEO_Title, c.SEO_MetaKeyword,
        c.SEO_MetaDescription, c.SEO_MarqueeText, c.Position, c.IsActive, c.Parent_Id
      FROM Categories c WHERE c.Id = Category_Id;
      SELECT v.up3_recID AS up3_recId, v.up2_recID AS up2_recId, v.up1_recID AS up1_recId, v.node_recID AS node_recId,
        v.node_name, v.up1_name, v.up2_name, v.up3_name
      FROM Categories c JOIN vw_CategoryPath v ON v.Id = c.Parent_Id WHERE c.Id = Category_Id;
    END IF;
  ELSEIF ActionName IN ('SELECT_CATEGORIES', 'LIST_CATEGORIES', 'SELECT_PARENTCATEGORY', 'SELECT_CHILDCATEGORY') THEN
    SELECT COUNT(*) INTO RecordCount FROM Categories c
    WHERE ActionName IN ('SELECT_CATEGORIES', 'LIST_CATEGORIES') OR c.Parent_Id = GREATEST(COALESCE(Parent_Id, 0), 0);
    SET PageSize = COALESCE(NULLIF(PageSize, 0), RecordCount, 0);
    SET skipRows = GREATEST(COALESCE(PageIndex, 1) - 1, 0) * PageSize;
    SELECT c.Id, c.Id AS Category_Id, c.CategoryName, c.Description, c.Banner, c.Icon, c.Position, c.IsActive, c.Parent_Id,
      p.CategoryName AS ParentCategoryName
    FROM Categories c LEFT JOIN Categories p ON p.Id = c.Parent_Id
    WHERE ActionName IN ('SELECT_CATEGORIES', 'LIST_CATEGORIES') OR c.Parent_Id = GREATEST(COALESCE(Parent_Id, 0), 0)
    ORDER BY c.Position, c.CategoryName LIMIT skipRows, PageSize;
  ELSEIF ActionName = 'DELETE_BANNER' THEN
    SELECT c.Banner INTO Banner FROM Categories c WHERE c.Id = Category_Id;
    UPDATE Categories c SET c.Banner = NULL WHERE c.Id = Category_Id;
  ELSEIF ActionName = 'DELETE_ICON' THEN
    SELECT c.Icon INTO Icon FROM Categories c WHERE c.Id = Category_Id;
    UPDATE Categories c SET c.Icon = NULL WHERE c.Id = Category_Id;
  END IF;
END//

CREATE PROCEDURE CheckWork_ManageProducts(IN ActionName VARCHAR(50), IN ProductName VARCHAR(255), IN ShortDescription TEXT,
  IN Keyword VARCHAR(1000), INOUT PrimaryPhoto VARCHAR(255), IN SEO_Title VARCHAR(255), IN SEO_MetaKeyword VARCHAR(1000),
  IN SEO_MetaDescription VARCHAR(1000), IN SEO_MarqueeText VARCHAR(1000), IN Position INT, IN Date_Created DATETIME,
  IN Date_Modified DATETIME, IN IsActive TINYINT(1), IN LongDescription MEDIUMTEXT, IN ProductCode VARCHAR(100),
  IN ProductMRPAmount VARCHAR(50), IN ProductDiscountAmount VARCHAR(50), IN ProductDiscountPercentage VARCHAR(50),
  IN Category_Id INT, INOUT Product_Id INT, IN User_Id INT, IN PageIndex INT, IN PageSize INT, OUT rowCount INT,
  OUT RecordCount INT, IN Parent_Id INT, IN Item_Id INT, IN ItemName VARCHAR(255), IN ItemList_Id INT, IN ProductItem_Id INT,
  IN attributeName VARCHAR(255), IN attributeValue VARCHAR(1000), IN attribute_Id INT)
BEGIN
  DECLARE skipRows INT;
  IF ActionName = 'INSERT_PRODUCT' THEN
    INSERT INTO Products (User_Id, Category_Id, ProductName, ShortDescription, LongDescription, Keyword, PrimaryPhoto, SEO_Title,
      SEO_MetaKeyword, SEO_MetaDescription, SEO_MarqueeText, Position, IsActive, ProductCode, ProductMRPAmount,
      ProductDiscountAmount, ProductDiscountPercentage, Date_Created)
    VALUES (NULLIF(User_Id, 0), NULLIF(Category_Id, 0), ProductName, ShortDescription, LongDescription, Keyword,
      NULLIF(PrimaryPhoto, ''), SEO_Title, SEO_MetaKeyword, SEO_MetaDescription, SEO_MarqueeText, COALESCE(Position, 0),
      COALESCE(IsActive, 1), ProductCode, ProductMRPAmount, ProductDiscountAmount, ProductDiscountPercentage,
      IF(YEAR(Date_Created) > 1900, Date_Created, NOW()));
    SET Product_Id = LAST_INSERT_ID();
  ELSEIF ActionName = 'UPDATE_PRODUCT' THEN
    -- No new photo or user given: the stored ones stay.
    UPDATE Products p SET p.ProductName = ProductName, p.ShortDescription = ShortDescription, p.Keyword = Keyword,
      p.PrimaryPhoto = COALESCE(NULLIF(PrimaryPhoto, ''), p.PrimaryPhoto), p.SEO_Title = SEO_Title,
      p.SEO_MetaKeyword = SEO_MetaKeyword, p.SEO_MetaDescription = SEO_MetaDescription, p.SEO_MarqueeText = SEO_MarqueeText,
      p.Position = COALESCE(Position, 0), p.IsActive = COALESCE(IsActive, 1), p.LongDescription = COALESCE(LongDescription, p.LongDescription),
      p.ProductCode = ProductCode, p.ProductMRPAmount = ProductMRPAmount, p.ProductDiscountAmount = ProductDiscountAmount,
      p.ProductDiscountPercentage = ProductDiscountPercentage, p.Category_Id = COALESCE(NULLIF(Category_Id, 0), p.Category_Id),
      p.User_Id = COALESCE(NULLIF(User_Id, 0), p.User_Id), p.Date_Modified = IF(YEAR(Date_Modified) > 1900, Date_Modified, NOW())
    WHERE p.Id = Product_Id;
  ELSEIF ActionName = 'DELETE_PRODUCT' THEN
    DELETE i FROM ProductItems i WHERE i.Product_Id = Product_Id;
    DELETE a FROM ProductAttributes a WHERE a.Product_Id = Product_Id;
    DELETE FROM Products WHERE Id = Product_Id;
  ELSEIF ActionName = 'SELECT_PRODUCT' THEN
    -- T0 the product; T1 the path of its category (node = the category itself).
    IF EXISTS (SELECT 1 FROM Products p WHERE p.Id = Product_Id) THEN
      SELECT p.Id, p.Id AS Product_Id, p.ProductName, p.ShortDescription, p.LongDescription, p.Keyword, p.PrimaryPhoto,
        p.SEO_Title, p.SEO_MetaKeyword, p.SEO_MetaDescription, p.SEO_MarqueeText, p.Position, p.IsActive, p.ProductCode,
        p.ProductMRPAmount, p.ProductDiscountAmount, p.ProductDiscountPercentage, p.Category_Id, p.User_Id
      FROM Products p WHERE p.Id = Product_Id;
      SELECT v.up3_recID AS up3_recId, v.up2_recID AS up2_recId, v.up1_recID AS up1_recId, v.node_recID AS node_recId,
        v.node_name, v.up1_name, v.up2_name, v.up3_name
      FROM Products p JOIN vw_CategoryPath v ON v.Id = p.Category_Id WHERE p.Id = Product_Id;
    END IF;
  ELSEIF ActionName = 'SELECT_PRODUCTS' THEN
    -- One caller reads the total as @rowCount, the other as @RecordCount; both are set.
    SELECT COUNT(*) INTO RecordCount FROM Products p WHERE User_Id IS NULL OR p.User_Id = User_Id;
    SET rowCount = RecordCount;
    SET PageSize = COALESCE(NULLIF(PageSize, 0), RecordCount);
    SET skipRows = GREATEST(COALESCE(PageIndex, 1) - 1, 0) * PageSize;
    SELECT v.* FROM vw_Products v WHERE User_Id IS NULL OR v.User_Id = User_Id
    ORDER BY v.Id DESC LIMIT skipRows, PageSize;
  ELSEIF ActionName IN ('SELECT_PARENTCATEGORY', 'SELECT_CHILDCATEGORY') THEN
    SELECT c.CategoryName, c.Id, c.Id AS Category_Id FROM Categories c
    WHERE c.Parent_Id = GREATEST(COALESCE(Parent_Id, 0), 0) ORDER BY c.Position, c.CategoryName;
  ELSEIF ActionName = 'DeleteProductPhoto' THEN
    SELECT p.PrimaryPhoto INTO PrimaryPhoto FROM Products p WHERE p.Id = Product_Id;
    UPDATE Products p SET p.PrimaryPhoto = NULL WHERE p.Id = Product_Id;
  ELSEIF ActionName = 'GetProductLongDescription' THEN
    SELECT p.LongDescription FROM Products p WHERE p.Id = Product_Id;
  ELSEIF ActionName = 'SaveLongDescription' THEN
    UPDATE Products p SET p.LongDescription = LongDescription WHERE p.Id = Product_Id;
  ELSEIF ActionName = 'GetProductItems' THEN
    SELECT pi.Id AS ProductItem_Id, pi.Item_Id, i.ItemName, pi.ItemList_Id, l.ListItemName
    FROM ProductItems pi JOIN Items i ON i.Id = pi.Item_Id LEFT JOIN ItemLists l ON l.Id = pi.ItemList_Id
    WHERE pi.Product_Id = Product_Id;
  ELSEIF ActionName = 'GetItems' THEN
    -- T0 the options of the product's category; T1 the product's saved choices.
    SELECT i.Id AS Item_Id, i.ItemName, l.Id AS ListItem_Id, l.ListItemName
    FROM Products p JOIN Items i ON i.Category_Id = p.Category_Id JOIN ItemLists l ON l.Item_Id = i.Id
    WHERE p.Id = Product_Id ORDER BY i.Id, l.Id;
    SELECT pi.Item_Id, pi.Id AS ProductItem_Id, pi.ItemList_Id FROM ProductItems pi WHERE pi.Product_Id = Product_Id;
  ELSEIF ActionName = 'SaveItems' THEN
    IF COALESCE(Item_Id, 0) = 0 THEN
      INSERT INTO Items (Category_Id, ItemName) VALUES (NULLIF(Category_Id, 0), ItemName);
    ELSE
      UPDATE Items i SET i.ItemName = ItemName, i.Category_Id = NULLIF(Category_Id, 0) WHERE i.Id = Item_Id;
    END IF;
  ELSEIF ActionName = 'SaveProductItems' THEN
    IF COALESCE(ProductItem_Id, 0) = 0 THEN
      INSERT INTO ProductItems (Product_Id, Item_Id, ItemList_Id) VALUES (Product_Id, Item_Id, ItemList_Id);
    ELSE
      UPDATE ProductItems pi SET pi.Item_Id = Item_Id, pi.ItemList_Id = ItemList_Id WHERE pi.Id = ProductItem_Id;
    END IF;
  ELSEIF ActionName = 'GetProductCustomItems' THEN
    SELECT a.Id, a.Id AS Attribute_Id, a.AttributeName, a.AttributeValue, a.Product_Id
    FROM ProductAttributes a WHERE a.Product_Id = Product_Id ORDER BY a.Id;
  ELSEIF ActionName = 'SaveProductCustomItems' THEN
    -- A name the product already has for another attribute is refused (0 rows).
    IF COALESCE(attribute_Id, 0) = 0 THEN
      INSERT INTO ProductAttributes (Product_Id, AttributeName, AttributeValue)
      SELECT Product_Id, attributeName, attributeValue FROM DUAL
      WHERE NOT EXISTS (SELECT 1 FROM ProductAttributes a WHERE a.Product_Id = Product_Id AND a.AttributeName = attributeName);
    ELSE
      UPDATE ProductAttributes a SET a.AttributeName = attributeName, a.AttributeValue = attributeValue
      WHERE a.Id = attribute_Id AND NOT EXISTS (SELECT 1 FROM (SELECT x.Id, x.Product_Id, x.AttributeName FROM ProductAttributes x) o
        WHERE o.Product_Id = Product_Id AND o.AttributeName = attributeName AND o.Id <> attribute_Id);
    END IF;
  ELSEIF ActionName = 'DelelteProductCustomItem' THEN
    DELETE a FROM ProductAttributes a WHERE a.Id = attribute_Id AND a.Product_Id = Product_Id;
  END IF;
END//

CREATE PROCEDURE CheckWork_ManageUsers(IN ActionName VARCHAR(50), INOUT RandomId VARCHAR(50), IN Email_Id VARCHAR(255),
  IN hashedPassword VARCHAR(100), IN First_Name VARCHAR(100), IN Last_Name VARCHAR(100), IN IsActive TINYINT(1),
  IN IsAnonymous TINYINT(1), IN Role_Id INT, INOUT User_Id INT, INOUT MyPhoto VARCHAR(100), IN PageIndex INT, IN PageSize INT,
  OUT RecordCount INT)
BEGIN
  DECLARE skipRows INT;
  IF ActionName = 'INSERT_USER' THEN
    -- An e-mail already in use inserts nothing (0 rows, User_Id 0).
    INSERT INTO Users (RandomId, Email_Id, hashedPassword, First_Name, Last_Name, IsActive, IsAnonymous, Role_Id, MyPhoto, HasEmailVerified)
    SELECT RandomId, Email_Id, hashedPassword, First_Name, Last_Name, COALESCE(IsActive, 0), COALESCE(IsAnonymous, 0), Role_Id,
      NULLIF(MyPhoto, ''), 1 FROM DUAL
    WHERE NOT EXISTS (SELECT 1 FROM Users u WHERE u.Email_Id = Email_Id);
    SET User_Id = IF(ROW_COUNT() > 0, LAST_INSERT_ID(), 0);
  ELSEIF ActionName = 'UPDATE_USER' THEN
    -- An empty password or photo keeps the stored one; RandomId comes back for the photo's folder.
    SELECT u.RandomId INTO RandomId FROM Users u WHERE u.Id = User_Id;
    UPDATE Users u SET u.Email_Id = Email_Id, u.hashedPassword = COALESCE(NULLIF(hashedPassword, ''), u.hashedPassword),
      u.First_Name = First_Name, u.Last_Name = Last_Name, u.IsActive = COALESCE(IsActive, u.IsActive),
      u.IsAnonymous = COALESCE(IsAnonymous, u.IsAnonymous), u.Role_Id = COALESCE(Role_Id, u.Role_Id),
      u.MyPhoto = COALESCE(NULLIF(MyPhoto, ''), u.MyPhoto)
    WHERE u.Id = User_Id;
  ELSEIF ActionName = 'DELETE_USER' THEN
    DELETE c FROM Contacts c WHERE c.User_Id = User_Id;
    DELETE co FROM Companies co WHERE co.User_Id = User_Id;
    DELETE FROM Users WHERE Id = User_Id;
  ELSEIF ActionName = 'SELECT_USER' THEN
    SELECT u.Id, u.Id AS User_Id, u.Email_Id, u.First_Name, u.Last_Name, u.IsActive, u.IsAnonymous, u.Role_Id, u.MyPhoto, u.RandomId
    FROM Users u WHERE u.Id = User_Id;
  ELSEIF ActionName = 'SELECT_USERS' THEN
    SELECT COUNT(*) INTO RecordCount FROM Users u;
    SET PageSize = COALESCE(NULLIF(PageSize, 0), RecordCount);
    SET skipRows = GREATEST(COALESCE(PageIndex, 1) - 1, 0) * PageSize;
    SELECT u.Id, u.Id AS User_Id, u.RandomId, u.Email_Id, u.First_Name, u.Last_Name, CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName,
      u.MyPhoto, u.IsActive, u.IsAnonymous, u.Role_Id, r.RoleName, u.Date_Created, co.CompanyName
    FROM Users u LEFT JOIN Roles r ON r.Id = u.Role_Id LEFT JOIN Companies co ON co.User_Id = u.Id
    ORDER BY u.Id DESC LIMIT skipRows, PageSize;
  ELSEIF ActionName = 'DeleteMyPhoto' THEN
    SELECT u.RandomId, u.MyPhoto INTO RandomId, MyPhoto FROM Users u WHERE u.Id = User_Id;
    UPDATE Users u SET u.MyPhoto = NULL WHERE u.Id = User_Id;
  END IF;
END//

-- An active account of an administrator role whose e-mail and password hash match.
CREATE PROCEDURE CheckWork_AdminLogin(IN ActionName VARCHAR(50), IN Email_Id VARCHAR(255), IN RandomId VARCHAR(50),
  IN hashedPassword VARCHAR(100))
BEGIN
  IF ActionName = 'Login' THEN
    SELECT u.Id, u.Email_Id, u.First_Name, u.Last_Name, u.IsActive, u.IsAnonymous, u.RandomId
    FROM Users u JOIN Roles r ON r.Id = u.Role_Id
    WHERE u.Email_Id = Email_Id AND u.hashedPassword = hashedPassword AND u.IsActive = 1 AND r.TypeName = 'Admin';
  END IF;
END//

CREATE PROCEDURE CheckWork_ManageCompanies(IN ActionName VARCHAR(50), IN CompanyName VARCHAR(255), IN CompanyIntroduction TEXT,
  INOUT CompanyLogo VARCHAR(100), IN BusinessType_Id INT, IN CompanyMiniWebName VARCHAR(255), IN Company_Id INT, IN User_Id INT,
  OUT RandomId VARCHAR(50), OUT ReturnBit TINYINT(1))
BEGIN
  IF ActionName = 'GetBusinessTypes' THEN
    SELECT b.BusinessTypeName, b.Id FROM BusinessTypes b ORDER BY b.Id;
  ELSEIF ActionName = 'GetCompanyProfileDetail' THEN
    SELECT b.BusinessTypeName, b.Id FROM BusinessTypes b ORDER BY b.Id;
    SELECT co.Id AS Company_Id, co.CompanyName, co.CompanyIntroduction, co.BusinessType_Id, co.CompanyMiniWebName, co.CompanyLogo, u.RandomId
    FROM Companies co JOIN Users u ON u.Id = co.User_Id WHERE co.User_Id = User_Id;
  ELSEIF ActionName = 'CompanyDetailSaveChanges' THEN
    -- One company per user: the user's company is updated, or made. No new logo keeps the old one.
    SELECT u.RandomId INTO RandomId FROM Users u WHERE u.Id = User_Id;
    IF EXISTS (SELECT 1 FROM Companies co WHERE co.User_Id = User_Id) THEN
      UPDATE Companies co SET co.CompanyName = CompanyName, co.CompanyIntroduction = CompanyIntroduction,
        co.CompanyLogo = COALESCE(NULLIF(CompanyLogo, ''), co.CompanyLogo), co.BusinessType_Id = BusinessType_Id,
        co.CompanyMiniWebName = NULLIF(CompanyMiniWebName, '')
      WHERE co.User_Id = User_Id;
    ELSE
      INSERT INTO Companies (User_Id, CompanyName, CompanyIntroduction, CompanyLogo, BusinessType_Id, CompanyMiniWebName)
      SELECT u.Id, CompanyName, CompanyIntroduction, NULLIF(CompanyLogo, ''), BusinessType_Id, NULLIF(CompanyMiniWebName, '')
      FROM Users u WHERE u.Id = User_Id;
    END IF;
  ELSEIF ActionName = 'ValidateMiniWebSiteName' THEN
    -- Acceptable when given and no other user's company holds it.
    SET ReturnBit = COALESCE(CompanyMiniWebName, '') <> '' AND NOT EXISTS (SELECT 1 FROM Companies co
      WHERE co.CompanyMiniWebName = CompanyMiniWebName AND co.User_Id <> COALESCE(User_Id, 0));
  ELSEIF ActionName = 'DeleteCompanyLogo' THEN
    SELECT u.RandomId, co.CompanyLogo INTO RandomId, CompanyLogo FROM Users u JOIN Companies co ON co.User_Id = u.Id WHERE u.Id = User_Id;
    UPDATE Companies co SET co.CompanyLogo = NULL WHERE co.User_Id = User_Id;
  END IF;
END//

CREATE PROCEDURE CheckWork_ManageContacts(IN ActionName VARCHAR(50), IN User_Id INT, IN Contact_Id INT, IN Address1 VARCHAR(255),
  IN Address2 VARCHAR(255), IN City_Id INT, IN State_Id INT, IN Country_Id INT, IN ZipCode VARCHAR(20), IN ContactType_Id INT,
  IN TelephoneNo VARCHAR(50), IN MobileNo VARCHAR(50), IN FaxNo VARCHAR(50), IN WebSite VARCHAR(255))
BEGIN
  DECLARE countryId INT DEFAULT 1;
  DECLARE stateId INT DEFAULT 31;
  IF ActionName = 'GetContacts' THEN
    SELECT t.ContactTypeName, t.Id FROM ContactTypes t ORDER BY t.Id;
    SELECT c.Id, c.Id AS Contact_Id, c.ContactType_Id, t.ContactTypeName, c.Address1, c.Address2, ci.CityName, s.StateName,
      n.CountryName, c.ZipCode, c.TelephoneNo, c.MobileNo, c.FaxNo, c.WebSite
    FROM Contacts c LEFT JOIN ContactTypes t ON t.Id = c.ContactType_Id LEFT JOIN Cities ci ON ci.Id = c.City_Id
    LEFT JOIN States s ON s.Id = c.State_Id LEFT JOIN Countries n ON n.Id = c.Country_Id
    WHERE c.User_Id = User_Id ORDER BY c.Id;
  ELSEIF ActionName = 'GetSelectedContact' THEN
    -- T2/T3 list the states and cities of the contact's place; without a contact, of the preset ones.
    SELECT c.Country_Id, c.State_Id INTO countryId, stateId FROM Contacts c WHERE c.Id = Contact_Id;
    SELECT t.ContactTypeName, t.Id FROM ContactTypes t ORDER BY t.Id;
    SELECT n.CountryName, n.Id FROM Countries n ORDER BY n.CountryName;
    SELECT s.StateName, s.Id FROM States s WHERE s.Country_Id = countryId ORDER BY s.StateName;
    SELECT ci.CityName, ci.Id FROM Cities ci WHERE ci.State_Id = stateId ORDER BY ci.CityName;
    SELECT c.Address1, c.Address2, c.Country_Id, c.State_Id, c.City_Id, c.ZipCode, c.ContactType_Id, c.TelephoneNo, c.MobileNo,
      c.FaxNo, c.WebSite
    FROM Contacts c WHERE c.Id = Contact_Id;
  ELSEIF ActionName = 'SaveContact' THEN
    IF COALESCE(Contact_Id, 0) = 0 THEN
      INSERT INTO Contacts (User_Id, ContactType_Id, Address1, Address2, Country_Id, State_Id, City_Id, ZipCode, TelephoneNo,
        MobileNo, FaxNo, WebSite)
      VALUES (User_Id, ContactType_Id, Address1, Address2, Country_Id, State_Id, City_Id, ZipCode, TelephoneNo, MobileNo, FaxNo, WebSite);
    ELSE
      UPDATE Contacts c SET c.ContactType_Id = ContactType_Id, c.Address1 = Address1, c.Address2 = Address2,
        c.Country_Id = Country_Id, c.State_Id = State_Id, c.City_Id = City_Id, c.ZipCode = ZipCode, c.TelephoneNo = TelephoneNo,
        c.MobileNo = MobileNo, c.FaxNo = FaxNo, c.WebSite = WebSite
      WHERE c.Id = Contact_Id;
    END IF;
  ELSEIF ActionName = 'DeleteContact' THEN
    DELETE FROM Contacts WHERE Id = Contact_Id;
  ELSEIF ActionName = 'GetStates' THEN
    SELECT s.StateName, s.Id FROM States s WHERE s.Country_Id = Country_Id ORDER BY s.StateName;
  ELSEIF ActionName = 'GetCities' THEN
    SELECT ci.CityName, ci.Id FROM Cities ci WHERE ci.State_Id = State_Id ORDER BY ci.CityName;
  END IF;
END//

DELIMITER ;
