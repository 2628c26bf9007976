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

CREATE TABLE ADUser (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL,
  Password VARCHAR(100) NOT NULL DEFAULT '',
  Email VARCHAR(100) NOT NULL DEFAULT '',
  QQ VARCHAR(50) NOT NULL DEFAULT '',
  Tel VARCHAR(50) NOT NULL DEFAULT '',
  PayeeName VARCHAR(50) NOT NULL DEFAULT '',
  Account VARCHAR(100) NOT NULL DEFAULT '',
  PayeeBank VARCHAR(100) NOT NULL DEFAULT '',
  Bank_Address VARCHAR(200) NOT NULL DEFAULT '',
  WebUrl VARCHAR(200) NOT NULL DEFAULT '',
  LinkMan VARCHAR(50) NOT NULL DEFAULT '',
  LastLoginIp VARCHAR(50) NOT NULL DEFAULT '',
  LastLoginTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  RegTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  CPADrate INT NOT NULL DEFAULT 0,
  CPSDrate INT NOT NULL DEFAULT 0,
  U_Group INT NULL DEFAULT 1,
  Agent_Id INT NULL DEFAULT 0,
  Member_Type INT NULL DEFAULT 0,
  Integral INT NULL DEFAULT 0,
  UNIQUE KEY UserName (UserName)
);

-- Players' orders (they arrive from the payment hosts; this site reads and settles them).
CREATE TABLE User_Pay_Order (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  OkxrOrderId BIGINT NOT NULL DEFAULT 0,
  OutOrderId VARCHAR(50) NOT NULL DEFAULT '',
  UserId INT NOT NULL DEFAULT 0,
  MD_ID INT NOT NULL DEFAULT 0,
  UserName VARCHAR(50) NOT NULL DEFAULT '',
  PayType INT NOT NULL DEFAULT 0,
  Amount DECIMAL(18,2) NOT NULL DEFAULT 0,
  Pay_Price DECIMAL(18,4) NOT NULL DEFAULT 0,
  Ag_money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Pro_money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  CompleteTime DATETIME NULL
);

-- Payout requests.
CREATE TABLE PayList (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Uid INT NOT NULL,
  Money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Tax DECIMAL(18,2) NOT NULL DEFAULT 0,
  Charges DECIMAL(18,2) NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PayTime DATETIME NULL
);

-- A promoter (PID) and the merchants signed up under him (RegId).
CREATE TABLE PromotionUser (
  P_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PID INT NOT NULL,
  RegId INT NOT NULL,
  Prices DECIMAL(18,4) NOT NULL DEFAULT 0.5,
  P_Time DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  P_Status INT NOT NULL DEFAULT 0
);

-- An agent's game servers ("divisions").
CREATE TABLE Mirdivision (
  MD_Id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GM_ID INT NOT NULL DEFAULT 0,
  G_ID VARCHAR(50) NOT NULL DEFAULT '0',
  MD_Name VARCHAR(100) NOT NULL DEFAULT '',
  MD_IP VARCHAR(50) NOT NULL DEFAULT '',
  MD_Port VARCHAR(10) NOT NULL DEFAULT '',
  MD_PassWord VARCHAR(100) NOT NULL DEFAULT '',
  MD_XY VARCHAR(200) NOT NULL DEFAULT '',
  MD_Type VARCHAR(50) NOT NULL DEFAULT '',
  MD_NpcName VARCHAR(100) NOT NULL DEFAULT '',
  MD_Bili INT NOT NULL DEFAULT 1,
  MD_Url VARCHAR(200) NOT NULL DEFAULT '',
  MD_Pay TEXT,
  MD_Straus INT NOT NULL DEFAULT 0,
  MD_BZ VARCHAR(200) NOT NULL DEFAULT '',
  MD_Time DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  MD_Envir VARCHAR(500) NOT NULL DEFAULT '',
  MD_Encourage VARCHAR(500) NOT NULL DEFAULT '',
  MD_Sort INT NOT NULL DEFAULT 0
);

-- Deliveries that did not reach the game server.
CREATE TABLE SendErr (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL DEFAULT '',
  MD_ID INT NOT NULL DEFAULT 0,
  PayType INT NOT NULL DEFAULT 0,
  Money DECIMAL(18,2) NOT NULL DEFAULT 0,
  GM_ID INT NOT NULL DEFAULT 0,
  SendTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Back-office accounts (Level: 0 general, 1 finance, 2 frames only, 9 top; Status 1 = deleted).
CREATE TABLE Admin (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(255) NOT NULL,
  Password VARCHAR(255) NOT NULL DEFAULT '',
  Level INT NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  RelName VARCHAR(255) NOT NULL DEFAULT ''
);
INSERT INTO Admin (UserName, Password, Level, Status, RelName) VALUES ('admin', '7FEF6171469E80D32C0559F88B377245', 9, 0, N'超级管理员');

-- Advertisements (AdsType, ShowStyle are read as bytes) and their pictures (PicId = Ads.ID).
CREATE TABLE Ads (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  AdsID INT NOT NULL DEFAULT 0,
  Title VARCHAR(100) NOT NULL DEFAULT '',
  Description VARCHAR(500) NOT NULL DEFAULT '',
  Href VARCHAR(500) NOT NULL DEFAULT '',
  AdvertisersId INT NOT NULL DEFAULT 0,
  UserName VARCHAR(50) NOT NULL DEFAULT '',
  AdsType TINYINT UNSIGNED NOT NULL DEFAULT 0,
  ShowStyle TINYINT UNSIGNED NOT NULL DEFAULT 0,
  AdsStatus INT NOT NULL DEFAULT 0,
  Price DECIMAL(18,2) NOT NULL DEFAULT 0,
  TargetType VARCHAR(200) NOT NULL DEFAULT '',
  DayShow INT NOT NULL DEFAULT 0,
  ShowNumber INT NOT NULL DEFAULT 0,
  ClickNumber INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);
CREATE TABLE AdsPic (
  PicId INT NOT NULL PRIMARY KEY,
  AdsPicPath VARCHAR(200) NOT NULL DEFAULT '',
  SizeX INT NOT NULL DEFAULT 0,
  SizeY INT NOT NULL DEFAULT 0
);

-- An agent's groups of divisions (Mir_Group model).
CREATE TABLE Mir_Group (
  G_ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  G_Name VARCHAR(100) NOT NULL DEFAULT '',
  Uid INT NOT NULL DEFAULT 0,
  G_Url VARCHAR(200) NOT NULL DEFAULT '',
  G_WebName VARCHAR(100) NOT NULL DEFAULT '',
  G_AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- A division's game database (mdsqlmodel; mdid = Mirdivision.MD_Id).
CREATE TABLE mdsql (
  mdid INT NOT NULL PRIMARY KEY,
  dbname VARCHAR(100) NOT NULL DEFAULT '',
  dbmoneyname VARCHAR(100) NOT NULL DEFAULT '',
  dbuser VARCHAR(100) NOT NULL DEFAULT '',
  dbport VARCHAR(10) NOT NULL DEFAULT '',
  dbpass VARCHAR(100) NOT NULL DEFAULT '',
  sqltype VARCHAR(20) NOT NULL DEFAULT '',
  sqlquery TEXT,
  gamevip INT NOT NULL DEFAULT 0
);

-- A moyu division's VIP tiers (woooid = MD_Id, vipudta = tier 1..10, iiexjma = RMB paid to reach it).
CREATE TABLE advip (
  woooid INT NOT NULL,
  vipa INT NULL,
  vipudta INT NULL,
  iiexjma INT NULL,
  levela INT NULL,
  lya INT NULL,
  meina INT NULL,
  tga INT NULL,
  voa INT NULL
);

-- The VIP tiers players have claimed on vip/myvip.aspx (woooid = MD_Id, vipudta = the tier): each once.
CREATE TABLE VipClaim (
  woooid INT NOT NULL,
  username VARCHAR(50) NOT NULL,
  vipudta VARCHAR(10) NOT NULL
);

-- The back office's per-game templates (GameModel; gamebs = MD_Type).
CREATE TABLE GameModel (
  gamebs VARCHAR(50) NOT NULL PRIMARY KEY,
  gamename VARCHAR(100) NOT NULL DEFAULT '',
  gamejob VARCHAR(200) NOT NULL DEFAULT '',
  dbname VARCHAR(100) NOT NULL DEFAULT '',
  dbport VARCHAR(10) NOT NULL DEFAULT '',
  dbuser VARCHAR(100) NOT NULL DEFAULT '',
  sqltype VARCHAR(20) NOT NULL DEFAULT '',
  tablename VARCHAR(100) NOT NULL DEFAULT '',
  userfield VARCHAR(100) NOT NULL DEFAULT '',
  moneyfield VARCHAR(100) NOT NULL DEFAULT '',
  gamestatus INT NOT NULL DEFAULT 0
);

-- The system log (BaseFactory.WriteLogs).
CREATE TABLE SysLogs (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Title VARCHAR(200) NOT NULL DEFAULT '',
  Source VARCHAR(100) NOT NULL DEFAULT '',
  Detail TEXT,
  Remark VARCHAR(500) NOT NULL DEFAULT '',
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Password-reset requests (FindPwd mails a link to Pwd.aspx?ID=&key=, key = the row's random token; status 1 = open, 2 = used). The procedure keeps the callers' parameter names: MySqlConnector matches them by name.
CREATE TABLE PwdLog (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  uid INT NOT NULL,
  username VARCHAR(50) NOT NULL DEFAULT '',
  oldpwd VARCHAR(100) NOT NULL DEFAULT '',
  newpwd VARCHAR(100) NOT NULL DEFAULT '',
  status INT NOT NULL DEFAULT 1,
  addtimer DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  token VARCHAR(50) NULL
);

DELIMITER //
CREATE PROCEDURE UP_PwdLog_ADD(OUT ID INT, IN uid INT, IN username VARCHAR(50), IN oldpwd VARCHAR(100), IN newpwd VARCHAR(100), IN status INT, IN addtimer DATETIME, IN token VARCHAR(50))
BEGIN
  INSERT INTO PwdLog (uid, username, oldpwd, newpwd, status, addtimer, token) VALUES (uid, username, oldpwd, newpwd, status, addtimer, token);
  SET ID = LAST_INSERT_ID();
END //
DELIMITER ;

-- Settlement rates per member type (Pri_Type 0 = the public rates), one fraction per pay channel.
CREATE TABLE Pay_Price (
  Pri_Type INT NOT NULL PRIMARY KEY,
  Pay_Name VARCHAR(50) NOT NULL DEFAULT '',
  Pay_100 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_101 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_102 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_103 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_104 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_105 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_106 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_107 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_108 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_109 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_110 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_111 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_112 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_113 DECIMAL(18,4) NOT NULL DEFAULT 0,
  Pay_114 DECIMAL(18,4) NOT NULL DEFAULT 0, Pay_300 DECIMAL(18,4) NOT NULL DEFAULT 0
);
INSERT INTO Pay_Price VALUES (0, N'普通会员', 0.95, 0.95, 0.95, 0.85, 0.85, 0.85, 0.82, 0.82, 0.82, 0.8, 0.82, 0.82, 0.82, 0.82, 0.82, 0.5);

-- The {$ey<title>$} labels of the "about" template pages.
INSERT INTO TempLabel (title, content, Info, Sort) VALUES
  ('about', N'本平台为游戏运营商提供充值代理服务。', N'关于我们', 1),
  ('agent', N'欢迎加盟成为本平台代理。', N'代理加盟', 2),
  ('join', N'诚聘客服与技术人员。', N'加入我们', 3),
  ('partner', N'感谢各合作伙伴的支持。', N'合作伙伴', 4),
  ('contact', N'如有问题请联系在线客服。', N'联系我们', 5),
  ('issue', N'充值未到账请先查询订单状态。', N'常见问题', 6);

-- The merchant tiers 1-4 a promoter or admin can give a merchant (Member_Type = Pri_Type).
INSERT INTO Pay_Price VALUES (1, N'银牌会员', 0.96, 0.96, 0.96, 0.86, 0.86, 0.86, 0.83, 0.83, 0.83, 0.81, 0.83, 0.83, 0.83, 0.83, 0.83, 0.52);
INSERT INTO Pay_Price VALUES (2, N'金牌会员', 0.97, 0.97, 0.97, 0.87, 0.87, 0.87, 0.84, 0.84, 0.84, 0.82, 0.84, 0.84, 0.84, 0.84, 0.84, 0.54);
INSERT INTO Pay_Price VALUES (3, N'钻石会员', 0.98, 0.98, 0.98, 0.88, 0.88, 0.88, 0.85, 0.85, 0.85, 0.83, 0.85, 0.85, 0.85, 0.85, 0.85, 0.56);
INSERT INTO Pay_Price VALUES (4, N'至尊会员', 0.99, 0.99, 0.99, 0.89, 0.89, 0.89, 0.86, 0.86, 0.86, 0.84, 0.86, 0.86, 0.86, 0.86, 0.86, 0.58);

-- Daily ad figures per agent (DayData.GetDayData; /User/UserDayData.aspx).
CREATE TABLE AdsDayData (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Uid INT NOT NULL DEFAULT 0,
  AdsID INT NOT NULL DEFAULT 0,
  [Date] DATE NOT NULL,
  ShowNumber INT NOT NULL DEFAULT 0,
  ClickNumber INT NOT NULL DEFAULT 0,
  Earning DECIMAL(18,2) NOT NULL DEFAULT 0
);

-- The agents' chart procedures over paid orders (Status 2). Parameter names are the callers' (matched by name);
-- columns are qualified so that USERID is the parameter. CHART_* count the end date as a whole day; User_Pay_top's
-- caller already passes the day after.
DELIMITER //
CREATE PROCEDURE CHART_PAY_COUNT(IN USERID INT, IN BeginTimer DATETIME, IN EndTimer DATETIME)
BEGIN
  SELECT O.PayType, COUNT(*) AS Counts, SUM(O.Amount) AS UM FROM User_Pay_Order O
  WHERE O.UserId = USERID AND O.Status = 2 AND O.CompleteTime >= BeginTimer AND O.CompleteTime < DATE(EndTimer) + INTERVAL 1 DAY
  GROUP BY O.PayType ORDER BY O.PayType;
END //
CREATE PROCEDURE CHART_Group_Money(IN userid INT, IN beginTime DATETIME, IN endTime DATETIME)
BEGIN
  SELECT G.G_Name, CAST(SUM(O.Amount * O.Pay_Price) AS DECIMAL(18,2)) AS UM FROM User_Pay_Order O
  INNER JOIN Mirdivision M ON O.MD_ID = M.MD_Id INNER JOIN Mir_Group G ON G.G_ID = M.G_ID
  WHERE O.UserId = userid AND O.Status = 2 AND O.CompleteTime >= beginTime AND O.CompleteTime < DATE(endTime) + INTERVAL 1 DAY
  GROUP BY G.G_ID, G.G_Name ORDER BY G.G_ID;
END //
CREATE PROCEDURE User_Pay_top(IN USERID INT, IN beginTime DATETIME, IN EndTime DATETIME)
BEGIN
  SELECT O.UserName, COUNT(*) AS Counts, SUM(O.Amount) AS UM FROM User_Pay_Order O
  WHERE O.UserId = USERID AND O.Status = 2 AND O.CompleteTime >= beginTime AND O.CompleteTime < EndTime
  GROUP BY O.UserName ORDER BY UM DESC LIMIT 20;
END //
DELIMITER ;

-- The delivery log: each message sent to a gateway by hand (TCPserver.sendmsg; listed by TCPserver.Getsendmsg).
CREATE TABLE SendMsg (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(50) NOT NULL DEFAULT '',
  MD_ID INT NOT NULL DEFAULT 0,
  Money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Msg TEXT,
  PayType INT NOT NULL DEFAULT 0,
  GM_ID INT NOT NULL DEFAULT 0,
  SendTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Each user's activity end time: his orders completed before it are not deducted (UserFactory.getusertimeall/getuserendtime).
CREATE TABLE UserTime (
  userid INT NOT NULL PRIMARY KEY,
  endtime DATETIME NOT NULL
);

-- Sign-ups credited to merchants (AdsType: AdsTypeEnum; Status: RegUserStatusEnum).
CREATE TABLE RegUser (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Uid INT NOT NULL DEFAULT 0,
  UserName VARCHAR(50) NOT NULL DEFAULT '',
  AdsType INT NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  RegTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The back office's backup (SQL Server's BACKUP DATABASE has no MariaDB twin): each table's rows go to the file <datapath>.<table>.txt.
DELIMITER //
CREATE PROCEDURE pay_beifen(IN datapath VARCHAR(200))
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE t VARCHAR(64);
  DECLARE c CURSOR FOR SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE';
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  OPEN c;
  l: LOOP
    FETCH c INTO t;
    IF done THEN LEAVE l; END IF;
    SET @s = CONCAT('SELECT * FROM `', t, '` INTO OUTFILE ''', REPLACE(CONCAT(datapath, '.', t, '.txt'), '''', ''''''), '''');
    PREPARE st FROM @s;
    EXECUTE st;
    DEALLOCATE PREPARE st;
  END LOOP;
  CLOSE c;
END //
-- Purges the recharge records (orders) made before etime.
CREATE PROCEDURE `delete fill`(IN etime DATETIME)
BEGIN
  DELETE FROM User_Pay_Order WHERE AddTime < etime;
END //
DELIMITER ;

-- Back office (merchants, payouts, price tiers, gateway keys). PayList.AdsID: PayMoney's search by 应用ID.
ALTER TABLE PayList ADD AdsID INT NOT NULL DEFAULT 0;
-- Pay_PriceMan lists the tiers "order by id"; from here on name the columns in INSERT INTO Pay_Price.
ALTER TABLE Pay_Price ADD id INT NOT NULL AUTO_INCREMENT UNIQUE;
-- The agents' default tier (granting agent status sets Member_Type 100).
INSERT INTO Pay_Price (Pri_Type, Pay_Name, Pay_100, Pay_101, Pay_102, Pay_103, Pay_104, Pay_105, Pay_106, Pay_107, Pay_108, Pay_109, Pay_110, Pay_111, Pay_112, Pay_113, Pay_114, Pay_300)
VALUES (100, N'代理', 0.97, 0.97, 0.97, 0.87, 0.87, 0.87, 0.84, 0.84, 0.84, 0.82, 0.84, 0.84, 0.84, 0.84, 0.84, 0.55);

-- The payment gateways' merchant ids and keys (ptype = the gateway's code); pisok / pbanisok mark the active
-- card / bank gateway.
CREATE TABLE PayKey (
  ptype INT NOT NULL PRIMARY KEY,
  puserid VARCHAR(100) NOT NULL DEFAULT '',
  puserkey VARCHAR(500) NOT NULL DEFAULT '',
  pusername VARCHAR(100) NOT NULL DEFAULT '',
  postBankUrl VARCHAR(200) NOT NULL DEFAULT '',
  postCardUrl VARCHAR(200) NOT NULL DEFAULT '',
  postSmsUrl VARCHAR(200) NOT NULL DEFAULT '',
  pisok INT NOT NULL DEFAULT 0,
  pbanisok INT NOT NULL DEFAULT 0
);
INSERT INTO PayKey (ptype) VALUES (102), (101), (74), (70), (51), (95588), (100), (15173), (365), (500), (300), (400);

-- The merchants' web sites (Status 0 waiting, 1 passed, 2 locked); a new account's WebUrl is registered here.
CREATE TABLE WebSite (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Uid INT NOT NULL,
  SiteName VARCHAR(100) NOT NULL DEFAULT '',
  Domain VARCHAR(200) NOT NULL DEFAULT '',
  Description VARCHAR(500) NOT NULL DEFAULT '',
  SiteType INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  Status INT NOT NULL DEFAULT 0
);

-- Players' fill orders credited to merchants through their ads (CPS.GetPayList; AdsType 0 CPA, 1 CPS, 2 SCPS;
-- Status 0 normal, 1 channel locked, 2 deducted).
CREATE TABLE FillMoney (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Uid INT NOT NULL,
  AdsID INT NOT NULL DEFAULT 0,
  AdsType INT NOT NULL DEFAULT 0,
  Money DECIMAL(18,2) NOT NULL DEFAULT 0,
  Status INT NOT NULL DEFAULT 0,
  AddTime DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- The promoters' chart procedures over their merchants' paid orders (Status 2): his income is the orders' commission
-- (Pro_money). P_CHART_Group_Money counts the end date as a whole day; P_CHART_DayMoney gives the 24 hours of one day.
DELIMITER //
CREATE PROCEDURE P_CHART_Group_Money(IN PID INT, IN beginTime DATETIME, IN endTime DATETIME)
BEGIN
  SELECT G.G_Name, CAST(SUM(O.Pro_money) AS DECIMAL(18,2)) AS UM FROM User_Pay_Order O
  INNER JOIN PromotionUser P ON P.RegId = O.UserId INNER JOIN Mirdivision M ON O.MD_ID = M.MD_Id INNER JOIN Mir_Group G ON G.G_ID = M.G_ID
  WHERE P.PID = PID AND O.Status = 2 AND O.CompleteTime >= DATE(beginTime) AND O.CompleteTime < DATE(endTime) + INTERVAL 1 DAY
  GROUP BY G.G_ID, G.G_Name ORDER BY G.G_ID;
END //
CREATE PROCEDURE P_CHART_DayMoney(IN `DateTime` DATETIME, IN PID INT)
BEGIN
  WITH RECURSIVE H(Hours) AS (SELECT 0 UNION ALL SELECT Hours + 1 FROM H WHERE Hours < 23)
  SELECT H.Hours, CAST(COALESCE(SUM(O.Pro_money), 0) AS DECIMAL(18,2)) AS "Count" FROM H
  LEFT JOIN (SELECT O.CompleteTime, O.Pro_money FROM User_Pay_Order O INNER JOIN PromotionUser P ON P.RegId = O.UserId
    WHERE P.PID = PID AND O.Status = 2 AND O.CompleteTime >= DATE(`DateTime`) AND O.CompleteTime < DATE(`DateTime`) + INTERVAL 1 DAY) O
  ON HOUR(O.CompleteTime) = H.Hours
  GROUP BY H.Hours ORDER BY H.Hours;
END //
DELIMITER ;
