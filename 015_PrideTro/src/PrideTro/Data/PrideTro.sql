-- PrideTro 本地数据库 (PrideTro.db, 首次启动时在程序目录创建)

-- 功能权限代码: 功能名称 -> 权限代码 (功能菜单的按钮)
CREATE TABLE IF NOT EXISTS MethodRight (
    Descp     TEXT NOT NULL,
    RightCode TEXT NOT NULL
);

-- 已授权的功能: fxOperCode 为功能代码; fcLicense 指向上级功能代码 (CHECK/ADD/REDUCE/CANCEL 等子权限)
-- 表为空时所有功能均可用
CREATE TABLE IF NOT EXISTS QS_RightsConfig (
    fxOperCode TEXT NOT NULL PRIMARY KEY,
    fcLicense  TEXT
);

-- 可登录功能菜单的员工
CREATE TABLE IF NOT EXISTS QS_User (
    UserNo  TEXT NOT NULL PRIMARY KEY,
    UserPwd TEXT NOT NULL
);

-- 已发出的排队票, 号码每天从 1 开始
CREATE TABLE IF NOT EXISTS QS_QueueTicket (
    QueueNo    INTEGER NOT NULL,
    PersonNum  INTEGER NOT NULL,
    CardNo     TEXT,
    QueueDate  TEXT NOT NULL,
    CreateTime TEXT NOT NULL
);
