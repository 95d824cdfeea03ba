-- Stand-in SQL Server database "Sales" on server "localhost": the catalog views that TechWriter
-- reads, filled as SQL Server would fill them for the schema described in the comments.
ATTACH ':memory:' AS INFORMATION_SCHEMA;
ATTACH ':memory:' AS sys;

CREATE TABLE sys.objects (object_id INTEGER, name TEXT, type TEXT);
CREATE TABLE sys.columns (object_id INTEGER, column_id INTEGER, name TEXT);
CREATE TABLE sys.parameters (object_id INTEGER, parameter_id INTEGER, name TEXT);
CREATE TABLE sys.extended_properties (class INTEGER, major_id INTEGER, minor_id INTEGER, name TEXT, value TEXT);
CREATE TABLE sys.indexes (object_id INTEGER, index_id INTEGER, name TEXT, is_unique INTEGER);
CREATE TABLE sys.index_columns (object_id INTEGER, index_id INTEGER, column_id INTEGER, key_ordinal INTEGER);
CREATE TABLE sys.triggers (object_id INTEGER, parent_id INTEGER, name TEXT);
CREATE TABLE sys.sql_modules (object_id INTEGER, definition TEXT);
CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_CATALOG TEXT, TABLE_SCHEMA TEXT, TABLE_NAME TEXT, TABLE_TYPE TEXT);
CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_NAME TEXT, COLUMN_NAME TEXT, ORDINAL_POSITION INTEGER, COLUMN_DEFAULT TEXT, IS_NULLABLE TEXT, DATA_TYPE TEXT, CHARACTER_MAXIMUM_LENGTH INTEGER);
CREATE TABLE INFORMATION_SCHEMA.TABLE_CONSTRAINTS (CONSTRAINT_NAME TEXT, TABLE_NAME TEXT, CONSTRAINT_TYPE TEXT);
CREATE TABLE INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS (CONSTRAINT_NAME TEXT, UNIQUE_CONSTRAINT_NAME TEXT);
CREATE TABLE INFORMATION_SCHEMA.KEY_COLUMN_USAGE (CONSTRAINT_NAME TEXT, TABLE_NAME TEXT, COLUMN_NAME TEXT, ORDINAL_POSITION INTEGER);
CREATE TABLE INFORMATION_SCHEMA.CHECK_CONSTRAINTS (CONSTRAINT_NAME TEXT, CHECK_CLAUSE TEXT);
CREATE TABLE INFORMATION_SCHEMA.VIEWS (TABLE_NAME TEXT, VIEW_DEFINITION TEXT);
CREATE TABLE INFORMATION_SCHEMA.VIEW_TABLE_USAGE (VIEW_NAME TEXT, TABLE_NAME TEXT);
CREATE TABLE INFORMATION_SCHEMA.ROUTINES (ROUTINE_NAME TEXT, ROUTINE_TYPE TEXT, ROUTINE_DEFINITION TEXT);
CREATE TABLE INFORMATION_SCHEMA.PARAMETERS (SPECIFIC_NAME TEXT, PARAMETER_NAME TEXT, ORDINAL_POSITION INTEGER, PARAMETER_MODE TEXT, DATA_TYPE TEXT);

-- CREATE TABLE Customers (CustomerID int NOT NULL PRIMARY KEY, Name nvarchar(100) NOT NULL, City nvarchar(50) NULL)
-- CREATE TABLE Orders (OrderID int NOT NULL PRIMARY KEY, CustomerID int NOT NULL REFERENCES Customers,
--   OrderDate datetime NOT NULL DEFAULT (getdate()), Total money NOT NULL CHECK (Total >= 0))
-- CREATE INDEX IX_Orders_OrderDate ON Orders (OrderDate)
INSERT INTO sys.objects VALUES (1, 'Customers', 'U'), (2, 'Orders', 'U'), (3, 'CustomerOrders', 'V'), (4, 'GetCustomerOrders', 'P'), (5, 'trOrders_Audit', 'TR');
INSERT INTO INFORMATION_SCHEMA.TABLES VALUES ('Sales', 'dbo', 'Customers', 'BASE TABLE'), ('Sales', 'dbo', 'Orders', 'BASE TABLE'), ('Sales', 'dbo', 'CustomerOrders', 'VIEW');
INSERT INTO sys.columns VALUES (1, 1, 'CustomerID'), (1, 2, 'Name'), (1, 3, 'City'), (2, 1, 'OrderID'), (2, 2, 'CustomerID'), (2, 3, 'OrderDate'), (2, 4, 'Total'), (3, 1, 'Name'), (3, 2, 'OrderID');
INSERT INTO INFORMATION_SCHEMA.COLUMNS VALUES
	('Customers', 'CustomerID', 1, NULL, 'NO', 'int', NULL),
	('Customers', 'Name', 2, NULL, 'NO', 'nvarchar', 100),
	('Customers', 'City', 3, NULL, 'YES', 'nvarchar', 50),
	('Orders', 'OrderID', 1, NULL, 'NO', 'int', NULL),
	('Orders', 'CustomerID', 2, NULL, 'NO', 'int', NULL),
	('Orders', 'OrderDate', 3, '(getdate())', 'NO', 'datetime', NULL),
	('Orders', 'Total', 4, NULL, 'NO', 'money', NULL),
	('CustomerOrders', 'Name', 1, NULL, 'NO', 'nvarchar', 100),
	('CustomerOrders', 'OrderID', 2, NULL, 'NO', 'int', NULL);
INSERT INTO sys.indexes VALUES (1, 0, NULL, 0), (1, 1, 'PK_Customers', 1), (2, 1, 'PK_Orders', 1), (2, 2, 'IX_Orders_OrderDate', 0);
INSERT INTO sys.index_columns VALUES (1, 1, 1, 1), (2, 1, 1, 1), (2, 2, 3, 1);
INSERT INTO INFORMATION_SCHEMA.TABLE_CONSTRAINTS VALUES ('PK_Customers', 'Customers', 'PRIMARY KEY'), ('PK_Orders', 'Orders', 'PRIMARY KEY'), ('FK_Orders_Customers', 'Orders', 'FOREIGN KEY'), ('CK_Orders_Total', 'Orders', 'CHECK');
INSERT INTO INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS VALUES ('FK_Orders_Customers', 'PK_Customers');
INSERT INTO INFORMATION_SCHEMA.KEY_COLUMN_USAGE VALUES ('PK_Customers', 'Customers', 'CustomerID', 1), ('PK_Orders', 'Orders', 'OrderID', 1), ('FK_Orders_Customers', 'Orders', 'CustomerID', 1);
INSERT INTO INFORMATION_SCHEMA.CHECK_CONSTRAINTS VALUES ('CK_Orders_Total', '([Total]>=(0))');
INSERT INTO sys.triggers VALUES (5, 2, 'trOrders_Audit');
INSERT INTO sys.sql_modules VALUES
	(3, 'CREATE VIEW CustomerOrders AS SELECT c.Name, o.OrderID FROM Customers c JOIN Orders o ON o.CustomerID = c.CustomerID'),
	(4, 'CREATE PROCEDURE GetCustomerOrders @CustomerID int, @OrderCount int OUTPUT AS SELECT @OrderCount = COUNT(*) FROM Orders WHERE CustomerID = @CustomerID'),
	(5, 'CREATE TRIGGER trOrders_Audit ON Orders AFTER INSERT AS PRINT ''Order added''');
INSERT INTO INFORMATION_SCHEMA.VIEWS SELECT 'CustomerOrders', definition FROM sys.sql_modules WHERE object_id = 3;
INSERT INTO INFORMATION_SCHEMA.VIEW_TABLE_USAGE VALUES ('CustomerOrders', 'Customers'), ('CustomerOrders', 'Orders');
INSERT INTO INFORMATION_SCHEMA.ROUTINES SELECT 'GetCustomerOrders', 'PROCEDURE', definition FROM sys.sql_modules WHERE object_id = 4;
INSERT INTO sys.parameters VALUES (4, 1, '@CustomerID'), (4, 2, '@OrderCount');
INSERT INTO INFORMATION_SCHEMA.PARAMETERS VALUES ('GetCustomerOrders', '@CustomerID', 1, 'IN', 'int'), ('GetCustomerOrders', '@OrderCount', 2, 'INOUT', 'int');
INSERT INTO sys.extended_properties VALUES
	(1, 1, 0, 'MS_Description', 'People and companies that place orders.'),
	(1, 1, 2, 'MS_Description', 'The customer''s full name.'),
	(1, 2, 0, 'MS_Description', 'Orders placed by customers.'),
	(1, 2, 4, 'MS_Description', 'Order total in dollars.'),
	(1, 3, 0, 'MS_Description', 'Each customer with the orders placed.'),
	(1, 4, 0, 'MS_Description', 'Counts the orders of one customer.'),
	(2, 4, 1, 'MS_Description', 'The customer whose orders are counted.');
