-- The local database (ConfigPath\DB.SQLite): created from this script by Db.CreateIfMissing when the
-- program finds no database. One table per entity, named nova_<entity>; a column per public property
-- (DapperData writes every property but id). Guid columns are GUID (16-byte blobs), times DATETIME.
CREATE TABLE nova_playlist (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, "desc" TEXT, width REAL, height REAL, thumbpath TEXT, pickPolicy TEXT, sceneItems TEXT, OwnFileSize TEXT, ProgramModel INTEGER,
  risplayScreen TEXT, Series TEXT, equipment TEXT);
CREATE TABLE nova_scene (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, type TEXT, enable BOOLEAN, rules TEXT, duration INTEGER, repeatCount INTEGER, orderNumber INTEGER, backgroundColor TEXT,
  backgroundDrawable TEXT, backgroundMusic TEXT, constraints TEXT, thumbpath TEXT, thumbnail TEXT, itemSourceId TEXT);
CREATE TABLE nova_page (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, viewOrder INTEGER, thumbpath TEXT, inAnimation TEXT, outAnimation TEXT, border TEXT, widgetGroups TEXT, widgets TEXT, widgetContainers TEXT);
CREATE TABLE nova_widgetContainer (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, enable BOOLEAN, zOrder INTEGER, backgroundColor TEXT, backgroundDrawable TEXT, layout TEXT, border TEXT, WCtype TEXT, DuritionType INT(1));
CREATE TABLE nova_widgetgroup (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, repeatCount INTEGER, zOrder INTEGER, backgroundColor TEXT, backgroundDrawable TEXT, backgroundMusic TEXT, border TEXT, inAnimation TEXT,
  outAnimation TEXT, layout TEXT);
-- BLLGeneral<WidgetGroupData> asks this name whether a group exists.
CREATE VIEW nova_widgetgroupdata AS SELECT * FROM nova_widgetgroup;
CREATE TABLE nova_widget (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  name TEXT, type TEXT, enable BOOLEAN, duration INTEGER, repeatCount INTEGER, zOrder INTEGER, filesize INTEGER, dataSource TEXT,
  originalDataSource TEXT, backgroundMusic TEXT, backgroundColor TEXT, backgroundDrawable TEXT, border TEXT, constraints TEXT, inAnimation TEXT,
  outAnimation TEXT, layout TEXT, metadata TEXT, IsLoadingInfo BOOLEAN);
CREATE TABLE nova_relation_playlist2scene (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, playlistuuid GUID, sceneuuid GUID);
CREATE TABLE nova_relation_scene2page (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, sceneuuid GUID, pageuuid GUID);
CREATE TABLE nova_relation_page2widget (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, pageuuid GUID, widgetuuid GUID, widgetGroupuuid GUID, widgetContaineruuid GUID);
CREATE TABLE nova_relation_widgetContainer2widget (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, widgetContaineruuid GUID, widgetuuid GUID);
CREATE TABLE nova_relation_widgetContainer2widgetGroup (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, widgetContaineruuid GUID, widgetGroupuuid GUID);
CREATE TABLE nova_relation_widgetGroup2widget (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, widgetGroupuuid GUID, widgetuuid GUID);
CREATE TABLE nova_schedule_constraint (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, name TEXT, dateEditTag INTEGER, constraintid INTEGER, constraintname TEXT, constraintDuration INTEGER,
  constraintRepeatCount INTEGER, constraintPriority TEXT, constraintStartTime TEXT, constrainCron TEXT, constraintEndTime TEXT, constraintRules TEXT,
  reservedField1 TEXT, reservedField2 TEXT, reservedField3 TEXT, reservedField4 TEXT, reservedField5 TEXT, width REAL, height REAL, remark TEXT,
  risplayScreen TEXT, Series TEXT, equipment TEXT);
CREATE TABLE nova_relation_schedule2playlist (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, scheduleName TEXT, scheduleuuid TEXT, playlistuuid GUID);
CREATE TABLE nova_material (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME, desktop_updateTime DATETIME,
  FileName TEXT, Extendfilename TEXT, MD5Code TEXT, Type INTEGER, FileSize TEXT, FilePath TEXT, Thumbpath TEXT, CustomGroup INTEGER,
  UpdateCount INTEGER, UsedCount INTEGER, Duration TEXT, MaterialJSON TEXT, FrameNumber INTEGER, Resolution TEXT, Gif_frames INTEGER,
  RepeatCount INTEGER, UserTag TEXT);
CREATE TABLE nova_material_customgroup (id INTEGER PRIMARY KEY AUTOINCREMENT, uuid GUID, isdelete INTEGER, desktop_createdTime DATETIME,
  desktop_updateTime DATETIME, name TEXT, filetype INTEGER, remark TEXT, priority INTEGER, iorder INTEGER);
CREATE TABLE nova_screenproto (id INTEGER PRIMARY KEY AUTOINCREMENT, Sn TEXT, Ip TEXT, Width INTEGER, Height INTEGER, Alias TEXT, User TEXT,
  Passwd TEXT, State INTEGER, SysSetPort INTEGER, BusinessPort INTEGER, Key TEXT, LoginedUsernames TEXT, HasUserLogined BOOLEAN,
  SyssetFtpPort INTEGER, SyssetTcpPort INTEGER, FtpPort INTEGER, Resolution TEXT, IsSelected BOOLEAN, Percent REAL, UnbindingFlag INTEGER,
  PublishInfo TEXT, ModuleId INTEGER, ProductName TEXT, FunctionConfig TEXT);
CREATE TABLE nova_customer_serverinfo (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, type INTEGER, address TEXT, update_time DATETIME);
CREATE TABLE nova_careserver_userdefinedserver (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, url TEXT);
CREATE TABLE nova_vnnoxserver_userdefinedserver (id INTEGER PRIMARY KEY AUTOINCREMENT, name TEXT, url TEXT);
