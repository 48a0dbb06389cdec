-- Tables of the B2B sites (WebLayout, WebAdministrator, MiniWebSites, Shopping) and the rows the
-- forms need: lookup lists and one administrator account. Booleans are TINYINT(1).

-- Accounts of administrators and members. hashedPassword is the decimal MD5 string of
-- StringManipulation.GetMD5HashData; RandomId names the account's folder under /Uploads.
CREATE TABLE Users (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  RandomId VARCHAR(50) NOT NULL,
  Email_Id VARCHAR(255) NOT NULL UNIQUE,
  hashedPassword VARCHAR(100) NOT NULL,
  First_Name VARCHAR(100) NULL,
  MiddleName VARCHAR(100) NULL,
  Last_Name VARCHAR(100) NULL,
  Gender VARCHAR(100) NULL,
  DOB DATETIME NULL,
  MyPhoto VARCHAR(100) NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 0,
  IsAnonymous TINYINT(1) NOT NULL DEFAULT 0,
  Role_Id INT NULL,
  Email_VerificationCode VARCHAR(100) NULL,
  HasEmailVerified TINYINT(1) NOT NULL DEFAULT 0,
  Date_Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE Countries (Id INT AUTO_INCREMENT PRIMARY KEY, CountryName VARCHAR(100) NOT NULL, Flagname VARCHAR(50) NULL);
CREATE TABLE States (Id INT AUTO_INCREMENT PRIMARY KEY, Country_Id INT NOT NULL, StateName VARCHAR(100) NOT NULL);
CREATE TABLE Cities (Id INT AUTO_INCREMENT PRIMARY KEY, State_Id INT NOT NULL, CityName VARCHAR(100) NOT NULL);
CREATE TABLE BusinessTypes (Id INT AUTO_INCREMENT PRIMARY KEY, BusinessTypeName VARCHAR(100) NOT NULL);
CREATE TABLE ContactTypes (Id INT AUTO_INCREMENT PRIMARY KEY, ContactTypeName VARCHAR(100) NOT NULL);

-- One company per user; CompanyMiniWebName is the mini-site's address.
CREATE TABLE Companies (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL UNIQUE,
  CompanyName VARCHAR(255) NULL,
  CompanyIntroduction TEXT NULL,
  CompanyLogo VARCHAR(100) NULL,
  BusinessType_Id INT NULL,
  CompanyMiniWebName VARCHAR(255) NULL UNIQUE,
  Date_Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE Contacts (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NOT NULL,
  ContactType_Id INT NULL,
  Address1 VARCHAR(255) NULL,
  Address2 VARCHAR(255) NULL,
  Country_Id INT NULL,
  State_Id INT NULL,
  City_Id INT NULL,
  ZipCode VARCHAR(20) NULL,
  TelephoneNo VARCHAR(50) NULL,
  MobileNo VARCHAR(50) NULL,
  FaxNo VARCHAR(50) NULL,
  WebSite VARCHAR(255) NULL
);

-- Categories form a tree of up to four levels (Parent_Id 0 = top level).
CREATE TABLE Categories (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  CategoryName VARCHAR(255) NOT NULL,
  Description TEXT NULL,
  Banner VARCHAR(100) NULL,
  Icon VARCHAR(100) NULL,
  SEO_Title VARCHAR(255) NULL,
  SEO_MetaKeyword VARCHAR(1000) NULL,
  SEO_MetaDescription VARCHAR(1000) NULL,
  SEO_MarqueeText VARCHAR(1000) NULL,
  Position INT NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  Parent_Id INT NOT NULL DEFAULT 0
);

-- Products posted by the administrator (AddProduct) or by a member (post product).
CREATE TABLE Products (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  User_Id INT NULL,
  Category_Id INT NULL,
  ProductName VARCHAR(255) NOT NULL,
  ShortDescription TEXT NULL,
  LongDescription MEDIUMTEXT NULL,
  Keyword VARCHAR(1000) NULL,
  PrimaryPhoto VARCHAR(255) NULL,
  SEO_Title VARCHAR(255) NULL,
  SEO_MetaKeyword VARCHAR(1000) NULL,
  SEO_MetaDescription VARCHAR(1000) NULL,
  SEO_MarqueeText VARCHAR(1000) NULL,
  Position INT NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  ProductCode VARCHAR(100) NULL,
  ProductMRPAmount VARCHAR(50) NULL,
  ProductDiscountAmount VARCHAR(50) NULL,
  ProductDiscountPercentage VARCHAR(50) NULL,
  MaterialId INT NULL, IndustrialUseId INT NULL, SealingTypeId INT NULL, SurfaceHandlingId INT NULL, PlaceofOriginId INT NULL,
  BrandName VARCHAR(255) NULL,
  ModelNumber VARCHAR(255) NULL,
  MinOrder VARCHAR(50) NULL,
  MinOrderUnitTypeId INT NULL,
  FOBPriceCurrencyId INT NULL,
  FOBPriceStart DECIMAL(18,2) NULL,
  FOBPriceEnd DECIMAL(18,2) NULL,
  FOBPriceUnitTypeId INT NULL,
  Port VARCHAR(255) NULL,
  PaymentTerms INT NULL,
  ProductionCapacity VARCHAR(255) NULL,
  ProductionCapacityUnitTypeId INT NULL,
  ProductionCapacityTimeId INT NULL,
  DeliveryTime VARCHAR(255) NULL,
  PackagingDetails TEXT NULL,
  Date_Created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Date_Modified DATETIME NULL
);

-- Product options: an item (e.g. colour) of a category, its list values, a product's choices.
CREATE TABLE Items (Id INT AUTO_INCREMENT PRIMARY KEY, Category_Id INT NULL, ItemName VARCHAR(255) NOT NULL);
CREATE TABLE ItemLists (Id INT AUTO_INCREMENT PRIMARY KEY, Item_Id INT NOT NULL, ListItemName VARCHAR(255) NOT NULL);
CREATE TABLE ProductItems (Id INT AUTO_INCREMENT PRIMARY KEY, Product_Id INT NOT NULL, Item_Id INT NOT NULL, ItemList_Id INT NULL);
CREATE TABLE ProductAttributes (Id INT AUTO_INCREMENT PRIMARY KEY, Product_Id INT NOT NULL, AttributeName VARCHAR(255) NOT NULL, AttributeValue VARCHAR(1000) NULL);

-- Accounts of the older admin-user procedure (sp_adminusers) and the menu's test insert (Customer_Insert).
CREATE TABLE AdminUsers (Id INT AUTO_INCREMENT PRIMARY KEY, EmailID VARCHAR(255) NOT NULL, EncryptedEmail VARCHAR(500) NULL,
  Password1 VARCHAR(500) NULL, IsVerified TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE Customers (id INT PRIMARY KEY, name VARCHAR(255) NULL);

-- A product with its owner, company, category path and owner's place, as the lists show it.
CREATE VIEW vw_Products AS
SELECT p.Id, p.Id AS Product_Id, p.ProductName, p.ShortDescription, p.Keyword, p.PrimaryPhoto, p.Position, p.IsActive,
  p.ProductCode, p.ProductMRPAmount, p.ProductDiscountAmount, p.ProductDiscountPercentage, p.MinOrder, p.MinOrderUnitTypeId,
  p.FOBPriceCurrencyId, p.FOBPriceStart, p.FOBPriceEnd, p.FOBPriceUnitTypeId, p.Date_Created, p.User_Id, u.RandomId,
  CONCAT_WS(' ', u.First_Name, u.Last_Name) AS FullName, co.CompanyName, co.CompanyMiniWebName,
  p.Category_Id, c1.CategoryName, c1.Parent_Id AS up1_Id, c2.Parent_Id AS up2_Id, c3.Parent_Id AS up3_Id
FROM Products p
LEFT JOIN Users u ON u.Id = p.User_Id
LEFT JOIN Companies co ON co.User_Id = p.User_Id
LEFT JOIN Categories c1 ON c1.Id = p.Category_Id
LEFT JOIN Categories c2 ON c2.Id = c1.Parent_Id
LEFT JOIN Categories c3 ON c3.Id = c2.Parent_Id;

-- A category with the ids and names of its three ancestors (up1 = parent).
CREATE VIEW vw_CategoryPath AS
SELECT c.Id, c.Id AS node_recID, c.CategoryName AS node_name, c1.Id AS up1_recID, c1.CategoryName AS up1_name,
  c2.Id AS up2_recID, c2.CategoryName AS up2_name, c3.Id AS up3_recID, c3.CategoryName AS up3_name
FROM Categories c
LEFT JOIN Categories c1 ON c1.Id = c.Parent_Id
LEFT JOIN Categories c2 ON c2.Id = c1.Parent_Id
LEFT JOIN Categories c3 ON c3.Id = c2.Parent_Id;

-- Lookup lists. The contact forms preselect country 1, state 31 and city 1.
INSERT INTO Countries (Id, CountryName, Flagname) VALUES
  (1, 'India', 'in.png'), (2, 'United States', 'us.png'), (3, 'United Kingdom', 'gb.png'), (4, 'Germany', 'de.png'), (5, 'China', 'cn.png');
INSERT INTO States (Id, Country_Id, StateName) VALUES
  (10, 1, 'Delhi'), (12, 1, 'Gujarat'), (16, 1, 'Karnataka'), (20, 1, 'Maharashtra'), (29, 1, 'Tamil Nadu'), (31, 1, 'Uttar Pradesh'),
  (33, 1, 'West Bengal'), (40, 2, 'California'), (41, 2, 'New York'), (42, 2, 'Texas'), (50, 3, 'England'), (51, 3, 'Scotland'),
  (60, 4, 'Bavaria'), (61, 4, 'Berlin'), (70, 5, 'Guangdong'), (71, 5, 'Zhejiang');
INSERT INTO Cities (Id, State_Id, CityName) VALUES
  (1, 31, 'Lucknow'), (2, 31, 'Kanpur'), (3, 31, 'Noida'), (4, 10, 'New Delhi'), (5, 12, 'Ahmedabad'), (6, 16, 'Bengaluru'),
  (7, 20, 'Mumbai'), (8, 20, 'Pune'), (9, 29, 'Chennai'), (10, 33, 'Kolkata'), (11, 40, 'Los Angeles'), (12, 40, 'San Francisco'),
  (13, 41, 'New York'), (14, 42, 'Houston'), (15, 50, 'London'), (16, 50, 'Manchester'), (17, 51, 'Edinburgh'), (18, 60, 'Munich'),
  (19, 61, 'Berlin'), (20, 70, 'Guangzhou'), (21, 70, 'Shenzhen'), (22, 71, 'Hangzhou');
INSERT INTO BusinessTypes (BusinessTypeName) VALUES
  ('Manufacturer'), ('Trading Company'), ('Distributor/Wholesaler'), ('Buying Office'), ('Agent'), ('Service Provider');
INSERT INTO ContactTypes (ContactTypeName) VALUES ('Head Office'), ('Branch Office'), ('Factory'), ('Warehouse');

-- The administrator of WebAdministrator: admin@example.org, password Admin#2026.
INSERT INTO Users (RandomId, Email_Id, hashedPassword, First_Name, Last_Name, IsActive, IsAnonymous, Role_Id, HasEmailVerified)
SELECT 'a0d1m2i3n', 'admin@example.org', '14224713724145172104524242631061319096226', 'Site', 'Administrator', 1, 0, r.Id, 1
FROM Roles r WHERE r.RoleName = 'Administrator';
