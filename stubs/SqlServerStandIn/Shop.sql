-- 示例数据库 Shop 的架构：README 和测试用它启动 SQL Server 替代品。
CREATE TABLE [dbo].[Customers] (
    [id] int IDENTITY(1,1) NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [Email] varchar(100) NULL,
    [Notes] nvarchar(max) NULL,
    [Balance] decimal(18,2) NOT NULL DEFAULT 0,
    [CreatedAt] datetime NOT NULL DEFAULT (GETDATE()),
    CONSTRAINT [PK_Customers] PRIMARY KEY CLUSTERED ([id])
)
GO
CREATE TABLE [dbo].[Orders] (
    [id] int IDENTITY(100,5) NOT NULL PRIMARY KEY,
    [CustomerId] int NOT NULL,
    [Amount] money NOT NULL,
    [Paid] bit NOT NULL DEFAULT ((0)),
    [Code] uniqueidentifier NULL,
    CONSTRAINT [FK_Orders_Customers] FOREIGN KEY ([CustomerId]) REFERENCES [dbo].[Customers] ([id])
)
GO
CREATE UNIQUE NONCLUSTERED INDEX [IX_Orders_Code] ON [dbo].[Orders] ([Code], [CustomerId] DESC)
GO
CREATE TABLE [dbo].[AuditLog] (
    [id] int NOT NULL,
    [Message] ntext NULL,
    [Data] image NULL,
    [Level] tinyint NULL,
    [At] smalldatetime NULL
)
GO
CREATE PROCEDURE [dbo].[GetCustomerOrders] @customerId int AS
    SELECT * FROM [Orders] WHERE [CustomerId] = @customerId
GO
CREATE PROCEDURE [dbo].[AddCustomer] @name nvarchar(50) AS
    INSERT INTO [Customers] ([Name]) VALUES (@name)
GO
EXEC sp_addextendedproperty N'MS_Description', N'客户', N'SCHEMA', N'dbo', N'TABLE', N'Customers'
EXEC sp_addextendedproperty N'MS_Description', N'客户名称', N'SCHEMA', N'dbo', N'TABLE', N'Customers', N'COLUMN', N'Name'
GO
