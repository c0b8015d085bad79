-- The dashboard's tables, in the SQL that the SQL Server stand-in runs (SQLite), with SQL
-- Server's type names.
CREATE TABLE aspnet_Users (
    UserId uniqueidentifier NOT NULL PRIMARY KEY
);

CREATE TABLE UserSetting (
    UserId uniqueidentifier NOT NULL PRIMARY KEY REFERENCES aspnet_Users (UserId),
    ActiveTab int NOT NULL
);

CREATE TABLE Tab (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId uniqueidentifier NOT NULL REFERENCES aspnet_Users (UserId),
    Title nvarchar(255) NOT NULL,
    CreatedDate datetime NOT NULL,
    LastUpdate datetime NOT NULL,
    PanelWidth_1 tinyint NOT NULL,
    PanelWidth_2 tinyint NOT NULL,
    PanelWidth_3 tinyint NOT NULL,
    PanelWidth_4 tinyint NOT NULL,
    InnerHTML ntext NULL,
    Icon nvarchar(255) NULL
);

CREATE TABLE UserTab (
    UserID uniqueidentifier NOT NULL REFERENCES aspnet_Users (UserId),
    TabId int NOT NULL REFERENCES Tab (ID) ON DELETE CASCADE,
    RoleID int NOT NULL,
    AccessLevel int NOT NULL,
    Deleted bit NOT NULL,
    [Order] int NOT NULL,
    PRIMARY KEY (UserID, TabId, RoleID)
);

CREATE TABLE Widget (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name nvarchar(255) NOT NULL,
    DefaultState ntext NULL
);

CREATE TABLE TabWidget (
    Id INTEGER PRIMARY KEY AUTOINCREMENT,
    TabId int NOT NULL REFERENCES Tab (ID) ON DELETE CASCADE,
    WidgetId int NOT NULL REFERENCES Widget (ID),
    ColumnNo int NOT NULL,
    OrderNo int NOT NULL,
    State ntext NULL,
    Title nvarchar(255) NULL,
    Icon nvarchar(255) NULL,
    Expanded bit NOT NULL,
    Height int NOT NULL,
    CreatedDate datetime NOT NULL,
    LastUpdate datetime NOT NULL
);
