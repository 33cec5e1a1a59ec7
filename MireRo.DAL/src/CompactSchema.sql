-- The compact database (UseDataBaseCompact): the tables, columns and seed rows that Installer.cs
-- creates (CreateTables, GetCreateTableScript, NeededData; DbVersion 37, so DatabaseUpdates adds
-- nothing), in the SQL that the SQL Server Compact stand-in (stubs/System.Data.SqlServerCe, SQLite)
-- runs. Run once, when the database file is missing: as one batch, or statement by statement
-- (each ends with a semicolon at the end of a line). Parameters: @ServerTitle = Utils.GetDefaultServerTitle(null),
-- @WebTitle = Utils.GetDefaultTitle(null) (the names of permissions 1 and 2).
-- IDENTITY columns are INTEGER PRIMARY KEY AUTOINCREMENT. The ids that the SQL Server insert triggers
-- fill (InstallerTriggers, not in compact mode) and that the DAL inserts leave out (Users, Contacts,
-- Providers, Channels, CallsAccessRules, AppConfig) are INTEGER PRIMARY KEY, which SQLite fills.
-- SQL Server Compact has no TIME type: Duration is hh:mm:ss text.

CREATE TABLE Controls (
    FenbeVoID     INT NOT NULL DEFAULT 0,
    ControlID     INT NOT NULL,
    Name          NVARCHAR(50) NOT NULL,
    [Description] NVARCHAR(75) NULL,
    Form          NVARCHAR(50) NULL,
    [Application] CHAR(1) NULL,
    IsParent      BIT NULL,
    CONSTRAINT pk_controls_cid PRIMARY KEY (FenbeVoID, ControlID)
);

CREATE TABLE Contacts (
    FenbeVoID INT NOT NULL DEFAULT 0,
    ContactID INTEGER PRIMARY KEY,
    Name      NVARCHAR(20) DEFAULT NULL,
    Number    NVARCHAR(20) DEFAULT NULL
);

CREATE TABLE Users (
    FenbeVoID  INT NOT NULL DEFAULT 0,
    UserID     INTEGER PRIMARY KEY,
    Name       NVARCHAR(75) NOT NULL,
    UserName   NVARCHAR(30) NOT NULL,
    [Password] NVARCHAR(20) NOT NULL DEFAULT '',
    Email      NVARCHAR(100) NULL,
    ReceberEmailNotificacao TINYINT NULL
);

CREATE TABLE Roles (
    FenbeVoID INT NOT NULL DEFAULT 0,
    RoleID    INT NOT NULL,
    Name      NVARCHAR(50) NOT NULL,
    CONSTRAINT pk_roles_rid PRIMARY KEY (FenbeVoID, RoleID)
);

CREATE TABLE Providers (
    FenbeVoID  INT NOT NULL DEFAULT 0,
    ProviderID INTEGER PRIMARY KEY,
    Provider   TINYINT NULL,
    Name       NVARCHAR(50) NULL,
    Model      NVARCHAR(20) NULL,
    Protocol   NVARCHAR(8) NULL,
    IP         NVARCHAR(15) NULL,
    Port       INT DEFAULT 10000,
    Active     TINYINT NOT NULL DEFAULT 1,
    Date       DATETIME NULL,
    Mask       NVARCHAR(15) NULL,
    Gateway    NVARCHAR(15) NULL,
    Mac        NVARCHAR(30) NULL
);

CREATE TABLE Permissions (
    FenbeVoID    INT NOT NULL DEFAULT 0,
    PermissionID INT NOT NULL,
    Name         NVARCHAR(100) NOT NULL,
    CONSTRAINT pk_permissions_pid PRIMARY KEY (FenbeVoID, PermissionID)
);

CREATE TABLE AppConfig (
    FenbeVoID                  INT NOT NULL DEFAULT 0,
    AppConfigID                INTEGER PRIMARY KEY,
    AudioFilesBasePath         VARCHAR(200) NOT NULL,
    MinimumTimePerRecord       SMALLINT NOT NULL,
    MinimumTimePerRecordForSI  SMALLINT NOT NULL DEFAULT 15,
    StartRecordingWhenAppOpens TINYINT DEFAULT NULL,
    KeepRecordingWhenAppClosed TINYINT DEFAULT NULL,
    TimeTriesReconnect         SMALLINT DEFAULT 10,
    StartWithWindows           TINYINT NULL DEFAULT 0,
    FileType                   NVARCHAR(3) NULL DEFAULT 'wav',
    AppFolder                  NVARCHAR(150) DEFAULT NULL,
    DtCallFilesCleanup         SMALLDATETIME DEFAULT NULL,
    DtCallRecordsCleanup       SMALLDATETIME DEFAULT NULL,
    OlderThanToCleanup         INT NULL DEFAULT 30,
    DbVersion                  NVARCHAR(5) NULL DEFAULT '37',
    ConvertToMp3AfterCall      TINYINT NOT NULL DEFAULT 0,
    DtSchedConvertToMp3        SMALLDATETIME NULL,
    TypeAudiosDirectoryTree    NVARCHAR(70) NULL DEFAULT 'Ano, Mes, Dia, IP Gravador, Canal',
    SmtpServer                 NVARCHAR(100) NULL,
    SmtpPort                   INT NULL,
    Email                      NVARCHAR(100) NULL,
    EmailPassword              NVARCHAR(75) NULL DEFAULT '',
    Ssl                        TINYINT NULL,
    BackupPath                 NVARCHAR(200) NULL,
    BkpSchedOption             NVARCHAR(20) NULL DEFAULT 'Nao Executar',
    DtBkpSchedule              SMALLDATETIME NULL,
    BkpDataOptions             NVARCHAR(20) NULL,
    HideSystrayIcon            TINYINT NULL,
    SyncTypeServer             NVARCHAR(15) NULL,
    BinaInitialPosition        TINYINT NULL,
    BinaStartByte              TINYINT NULL,
    BinaEndByte                TINYINT NULL,
    BinaMin                    INT NULL,
    IgnoreRule                 TINYINT NULL,
    DtUpdated                  SMALLDATETIME NULL,
    AudioFilesDestinationPath  NVARCHAR(250) NULL,
    AudioFilesOrigin           NVARCHAR(250) NULL,
    DtTransfer                 NVARCHAR(20) NULL,
    TimeTransfer               SMALLDATETIME NULL,
    TransferFiles              TINYINT NULL,
    TransferRecords            TINYINT NULL,
    SelectTransfer             TINYINT NULL,
    SpaceAlert                 INT NULL,
    NotifySpace                TINYINT NULL,
    BinaValidateStartPosition  TINYINT NOT NULL DEFAULT 1,
    BinaValidateEndPosition    TINYINT NOT NULL DEFAULT 1,
    BinaShowSpecialDigits      TINYINT NOT NULL DEFAULT 0,
    BinaIgnoreQtdFinalPosition TINYINT NULL,
    BinaBruto                  NVARCHAR(100) NULL,
    DtmfBruto                  NVARCHAR(100) NULL,
    DtBackUpDataBaseFilesCleanup SMALLDATETIME NULL,
    UserViewName               NVARCHAR(50) NULL,
    UserViewPassword           NVARCHAR(500) NULL,
    UserViewEnabled            BIT NULL,
    BinaShowOnlyBinaDigits     TINYINT NOT NULL DEFAULT 0,
    NormalizeAudioOnFinalize   TINYINT NULL DEFAULT 0,
    LineDebounce               INT DEFAULT 100,
    DefaultHeaderAudios        NVARCHAR(50) NULL
);

CREATE TABLE Config (
    FenbeVoID   INT NOT NULL DEFAULT 0,
    ConfigID    INT NOT NULL,
    Name        NVARCHAR(50) NULL,
    Value       NVARCHAR(500) NULL,
    ValueType   NVARCHAR(30) NULL,
    Description NVARCHAR(200) NULL,
    CONSTRAINT pk_config_cid PRIMARY KEY (FenbeVoID, ConfigID)
);

CREATE TABLE UsersToRoles (
    FenbeVoID INT NOT NULL DEFAULT 0,
    UserID    INT NOT NULL,
    RoleID    INT NOT NULL,
    CONSTRAINT pk_usersToRoles_urid PRIMARY KEY (FenbeVoID, UserID, RoleID)
);

CREATE TABLE Macs (
    FenbeVoID  INT NOT NULL DEFAULT 0,
    MacID      INT NOT NULL,
    ProviderID INT DEFAULT NULL,
    Mac        VARCHAR(17) NOT NULL,
    CONSTRAINT pk_macs_mid PRIMARY KEY (FenbeVoID, MacID)
);

CREATE TABLE ControlsToPermissions (
    FenbeVoID    INT NOT NULL DEFAULT 0,
    ControlID    INT NOT NULL,
    PermissionID INT NOT NULL,
    CONSTRAINT pk_controlsToPermissions_cpid PRIMARY KEY (FenbeVoID, ControlID, PermissionID)
);

CREATE TABLE PermissionsToRoles (
    FenbeVoID    INT NOT NULL DEFAULT 0,
    PermissionID INT NOT NULL,
    RoleID       INT NOT NULL,
    [Type]       CHAR(1) NULL,
    CONSTRAINT pk_permissionsToRoles_prid PRIMARY KEY (FenbeVoID, PermissionID, RoleID)
);

CREATE TABLE Channels (
    FenbeVoID        INT NOT NULL DEFAULT 0,
    ChannelID        INTEGER PRIMARY KEY,
    ProviderID       INT NOT NULL,
    Channel          TINYINT NOT NULL,
    ChannelType      NVARCHAR(3) NULL,
    Name             NVARCHAR(35) NULL,
    Number           NVARCHAR(30) NULL,
    SecsBetweenCalls INT NULL DEFAULT 0,
    Enabled          TINYINT DEFAULT 1,
    ShowNameOrNumber TINYINT DEFAULT 0,
    BinaMode         NVARCHAR(20) NULL,
    TimeSilence      INT NULL,
    NoiseIdentify    INT NULL,
    RxGainLevel      TINYINT DEFAULT 0
);

CREATE TABLE ChannelsStatus (
    FenbeVoID    INT NOT NULL DEFAULT 0,
    ChannelID    INT NOT NULL,
    Name         NVARCHAR(35) NULL,
    ChannelName  NVARCHAR(35) NULL,
    Identifier   NVARCHAR(30) NULL DEFAULT '',
    ContactName  NVARCHAR(35) NULL,
    DtBegin      DATETIME NULL,
    Channel      SMALLINT NOT NULL,
    ChannelType  NVARCHAR(3) NULL,
    CallStatus   NVARCHAR(15) NULL,
    RecordStatus TINYINT NULL,
    CONSTRAINT pk_channelsStatus_cid PRIMARY KEY (FenbeVoID, ChannelID)
);

CREATE TABLE CallsAccessRules (
    FenbeVoID          INT NOT NULL DEFAULT 0,
    CallsAccessRuleID  INTEGER PRIMARY KEY,
    UserID             INT NULL,
    RoleID             INT NULL,
    ChannelID          INT NOT NULL,
    TargetFenbeVoID    INT NULL,
    DtCallsPeriodBegin DATETIME NULL,
    DtCallsPeriodEnd   DATETIME NULL
);

CREATE TABLE Calls (
    FenbeVoID    INT NOT NULL DEFAULT 0,
    CallID       INTEGER PRIMARY KEY AUTOINCREMENT,
    FilialCallID INT NULL,
    ChannelID    INT NOT NULL,
    ProviderName NVARCHAR(50) NOT NULL DEFAULT '',
    ChannelName  NVARCHAR(35) NOT NULL DEFAULT '',
    Note         NVARCHAR(100) DEFAULT NULL,
    Dtmf         NVARCHAR(1000) DEFAULT NULL,
    Outgoing     SMALLINT NULL,
    DtBegin      DATETIME NULL,
    DtEnd        DATETIME NULL,
    FilePath     VARCHAR(200) NULL,
    DtDtmf       DATETIME NULL,
    Completed    TINYINT NOT NULL DEFAULT 0,
    BinaBruto    NVARCHAR(2000) NULL,
    DtmfBruto    NVARCHAR(4000) NULL,
    Normalized   TINYINT NOT NULL DEFAULT 0
);

CREATE TABLE FenbeVos (
    FenbeVoID     INT NOT NULL PRIMARY KEY,
    Name          VARCHAR(50) NOT NULL,
    Password      VARCHAR(50) NULL,
    Address       VARCHAR(250) NULL,
    DatabasePort  INT NULL,
    MgServicePort INT NULL,
    IsParent      TINYINT NULL,
    IsOwn         TINYINT NULL,
    ScheduleType  VARCHAR(20) NULL,
    ScheduleValue SMALLINT NULL,
    DtRunSync     SMALLDATETIME NULL,
    DtCreated     SMALLDATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE AudioFilesStack (
    FenbeVoID         INT NOT NULL,
    AudioFilesStackID INTEGER PRIMARY KEY AUTOINCREMENT,
    CallID            INT NOT NULL,
    FilePath          NVARCHAR(250) NOT NULL,
    TargetFilePath    NVARCHAR(250) NULL,
    DtCreated         SMALLDATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE IndexCounters (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    FenbeVoID INT NOT NULL DEFAULT 0,
    TableName VARCHAR(50) NOT NULL,
    Value     INT NOT NULL,
    DtUpdated SMALLDATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE SyncLogs (
    SyncLogID   INTEGER PRIMARY KEY AUTOINCREMENT,
    FenbeVoID   INT NOT NULL DEFAULT 0,
    TableSource VARCHAR(50) NULL,
    ID          INT NULL,
    Action      VARCHAR(30) NULL,
    Description NVARCHAR NULL,
    Date        SMALLDATETIME NOT NULL DEFAULT (datetime('now', 'localtime'))
);

CREATE TABLE UserEvents (
    FenbeVoID   INT NOT NULL DEFAULT 0,
    UserEventID INT NOT NULL,
    Name        VARCHAR(100) NULL,
    CONSTRAINT pk_UserEvents_uid PRIMARY KEY (FenbeVoID, UserEventID)
);

CREATE TABLE UserEventsOptions (
    FenbeVoID   INT NOT NULL DEFAULT 0,
    UserEventID INT NOT NULL,
    ID          INT NOT NULL,
    Name        VARCHAR(100) NULL,
    ControlName VARCHAR(100) NULL,
    Active      TINYINT NULL,
    CONSTRAINT pk_UserEventsOptions_uid PRIMARY KEY (FenbeVoID, UserEventID, ID)
);

CREATE TABLE CtiCalls (
    FenbeVoID     INT NOT NULL,
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    CallID        INT NULL,
    TicketID      INT NULL,
    Extension     NVARCHAR(20) NULL,
    Name          NVARCHAR(50) NULL,
    DialledNumber NVARCHAR(35) NULL,
    CallDateTime  DATETIME NULL,
    Duration      NVARCHAR(8) NULL,
    CallType      SMALLINT NULL,
    Note          NVARCHAR(100) NULL
);

CREATE TABLE CtiImport (
    ID   INTEGER PRIMARY KEY AUTOINCREMENT,
    Type NVARCHAR(20) NULL
);

CREATE TABLE CtiImportSettings (
    ID                    INTEGER PRIMARY KEY AUTOINCREMENT,
    TelephoneExchangeID   INT NOT NULL,
    ImportID              INT NOT NULL,
    Periodicity           DATETIME NULL,
    ConnectionString      NVARCHAR(300) NULL,
    AuxiliaryPath         NVARCHAR(300) NOT NULL DEFAULT '',
    Prefix                NVARCHAR(20) NULL,
    CommandSafeRenameFile NVARCHAR(300) NOT NULL DEFAULT '',
    [Select]              NVARCHAR(4000) NULL,
    CurrentFile           NVARCHAR(300) NULL,
    CurrentTicket         NVARCHAR(30) NULL,
    PreservFor            INT NULL,
    [User]                NVARCHAR(20) NULL,
    [Password]            NVARCHAR(20) NULL,
    Active                BIT NOT NULL DEFAULT 0,
    OrderFilesBy          VARCHAR(100) NULL
);

CREATE TABLE CtiImportTrunksToChannels (
    ID        INTEGER PRIMARY KEY AUTOINCREMENT,
    ImportID  INT NOT NULL,
    ChannelID INT NOT NULL,
    TrunkID   NCHAR(7) NOT NULL,
    TrunkType NCHAR(30) NULL,
    TrunkName NCHAR(50) NULL
);

CREATE TABLE CtiTelephoneExchanges (
    ID                      INTEGER PRIMARY KEY AUTOINCREMENT,
    Name                    NVARCHAR(75) NULL,
    Manufacturer            NVARCHAR(75) NULL,
    Model                   NVARCHAR(75) NULL,
    MaxTicketDurationMargin SMALLINT NOT NULL DEFAULT 30,
    TicketDurationRate      TINYINT NOT NULL DEFAULT 15
);

CREATE TABLE CtiTickets (
    ID                INTEGER PRIMARY KEY AUTOINCREMENT,
    Extension         NVARCHAR(20) NULL,
    CallerID          NVARCHAR(80) NULL,
    CallDateTime      DATETIME NULL,
    CallType          NVARCHAR(25) NULL,
    Duration          NVARCHAR(8) NULL,
    TrunkID           NVARCHAR(30) NULL,
    TrunkType         NVARCHAR(10) NULL,
    TicketSourceFile  VARCHAR(100) NULL,
    NewNameTicketFile VARCHAR(100) NULL,
    DtImported        DATETIME NULL
);

CREATE TABLE CtiTicketFields (
    ID            INTEGER PRIMARY KEY AUTOINCREMENT,
    ImportID      INT NOT NULL,
    Description   NVARCHAR(200) NULL,
    Identifier    NVARCHAR(50) NULL,
    [Type]        NVARCHAR(50) NULL,
    ComputedField NVARCHAR(125) NULL,
    [Name]        NVARCHAR(50) NULL,
    [Csv]         NCHAR(1) NULL,
    [Position]    INT NULL,
    [Length]      INT NULL,
    [FieldOrder]  INT NULL,
    XmlNode       NVARCHAR(800) NULL
);

CREATE TABLE CtiTicketIntegrationRules (
    ID       INTEGER PRIMARY KEY AUTOINCREMENT,
    ImportID INT NOT NULL,
    [Name]   NVARCHAR(150) NOT NULL,
    [Value]  NVARCHAR(25) NULL
);

CREATE TABLE [Activation] (
    ID              INTEGER PRIMARY KEY AUTOINCREMENT,
    [ActivationKey] NVARCHAR(72) NOT NULL,
    [Date]          DATETIME DEFAULT (datetime('now', 'localtime'))
);

-- NeededData (FenbeVoID 0: FenbeVos is still empty when Installer reads the own server id)

INSERT INTO Roles (FenbeVoID, RoleID, Name) VALUES (0, 1, 'Administradores');

INSERT INTO Users (FenbeVoID, UserID, Name, UserName, [Password]) VALUES (0, 1, 'Admin', 'Admin', '');

INSERT INTO UsersToRoles (FenbeVoID, UserID, RoleID)
VALUES (0, (SELECT UserID FROM Users WHERE UserName = 'Admin' AND FenbeVoID = 0), 1);

INSERT INTO Controls (FenbeVoID, ControlID, Name, [Description], Form, [Application], IsParent) VALUES
    (0, 1, 'FrmServerMain', 'Acesso ao MireRo Server', 'FrmServerMain', 'S', 1),
    (0, 2, 'FrmClientMain', 'Acesso ao MireRo Web', 'FrmClientMain', 'C', 1),
    (0, 30, 'MireRoWeb', 'MireRo Web', 'Web', 'W', 1);

INSERT INTO Controls (FenbeVoID, ControlID, Name, [Description], Form, [Application]) VALUES
    (0, 3, 'gbTabFilter', 'Aba de filtros', 'FrmClientMain', 'C'),
    (0, 4, 'gbTabStatus', 'Aba de status', 'FrmClientMain', 'C'),
    (0, 5, 'gbByDate', 'Filtro por data', 'FrmClientMain', 'C'),
    (0, 6, 'gbByTime', 'Filtro por hora', 'FrmClientMain', 'C'),
    (0, 7, 'gbByCallType', 'Filtro por tipo de ligação', 'FrmClientMain', 'C'),
    (0, 8, 'gbByProvider', 'Filtro por gravador', 'FrmClientMain', 'C'),
    (0, 9, 'gbByChannelName', 'Filtro por nome do canal', 'FrmClientMain', 'C'),
    (0, 10, 'gbByNumber', 'Filtro por número', 'FrmClientMain', 'C'),
    (0, 11, 'gbByNote', 'Filtro por observação', 'FrmClientMain', 'C'),
    (0, 12, 'gbByContact', 'Filtro por contato', 'FrmClientMain', 'C'),
    (0, 13, 'btnSearch', 'Botão de filtro', 'FrmClientMain', 'C'),
    (0, 14, 'gbPlayer', 'Player de áudio', 'FrmClientMain', 'C'),
    (0, 15, 'btnReports', 'Botão de relatório', 'FrmClientMain', 'C'),
    (0, 16, 'btnAgenda', 'Botão da agenda de contatos', 'FrmClientMain', 'C'),
    (0, 17, 'btnDownload', 'Botão de download de áudios', 'FrmClientMain', 'C'),
    (0, 18, 'btnSendEmail', 'Botão de envio de e-mail', 'FrmClientMain', 'C'),
    (0, 19, 'btnClientConfig', 'Botão de configuração', 'FrmClientMain', 'C'),
    (0, 20, 'gbAppConfig', 'Configurações do programa', 'FrmClientConfig', 'C'),
    (0, 21, 'btnSave', 'Botão para salvar alterações', 'FrmClientConfig', 'C'),
    (0, 22, 'MenuGravador', 'Consultas e filtros', 'Web', 'W'),
    (0, 23, 'StatusDeCanais', 'Status dos canais', 'Web', 'W'),
    (0, 24, 'AudioPlayer', 'Player de áudio', 'Web', 'W'),
    (0, 25, 'Agenda', 'Agenda de contatos', 'Web', 'W'),
    (0, 26, 'AudioDownload', 'Download de áudios', 'Web', 'W'),
    (0, 27, 'AudioEmail', 'Envio de e-mail', 'Web', 'W'),
    (0, 28, 'Configuracoes', 'Configurações', 'Web', 'W'),
    (0, 29, 'Relatorios', 'Geração de PDF', 'Web', 'W'),
    (0, 31, 'RecordDelete', 'Exclusão de gravação', 'Web', 'W');

INSERT INTO Permissions (FenbeVoID, PermissionID, Name) VALUES
    (0, 1, @ServerTitle),
    (0, 2, @WebTitle || ' Web'),
    (0, 3, 'Consultas e filtros'),
    (0, 4, 'Status dos canais'),
    (0, 5, 'Player de áudio'),
    (0, 6, 'Relatórios'),
    (0, 7, 'Agenda de contatos'),
    (0, 8, 'Download de áudios'),
    (0, 9, 'Envio de e-mail'),
    (0, 10, 'Configurações'),
    (0, 11, 'Exclusão de gravação');

INSERT INTO ControlsToPermissions (FenbeVoID, PermissionID, ControlID) VALUES
    (0, 1, (SELECT ControlID FROM Controls WHERE Name = 'FrmServerMain' AND Form = 'FrmServerMain')),
    (0, 2, (SELECT ControlID FROM Controls WHERE Name = 'FrmClientMain' AND Form = 'FrmClientMain')),
    (0, 3, (SELECT ControlID FROM Controls WHERE Name = 'gbTabFilter' AND Form = 'FrmClientMain')),
    (0, 4, (SELECT ControlID FROM Controls WHERE Name = 'gbTabStatus' AND Form = 'FrmClientMain')),
    (0, 5, (SELECT ControlID FROM Controls WHERE Name = 'gbPlayer' AND Form = 'FrmClientMain')),
    (0, 6, (SELECT ControlID FROM Controls WHERE Name = 'btnReports' AND Form = 'FrmClientMain')),
    (0, 7, (SELECT ControlID FROM Controls WHERE Name = 'btnAgenda' AND Form = 'FrmClientMain')),
    (0, 8, (SELECT ControlID FROM Controls WHERE Name = 'btnDownload' AND Form = 'FrmClientMain')),
    (0, 9, (SELECT ControlID FROM Controls WHERE Name = 'btnSendEmail' AND Form = 'FrmClientMain')),
    (0, 10, (SELECT ControlID FROM Controls WHERE Name = 'btnClientConfig' AND Form = 'FrmClientMain')),
    (0, 3, (SELECT ControlID FROM Controls WHERE Name = 'MenuGravador' AND Form = 'Web')),
    (0, 4, (SELECT ControlID FROM Controls WHERE Name = 'StatusDeCanais' AND Form = 'Web')),
    (0, 5, (SELECT ControlID FROM Controls WHERE Name = 'AudioPlayer' AND Form = 'Web')),
    (0, 6, (SELECT ControlID FROM Controls WHERE Name = 'Relatorios' AND Form = 'Web')),
    (0, 7, (SELECT ControlID FROM Controls WHERE Name = 'Agenda' AND Form = 'Web')),
    (0, 8, (SELECT ControlID FROM Controls WHERE Name = 'AudioDownload' AND Form = 'Web')),
    (0, 9, (SELECT ControlID FROM Controls WHERE Name = 'AudioEmail' AND Form = 'Web')),
    (0, 10, (SELECT ControlID FROM Controls WHERE Name = 'Configuracoes' AND Form = 'Web')),
    (0, 2, (SELECT ControlID FROM Controls WHERE Name = 'MireRoWeb' AND Form = 'Web')),
    (0, 11, (SELECT ControlID FROM Controls WHERE Name = 'RecordDelete' AND Form = 'Web'));

INSERT INTO UserEvents (FenbeVoID, UserEventID, Name) VALUES
    (0, 1, 'Gravação Inicializada'),
    (0, 2, 'Gravação Finalizada'),
    (0, 3, 'Reconexão Gravador'),
    (0, 4, 'Perda de Conexão Gravador'),
    (0, 5, 'Falha de Conexão Gravador');

INSERT INTO UserEventsOptions (FenbeVoID, UserEventID, ID, Name, ControlName, Active) VALUES
    (0, 1, 1, 'Habilitado', 'rbRecOnEnabled', 0),
    (0, 1, 2, 'Desabilitado', 'rbRecOnDisabled', 1),
    (0, 2, 3, 'Habilitado', 'rbRecOffEnabled', 0),
    (0, 2, 4, 'Desabilitado', 'rbRecOffDisabled', 1),
    (0, 3, 5, 'Habilitado', 'rbReconnectEnabled', 0),
    (0, 3, 6, 'Desabilitado', 'rbReconnectDisabled', 1),
    (0, 4, 7, 'Habilitado', 'rbLostConnectEnabled', 0),
    (0, 4, 8, 'Desabilitado', 'rbLostConnectDisabled', 1),
    (0, 5, 9, 'Habilitado', 'rbCantConnectEnabled', 0),
    (0, 5, 10, 'Desabilitado', 'rbCantConnectDisabled', 1);

INSERT INTO Config (FenbeVoID, ConfigID, Name, Value, ValueType, Description)
VALUES (0, 1, 'IsCtiEnabled', '0', 'Boolean', 'Indica se a Integração com PBX está habilitada');

INSERT INTO IndexCounters (TableName, Value) VALUES
    ('Users', (SELECT IFNULL(MAX(UserID), 0) FROM Users)),
    ('Roles', (SELECT IFNULL(MAX(RoleID), 1) FROM Roles)),
    ('Contacts', (SELECT IFNULL(MAX(ContactID), 0) FROM Contacts)),
    ('Permissions', (SELECT IFNULL(MAX(PermissionID), 0) FROM Permissions)),
    ('Controls', (SELECT IFNULL(MAX(ControlID), 0) FROM Controls)),
    ('Macs', (SELECT IFNULL(MAX(MacID), 0) FROM Macs)),
    ('Providers', (SELECT IFNULL(MAX(ProviderID), 0) FROM Providers)),
    ('Channels', (SELECT IFNULL(MAX(ChannelID), 0) FROM Channels)),
    ('CallsAccessRules', (SELECT IFNULL(MAX(CallsAccessRuleID), 0) FROM CallsAccessRules)),
    ('AppConfig', (SELECT IFNULL(MAX(AppConfigID), 0) FROM AppConfig)),
    ('Config', (SELECT IFNULL(MAX(ConfigID), 0) FROM Config)),
    ('UserEvents', (SELECT IFNULL(MAX(UserEventID), 0) FROM UserEvents)),
    ('UserEventsOptions', (SELECT IFNULL(MAX(ID), 0) FROM UserEventsOptions));

INSERT INTO FenbeVos (FenbeVoID, Name, Password, Address, DatabasePort, MgServicePort, IsParent, IsOwn, ScheduleValue, DtRunSync)
VALUES (0, 'Principal', '', '', 1433, 7778, 1, 1, 0, NULL);

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SAVELOG_DELETE_AFTER_MANY_DAYS', '90', 'Valor em dias. Zero para desabilitar esta função.', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_KEEPALIVE_INTERVAL', '1000', 'Valor em miliseconds', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'SOCKET_RETRY_INTERVAL', '1000', 'Valor em miliseconds', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

-- CTI: what the ticket readers read from Config (no window writes them)
INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'E1_IDENTIFIER_CHAR_TO_REPLACE', '-', 'Caracteres tirados do número do bilhete, separados por vírgula', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'E1_DURATION_CHAR_TO_REPLACE', '.', 'Caracteres da duração do bilhete trocados por dois-pontos, separados por vírgula', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'E1_INCOMING_CALL', 'E', 'Tipos de ligação de entrada nos bilhetes genéricos, separados por vírgula', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'E1_INCOMING_TRANSFER_CALL', 'T', 'Tipos de ligação de entrada transferida nos bilhetes genéricos, separados por vírgula', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));

INSERT INTO Config (FenbeVoID, Name, Value, Description, ConfigID)
VALUES ((SELECT IFNULL(FenbeVoID, 0) FROM FenbeVos WHERE IsOwn = 1), 'E1_OUTGOING_CALL', 'S', 'Tipos de ligação de saída nos bilhetes genéricos, separados por vírgula', (SELECT IFNULL(MAX(ConfigID), 0) + 1 FROM Config));
