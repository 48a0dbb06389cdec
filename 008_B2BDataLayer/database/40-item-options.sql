-- The options of an item (ItemLists): WebAdministrator's items tab lets the administrator choose one per
-- item for a product, but no page writes them. One sample path of four categories ships with an item and
-- its options, so that the tab has something to choose from.
INSERT INTO Categories (CategoryName, Description, Position, IsActive, Parent_Id) VALUES ('Machinery', 'Machines and parts', 0, 1, 0);
SET @level1 = LAST_INSERT_ID();
INSERT INTO Categories (CategoryName, Description, Position, IsActive, Parent_Id) VALUES ('Pumps', 'Pumps', 0, 1, @level1);
SET @level2 = LAST_INSERT_ID();
INSERT INTO Categories (CategoryName, Description, Position, IsActive, Parent_Id) VALUES ('Water pumps', 'Water pumps', 0, 1, @level2);
SET @level3 = LAST_INSERT_ID();
INSERT INTO Categories (CategoryName, Description, Position, IsActive, Parent_Id) VALUES ('Submersible pumps', 'Submersible pumps', 0, 1, @level3);
SET @level4 = LAST_INSERT_ID();
INSERT INTO Items (Category_Id, ItemName) VALUES (@level4, 'Power');
SET @item = LAST_INSERT_ID();
INSERT INTO ItemLists (Item_Id, ListItemName) VALUES (@item, '0.5 kW'), (@item, '1 kW'), (@item, '2 kW');
