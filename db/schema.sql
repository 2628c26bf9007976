-- WebPay's schema in MariaDB's MSSQL-mode dialect (the stand-in for SQL Server), with the rows a first start needs.
-- Loaded by ./run.sh into a new data folder. Column types follow the code's casts: (int) -> INT, money -> DECIMAL.

CREATE TABLE WebInfo (
  ID INT NOT NULL PRIMARY KEY,
  Domain VARCHAR(500) NOT NULL DEFAULT '',
  Name VARCHAR(100) NOT NULL DEFAULT '',
  Code TEXT,
  Footer TEXT,
  JSQQ VARCHAR(500) NOT NULL DEFAULT '',
  KFQQ VARCHAR(500) NOT NULL DEFAULT '',
  Phone VARCHAR(50) NOT NULL DEFAULT '',
  TemplateID VARCHAR(50) NOT NULL DEFAULT '1',
  LogoPath VARCHAR(200) NOT NULL DEFAULT '',
  PayUrl VARCHAR(200) NOT NULL DEFAULT ''
);

CREATE TABLE News (
  NewsID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  NewsTitle VARCHAR(200) NOT NULL DEFAULT '',
  NewsType INT NOT NULL DEFAULT 3,
  NewsContent TEXT,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  IsRed INT NOT NULL DEFAULT 0,
  IsTop INT NOT NULL DEFAULT 0
);

CREATE TABLE TempLabel (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  title VARCHAR(100) NOT NULL DEFAULT '',
  content TEXT,
  Info VARCHAR(200) NOT NULL DEFAULT '',
  Sort INT NOT NULL DEFAULT 0
);

INSERT INTO WebInfo (ID, Domain, Name, Code, Footer, JSQQ, KFQQ, Phone, TemplateID, LogoPath, PayUrl)
VALUES (1, '127.0.0.1', N'游戏充值平台', '', N'Copyright 游戏充值平台 版权所有', N'技术支持,10001|技术小王,10002', N'商务合作,20001', '400-000-0000', '1', '/logo/logo.gif', 'http://127.0.0.1:8080/');
