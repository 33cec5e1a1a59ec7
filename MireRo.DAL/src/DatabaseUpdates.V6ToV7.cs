/*
 * Builds, as plain strings, the T-SQL scripts that bring a SQL Server database's schema and seed
 * data up to version 6 and then version 7. Each script is a chain of blocks. Each block starts by
 * reading the default value of AppConfig.DbVersion and runs only while that number is below the
 * script's target, so running a script again on an upgraded database does nothing. The last block
 * of each script writes the new number into both the stored DbVersion values and the column
 * default, and that default is what every later check reads. Both properties are private and only
 * return text, rebuilt on every read.
 */
using System;

using MireRo.ServerUtil;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.DAL
{
    /// <summary>
    /// Classe que verifica e aplica atualizações de estrutura de dados que 
    /// foram adicionadas em versões posteriores à versão do bando de dados
    /// </summary>
    public static partial class DatabaseUpdates
    {

        #region Propriedades com scripts de atualização para cada versão

        /// <summary>
        /// Script that rebuilds the access-control tables (controls, permissions, roles, users,
        /// their link tables and the per-channel call access rules), seeds an administrator and the
        /// client screen controls, and marks the database as version 6. Each of its three blocks
        /// tests the version again, so a database already at 6 or above skips all of them.
        /// </summary>
        static string UpdateTo6
        {
            get
            {
                // The script is built line by line with AppendLine, so every SQL line ends in a
                // newline. That matters because of the -- comments inside the text: each one ends
                // at its line break instead of commenting out the rest of the script.
                System.Text.StringBuilder _sbAux = new System.Text.StringBuilder();

                // Version guard: strips parentheses and quotes from the DbVersion default text, so
                // a default stored as ((5)) or ('5') becomes 5, which then compares as less than
                // 6. If the column has no default, the subquery yields NULL, the comparison is
                // unknown and the whole BEGIN…END block is skipped.
                _sbAux.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                _sbAux.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                _sbAux.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 6) ");
                _sbAux.AppendLine(" BEGIN ");
                // The named foreign keys are removed before any table is dropped, because SQL
                // Server will not drop a table that a foreign key still references. Keys on Macs,
                // Channels and Calls, whose tables are kept, are dropped too and added back near
                // the end of this block. Each drop is guarded by OBJECT_ID, so a key that does not
                // exist is simply passed over.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_macs_providers_pid') IS NOT NULL) ALTER TABLE Macs DROP CONSTRAINT fk_macs_providers_pid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_channels_providers_pid') IS NOT NULL) ALTER TABLE Channels DROP CONSTRAINT fk_channels_providers_pid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_calls_channels_chid') IS NOT NULL) ALTER TABLE Calls DROP CONSTRAINT fk_calls_channels_chid");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_controlsToPermissions_controls_cid') IS NOT NULL) ALTER TABLE ControlsToPermissions DROP CONSTRAINT fk_controlsToPermissions_controls_cid");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_controlsToPermissions_permissions_pid') IS NOT NULL) ALTER TABLE ControlsToPermissions DROP CONSTRAINT fk_controlsToPermissions_permissions_pid");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_permissionsToRoles_permissions_pid') IS NOT NULL) ALTER TABLE PermissionsToRoles DROP CONSTRAINT fk_permissionsToRoles_permissions_pid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_permissionsToRoles_roles_rid') IS NOT NULL) ALTER TABLE PermissionsToRoles DROP CONSTRAINT fk_permissionsToRoles_roles_rid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_usersToRoles_users_uid') IS NOT NULL) ALTER TABLE UsersToRoles DROP CONSTRAINT fk_usersToRoles_users_uid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_usersToRoles_roles_rid') IS NOT NULL) ALTER TABLE UsersToRoles DROP CONSTRAINT fk_usersToRoles_roles_rid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_callsAccessRules_channels_cid') IS NOT NULL) ALTER TABLE CallsAccessRules DROP CONSTRAINT fk_callsAccessRules_channels_cid ");
                _sbAux.AppendLine(" \t-- excluir fk_callsAccessRules_users_uid ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('fk_callsAccessRules_users_uid') IS NOT NULL) ALTER TABLE CallsAccessRules DROP CONSTRAINT fk_callsAccessRules_users_uid ");
                // Link tables are dropped before the tables they join (ControlsToPermissions
                // before Controls and Permissions, UsersToRoles before Users and Roles). The
                // three-part name makes OBJECT_ID look in the database named GravadorRamal, and
                // N'U' limits the match to user tables.
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..ControlsToPermissions', N'U') IS NOT NULL");
                _sbAux.AppendLine(" \t\tDROP TABLE ControlsToPermissions;");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..Controls', N'U') IS NOT NULL ");
                _sbAux.AppendLine(" \t\tDROP TABLE Controls; ");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..PermissionsToRoles', N'U') IS NOT NULL ");
                _sbAux.AppendLine(" \t\tDROP TABLE PermissionsToRoles; ");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..Permissions', N'U') IS NOT NULL");
                _sbAux.AppendLine(" \t\tDROP TABLE Permissions;");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..UsersToRoles', N'U') IS NOT NULL ");
                _sbAux.AppendLine(" \t\tDROP TABLE UsersToRoles; ");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..Users', N'U') IS NOT NULL");
                _sbAux.AppendLine(" \t\tDROP TABLE Users;");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..Roles', N'U') IS NOT NULL");
                _sbAux.AppendLine(" \t\tDROP TABLE Roles;");
                _sbAux.AppendLine(" \tIF OBJECT_ID(N'GravadorRamal..CallsAccessRules', N'U') IS NOT NULL ");
                _sbAux.AppendLine(" \t\tDROP TABLE CallsAccessRules; ");
                // Each table is created only when no object of that name exists, so a table that
                // survived the drops above keeps its existing columns and rows. ControlID is an
                // identity column, so the seed rows below get their ids from the server.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('Controls') IS NULL) ");
                _sbAux.AppendLine(" \t\tCREATE TABLE Controls");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tControlID INT IDENTITY(1,1) CONSTRAINT pk_controls_cid PRIMARY KEY,");
                _sbAux.AppendLine(" \t\t\tName NVARCHAR(50) NOT NULL,");
                _sbAux.AppendLine(" \t\t\t[Description] NVARCHAR(75) NULL, ");
                _sbAux.AppendLine(" \t\t\tForm NVARCHAR(50) NULL,");
                _sbAux.AppendLine(" \t\t\t[Application] CHAR(1) NULL,");
                _sbAux.AppendLine(" \t\t\tIsParent BIT NULL");
                _sbAux.AppendLine(" \t\t\t)");
                // This sits outside the IF, so it runs whether or not the CREATE above ran,
                // including on a Controls table that survived the drop step.
                _sbAux.AppendLine(" \tALTER TABLE Controls SET (LOCK_ESCALATION = TABLE) ");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('Permissions') IS NULL)");
                _sbAux.AppendLine(" \t\tCREATE TABLE Permissions ");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tPermissionID INT IDENTITY(1,1) CONSTRAINT pk_permissions_pid PRIMARY KEY,");
                _sbAux.AppendLine(" \t\t\tName NVARCHAR(100) NOT NULL");
                _sbAux.AppendLine(" \t\t\t)");
                _sbAux.AppendLine(" \tALTER TABLE Permissions SET (LOCK_ESCALATION = TABLE)");
                // The link table is created without a key; the composite clustered primary key is
                // added in its own guarded step. That way an existing table lacking
                // pk_controlsToPermissions_cpid still gets it, and each ControlID and PermissionID
                // pair can appear only once.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('ControlsToPermissions') IS NULL)");
                _sbAux.AppendLine(" \t\tCREATE TABLE ControlsToPermissions ");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tControlID int NOT NULL,");
                _sbAux.AppendLine(" \t\t\tPermissionID int NOT NULL");
                _sbAux.AppendLine(" \t\t\t)");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('pk_controlsToPermissions_cpid') IS NULL)");
                _sbAux.AppendLine(" \t\tALTER TABLE ControlsToPermissions");
                _sbAux.AppendLine(" \t\t\tADD CONSTRAINT pk_controlsToPermissions_cpid PRIMARY KEY CLUSTERED (ControlID, PermissionID) ");
                // RoleID has no IDENTITY, so every insert must supply the role number. The seed
                // block relies on this to create the administrators role with RoleID 1.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('Roles') IS NULL)");
                _sbAux.AppendLine(" \t\tCREATE TABLE Roles ");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tRoleID INT CONSTRAINT pk_roles_rid PRIMARY KEY,");
                _sbAux.AppendLine(" \t\t\tName NVARCHAR(50) NOT NULL ");
                _sbAux.AppendLine(" \t\t\t)");
                // Same pattern as ControlsToPermissions: the pair key is added in a separate
                // guarded step, so a permission is linked to a given role at most once.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('PermissionsToRoles') IS NULL) ");
                _sbAux.AppendLine(" \t\tCREATE TABLE PermissionsToRoles");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tPermissionID INT NOT NULL, ");
                _sbAux.AppendLine(" \t\t\tRoleID INT NOT NULL, ");
                _sbAux.AppendLine(" \t\t\t[Type] CHAR(1) NULL");
                _sbAux.AppendLine(" \t\t\t)");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('pk_permissionsToRoles_prid') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE PermissionsToRoles ");
                _sbAux.AppendLine(" \t\t\tADD CONSTRAINT pk_permissionsToRoles_prid PRIMARY KEY CLUSTERED(PermissionID, RoleID)");
                _sbAux.AppendLine(" \t\t\t\t\t\t ");
                // UserName carries a unique constraint, which keeps the seed block's lookup of the
                // Admin user by name to a single row. [Password] falls back to an empty string
                // when an insert leaves it out.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('Users') IS NULL)");
                _sbAux.AppendLine(" \t\tCREATE TABLE Users ");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tUserID INT IDENTITY(1,1) CONSTRAINT pk_users_uid PRIMARY KEY,");
                _sbAux.AppendLine(" \t\t\tName NVARCHAR(75) NOT NULL,");
                _sbAux.AppendLine(" \t\t\tUserName NVARCHAR(30) CONSTRAINT un_users_userName UNIQUE NONCLUSTERED NOT NULL, -- TESTAR ");
                _sbAux.AppendLine(" \t\t\t[Password] NVARCHAR(20) CONSTRAINT df_users_password DEFAULT ''");
                _sbAux.AppendLine(" \t\t\t)");
                _sbAux.AppendLine(" \tIF (OBJECT_ID('UsersToRoles') IS NULL) ");
                _sbAux.AppendLine(" \t\tCREATE TABLE UsersToRoles");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tUserID int NOT NULL, ");
                _sbAux.AppendLine(" \t\t\tRoleID int NOT NULL");
                _sbAux.AppendLine(" \t\t\t)");
                // Same guarded pair key as the other link tables: a user holds a given role at
                // most once.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('pk_usersToRoles_urid') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE UsersToRoles ");
                _sbAux.AppendLine(" \t\t\tADD CONSTRAINT pk_usersToRoles_urid PRIMARY KEY CLUSTERED(UserID, RoleID)");
                // ChannelID is required, while UserID and RoleID are both nullable, so a rule row
                // can reference a user, a role, both or neither. The two DATETIME columns are
                // nullable as well.
                _sbAux.AppendLine(" \tIF (OBJECT_ID('CallsAccessRules') IS NULL) ");
                _sbAux.AppendLine(" \t\tCREATE TABLE CallsAccessRules");
                _sbAux.AppendLine(" \t\t\t(");
                _sbAux.AppendLine(" \t\t\tCallsAccessRuleID INT IDENTITY(1,1) NOT NULL CONSTRAINT pk_callsAccessRules_cid PRIMARY KEY, ");
                _sbAux.AppendLine(" \t\t\tChannelID INT NOT NULL,");
                _sbAux.AppendLine(" \t\t\tUserID INT NULL, ");
                _sbAux.AppendLine(" \t\t\tRoleID INT NULL, ");
                _sbAux.AppendLine(" \t\t\t--AccessType CHAR(1) NOT NULL CONSTRAINT df_calsAccessRules_accessType DEFAULT 'N',");
                _sbAux.AppendLine(" \t\t\tDtCallsPeriodBegin DATETIME NULL,");
                _sbAux.AppendLine(" \t\t\tDtCallsPeriodEnd DATETIME NULL ");
                _sbAux.AppendLine(" \t\t\t)");
                // Foreign keys are added back only when missing. WITH CHECK makes SQL Server
                // validate existing rows, so the ALTER fails if, for example, Calls holds a
                // ChannelID with no matching Channels row. These statements run after all the
                // CREATEs because each key needs both of its tables to exist.
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_calls_channels_chid]') IS NULL)");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[Calls]  WITH CHECK ADD  CONSTRAINT [fk_calls_channels_chid] FOREIGN KEY([ChannelID])");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Channels] ([ChannelID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_callsAccessRules_channels_cid]') IS NULL)");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[CallsAccessRules]  WITH CHECK ADD  CONSTRAINT [fk_callsAccessRules_channels_cid] FOREIGN KEY([ChannelID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Channels] ([ChannelID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_channels_providers_pid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[Channels]  WITH CHECK ADD  CONSTRAINT [fk_channels_providers_pid] FOREIGN KEY([ProviderID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Providers] ([ProviderID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_controlsToPermissions_controls_cid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[ControlsToPermissions]  WITH CHECK ADD  CONSTRAINT [fk_controlsToPermissions_controls_cid] FOREIGN KEY([ControlID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Controls] ([ControlID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_controlsToPermissions_permissions_pid]') IS NULL)");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[ControlsToPermissions]  WITH CHECK ADD  CONSTRAINT [fk_controlsToPermissions_permissions_pid] FOREIGN KEY([PermissionID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Permissions] ([PermissionID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_macs_providers_pid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[Macs]  WITH CHECK ADD  CONSTRAINT [fk_macs_providers_pid] FOREIGN KEY([ProviderID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Providers] ([ProviderID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_permissionsToRoles_permissions_pid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[PermissionsToRoles]  WITH CHECK ADD  CONSTRAINT [fk_permissionsToRoles_permissions_pid] FOREIGN KEY([PermissionID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Permissions] ([PermissionID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_permissionsToRoles_roles_rid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[PermissionsToRoles]  WITH CHECK ADD  CONSTRAINT [fk_permissionsToRoles_roles_rid] FOREIGN KEY([RoleID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Roles] ([RoleID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_usersToRoles_roles_rid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[UsersToRoles]  WITH CHECK ADD  CONSTRAINT [fk_usersToRoles_roles_rid] FOREIGN KEY([RoleID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Roles] ([RoleID])");
                _sbAux.AppendLine(" \tIF (OBJECT_ID(N'[dbo].[fk_usersToRoles_users_uid]') IS NULL) ");
                _sbAux.AppendLine(" \t\tALTER TABLE [dbo].[UsersToRoles]  WITH CHECK ADD  CONSTRAINT [fk_usersToRoles_users_uid] FOREIGN KEY([UserID]) ");
                _sbAux.AppendLine(" \t\tREFERENCES [dbo].[Users] ([UserID])");
                _sbAux.AppendLine(" END ");
                _sbAux.AppendLine(" GO;");

                // Second block: seeds data under the same version test. It still passes in the
                // same run because the default changes only in the last block. For example, a
                // database at 5 passes here, and only the third block turns the default into 6.
                _sbAux.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                _sbAux.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                _sbAux.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 6) ");
                _sbAux.AppendLine(" BEGIN ");
                // The check matches both the id and the name. A RoleID 1 row stored under another
                // name would therefore let the INSERT run, and it would then fail on the primary
                // key.
                _sbAux.AppendLine(" \tIF NOT EXISTS (SELECT 1 FROM Roles WHERE RoleID = 1 AND Name = 'Administradores')");
                _sbAux.AppendLine(" \t\tINSERT INTO Roles (RoleID, Name) VALUES (1, 'Administradores') ");
                // Both inserts sit inside one NOT EXISTS, so an existing Admin user keeps its
                // current roles untouched. A new Admin gets an empty password and is linked to
                // role 1 through a scalar subquery on UserName.
                _sbAux.AppendLine(" \tIF NOT EXISTS (SELECT 1 FROM Users WHERE UserName = 'Admin') ");
                _sbAux.AppendLine(" \tBEGIN");
                _sbAux.AppendLine(" \t\tINSERT INTO Users (Name, UserName, [Password]) VALUES ('Admin', 'Admin', '') ");
                _sbAux.AppendLine(" \t\tINSERT INTO UsersToRoles ( UserID, RoleID )");
                _sbAux.AppendLine(" \t\tVALUES ( (select UserID from Users where UserName = 'Admin'), 1 )");
                _sbAux.AppendLine(" \tEND");
                // Unlike the role and user, controls and permissions are inserted without an
                // existence check, so only the version guard keeps a second run from adding
                // duplicate rows. The two main forms get IsParent 1 and Application 'S' or 'C'.
                _sbAux.AppendLine(" \tINSERT INTO Controls (Name, [Description], Form, [Application], IsParent)");
                _sbAux.AppendLine(" \t\t\t  SELECT 'FrmServerMain', 'Acesso ao MireRo Server', 'FrmServerMain', 'S', 1");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'FrmClientMain', 'Acesso ao MireRo Client', 'FrmClientMain', 'C', 1");
                // Nineteen child controls, all with Application 'C' and IsParent left NULL. Form
                // records the form each control sits on; the two on FrmClientConfig are the only
                // ones not on FrmClientMain.
                _sbAux.AppendLine(" \tINSERT INTO Controls (Name, [Description], Form, [Application])");
                _sbAux.AppendLine(" \t\t\t  SELECT 'gbTabFilter', 'Aba de filtros', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbTabStatus', 'Aba de status', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByDate', 'Filtro por data', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByTime', 'Filtro por hora', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByCallType', 'Filtro por tipo de ligação', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByProvider', 'Filtro por gravador', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByChannelName', 'Filtro por nome do canal', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByNumber', 'Filtro por número', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByNote', 'Filtro por observação', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbByContact', 'Filtro por contato', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnSearch', 'Botão de filtro', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbPlayer', 'Player de áudio', 'FrmClientMain', 'C' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnReports', 'Botão de relatório', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnAgenda', 'Botão da agenda de contatos', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnDownload', 'Botão de download de áudios', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnSendEmail', 'Botão de envio de e-mail', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnClientConfig', 'Botão de configuração', 'FrmClientMain', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'gbAppConfig', 'Configurações do programa', 'FrmClientConfig', 'C'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'btnSave', 'Botão para salvar alterações', 'FrmClientConfig', 'C' ");
                // Ten permission names, each receiving its PermissionID from the identity column.
                // These strings must match exactly the names used in the lookups below.
                _sbAux.AppendLine(" \tINSERT INTO Permissions (Name) ");
                _sbAux.AppendLine(" \t\t\t  SELECT 'MireRo Server'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'MireRo Client'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Consultas e filtros' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Status dos canais' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Player de áudio' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Relatórios'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Agenda de contatos'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Download de áudios'");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Envio de e-mail' ");
                _sbAux.AppendLine(" \tUNION ALL SELECT 'Configurações' ");
                // Each row pairs a control with a permission through two scalar subqueries: by
                // Name and Form for controls, by Name for permissions. A name that matches no row
                // yields NULL, and the insert fails on the NOT NULL column; a name matching two
                // rows makes SQL Server raise an error. The column list is omitted, so values go
                // in table order, ControlID then PermissionID. Ten controls get a link; the filter
                // groups, btnSearch and the FrmClientConfig controls get none. No
                // PermissionsToRoles rows are seeded.
                _sbAux.AppendLine(" \tINSERT INTO ControlsToPermissions");
                _sbAux.AppendLine(" \t\t\t  SELECT (SELECT ControlID FROM Controls WHERE Name = 'FrmClientMain' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'MireRo Client')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'FrmServerMain' AND Form = 'FrmServerMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'MireRo Server')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'gbTabFilter' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Consultas e filtros') ");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'gbTabStatus' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Status dos canais') ");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'gbPlayer' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Player de áudio')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'btnReports' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Relatórios') ");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'btnAgenda' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Agenda de contatos')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'btnDownload' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Download de áudios')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'btnSendEmail' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Envio de e-mail')");
                _sbAux.AppendLine(" \tUNION ALL SELECT (SELECT ControlID FROM Controls WHERE Name = 'btnClientConfig' AND Form = 'FrmClientMain'), (SELECT PermissionID FROM Permissions WHERE Name = 'Configurações') ");
                _sbAux.AppendLine(" END ");

                // The version bump is the last block because it changes the default that every
                // guard reads. Placed earlier, it would make the blocks after it see 6 and skip.
                _sbAux.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                _sbAux.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                _sbAux.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 6) ");
                _sbAux.AppendLine(" BEGIN\t ");
                // With no WHERE clause, this writes '6' into DbVersion on every AppConfig row.
                _sbAux.AppendLine(" \tUPDATE Appconfig ");
                _sbAux.AppendLine(" \t   SET DbVersion = '6' ");
                // The current default constraint may carry any name, so its name is read from
                // sys.default_constraints by table and column and dropped through dynamic SQL. The
                // guard above passed only because a default exists, so the lookup finds one. A
                // column holds at most one default, which is why the old one must go before the
                // new one is added.
                _sbAux.AppendLine(" \tDECLARE @Command NVARCHAR(1000) ");
                _sbAux.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                _sbAux.AppendLine(" \t  FROM sys.tables t  ");
                _sbAux.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                _sbAux.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                _sbAux.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                _sbAux.AppendLine(" \t   AND c.name = 'DbVersion' ");
                _sbAux.AppendLine(" \tEXECUTE  sp_executesql @Command ");
                // The drop above frees the fixed name df_appConfig_dbVersion even when the old
                // default already had it. Afterwards the default strips to 6, and every guard in
                // this script fails on later runs.
                _sbAux.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (6) FOR DbVersion  ");
                _sbAux.AppendLine(" END ");
                // ToString builds a new string on every read of the property.
                return _sbAux.ToString();
            }
        }

        /// <summary>
        /// Script for version 7: adds the nullable HideSystrayIcon column to AppConfig, then marks
        /// the database as version 7, using the same guarded layout as UpdateTo6. For example, a
        /// database whose default strips to 6 passes both guards (6 &lt; 7), while one at 7 skips
        /// both.
        /// </summary>
        static string UpdateTo7
        {
            get
            {
                System.Text.StringBuilder _sbAux = new System.Text.StringBuilder();

                // Same guard as in UpdateTo6, compared against 7; a DbVersion column with no
                // default makes it unknown, and the block is skipped.
                _sbAux.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                _sbAux.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                _sbAux.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 7) ");
                _sbAux.AppendLine(" BEGIN ");
                // The column check is separate from the version guard, so a database that already
                // has HideSystrayIcon but reports a version below 7 does not fail on a duplicate
                // column. The column is nullable with no default, so existing AppConfig rows read
                // NULL.
                _sbAux.AppendLine(" \tIF NOT EXISTS (");
                _sbAux.AppendLine(" \t\t   SELECT 0 FROM INFORMATION_SCHEMA.COLUMNS");
                _sbAux.AppendLine(" \t\t   WHERE TABLE_NAME = 'AppConfig' AND COLUMN_NAME = 'HideSystrayIcon') ");
                _sbAux.AppendLine(" \tBEGIN");
                _sbAux.AppendLine(" \t\tALTER TABLE AppConfig ADD HideSystrayIcon tinyint NULL ");
                _sbAux.AppendLine(" \tEND");
                // This runs whenever the version guard passes, whether or not the column was just
                // added.
                _sbAux.AppendLine(" \tALTER TABLE dbo.Appconfig SET (LOCK_ESCALATION = TABLE)\t ");
                _sbAux.AppendLine(" END ");
                _sbAux.AppendLine(" GO;");


                // Same bump as in UpdateTo6, with 7. It must stay the final block so the column
                // step above still sees the old version.
                _sbAux.AppendLine(" IF ((select REPLACE(REPLACE(REPLACE(column_default, '(', ''), ')', ''), '''', '')  ");
                _sbAux.AppendLine("    from INFORMATION_SCHEMA.Columns  ");
                _sbAux.AppendLine("   where column_name = 'DbVersion' and table_name = 'AppConfig') < 7) ");
                _sbAux.AppendLine(" BEGIN\t ");
                _sbAux.AppendLine(" \tUPDATE Appconfig ");
                _sbAux.AppendLine(" \t   SET DbVersion = '7' ");
                // As in UpdateTo6, the current default is found by table and column rather than by
                // name, then dropped through sp_executesql before the new one is added.
                _sbAux.AppendLine(" \tDECLARE @Command NVARCHAR(1000) ");
                _sbAux.AppendLine(" \tSELECT @Command = 'ALTER TABLE AppConfig DROP CONSTRAINT ' + d.name ");
                _sbAux.AppendLine(" \t  FROM sys.tables t  ");
                _sbAux.AppendLine(" \t\t\tJOIN sys.default_constraints d ON d.parent_object_id = t.object_id   ");
                _sbAux.AppendLine(" \t\t\tJOIN sys.columns c ON c.object_id = t.object_id AND c.column_id = d.parent_column_id ");
                _sbAux.AppendLine(" \t WHERE t.name = 'AppConfig' ");
                _sbAux.AppendLine(" \t   AND c.name = 'DbVersion' ");
                _sbAux.AppendLine(" \tEXECUTE  sp_executesql @Command ");
                // Re-adding under the same name works because the drop above removed the previous
                // df_appConfig_dbVersion. After this, the default strips to 7 and the guards of
                // both scripts fail, so rerunning either one changes nothing.
                _sbAux.AppendLine(" \tALTER TABLE AppConfig ADD CONSTRAINT df_appConfig_dbVersion DEFAULT (7) FOR DbVersion  ");
                _sbAux.AppendLine(" END ");
                return _sbAux.ToString();
            }
        } 

        #endregion

    }
}
