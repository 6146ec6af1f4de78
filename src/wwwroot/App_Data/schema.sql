-- 微博用户页的 SQLite 数据库结构 (原站为 SQL Server); 数据库文件不存在时由它创建
CREATE TABLE ZL_User (
    UserID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserName TEXT NOT NULL UNIQUE,
    UserPwd TEXT NOT NULL,
    Email TEXT,
    Remark TEXT,
    Status INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE ZL_UserBase (
    UserId INTEGER PRIMARY KEY,
    HoneyName TEXT,
    TrueName TEXT,
    UserSex INTEGER NOT NULL DEFAULT 0,
    BirthDay TEXT,
    Province TEXT,
    County TEXT,
    WorkProvince TEXT,
    WorkCounty TEXT,
    QQ TEXT,
    MSN TEXT,
    CardType TEXT,
    IDCard TEXT,
    UserFace TEXT
);
CREATE TABLE ZL_Microb (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    UserId INTEGER NOT NULL UNIQUE,
    Mbtitle TEXT,
    Keywords TEXT,
    Description TEXT,
    MbAdd TEXT,
    MbContent TEXT,
    Record TEXT,
    Attention INTEGER NOT NULL DEFAULT 0,
    Fans INTEGER NOT NULL DEFAULT 0,
    Comment INTEGER NOT NULL DEFAULT 0,
    Reprinted INTEGER NOT NULL DEFAULT 0,
    Elect INTEGER NOT NULL DEFAULT 0,
    Certification INTEGER NOT NULL DEFAULT 0,
    Start INTEGER NOT NULL DEFAULT 1,
    BlogURL TEXT,
    MicroBoUrl TEXT,
    AddTime DATETIME,
    UpdateTime DATETIME,
    Doman TEXT,
    PrivateLetter INTEGER NOT NULL DEFAULT 0,
    CommentPrivacy INTEGER NOT NULL DEFAULT 0,
    School TEXT,
    Class TEXT,
    BeginTime TEXT,
    EndTime TEXT,
    Danwei TEXT,
    Bumen TEXT,
    WorkBegin TEXT,
    WorkEnd TEXT,
    Secrets TEXT,
    BiaoQian TEXT
);
-- TopicType: 3 私信 (MbID 发信人, Inputer 收信人名), 2 对 Inputer 的留言, 其他为微博 (Inputer 作者名, MbID 作者ID)
CREATE TABLE ZL_Mbtopic (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    Title TEXT,
    Content TEXT,
    MbID INTEGER NOT NULL DEFAULT 0,
    Inputer TEXT,
    ParentID INTEGER NOT NULL DEFAULT 0,
    ForId INTEGER NOT NULL DEFAULT 0,
    ForwardTID INTEGER NOT NULL DEFAULT 0,
    TopicType INTEGER NOT NULL DEFAULT 1,
    TopicClass INTEGER NOT NULL DEFAULT 0,
    ClassID INTEGER NOT NULL DEFAULT 0,
    Comment INTEGER NOT NULL DEFAULT 0,
    Recommend INTEGER NOT NULL DEFAULT 0,
    Sendto INTEGER NOT NULL DEFAULT 0,
    ImgUrl TEXT,
    Elect INTEGER NOT NULL DEFAULT 0,
    SendType INTEGER NOT NULL DEFAULT 0,
    Start INTEGER NOT NULL DEFAULT 1,
    IsRead INTEGER NOT NULL DEFAULT 0,
    CreateIP TEXT,
    CreateTime DATETIME,
    ChangeIP TEXT,
    ChangeTime DATETIME
);
CREATE TABLE ZL_MbTheme (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    title TEXT,
    Attention INTEGER NOT NULL DEFAULT 0,
    ClassID INTEGER NOT NULL DEFAULT 0,
    Status INTEGER NOT NULL DEFAULT 0
);
-- GroupType 1: 用户在微博中可见的组
CREATE TABLE ZL_UserFriendGroup (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID INTEGER NOT NULL,
    GroupName TEXT,
    GroupType INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE ZL_UserFriend (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    UserID INTEGER NOT NULL,
    FriendID INTEGER NOT NULL,
    GroupID INTEGER NOT NULL DEFAULT 0,
    BlackGroup INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE ZL_BiaoQian (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    Name TEXT NOT NULL UNIQUE,
    Count INTEGER NOT NULL DEFAULT 0,
    Time DATETIME
);
CREATE TABLE ZL_URLRewriter (
    ID INTEGER PRIMARY KEY AUTOINCREMENT,
    LookFor TEXT,
    KeyName TEXT,
    Sendto TEXT,
    Addtime DATETIME,
    NodeID INTEGER NOT NULL DEFAULT 0,
    UrlGo INTEGER NOT NULL DEFAULT 0
);
