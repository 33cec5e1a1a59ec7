/*
 * Carries the recorder's settings as plain auto-properties with no logic or validation. With no
 * constructor, every field starts at its type default (0, false, null or DateTime.MinValue) until
 * a caller assigns it, so a freshly created instance holds no usable paths, schedule or mail
 * settings.
 */
using System;
namespace MireRo.Entities
{
    public class AppConfig
    {
        public int FenbeVoID { get; set; }
        public int AppConfigID { get; set; }
        public string AudioFilesBasePath { get; set; }
        /// <summary>
        /// Both minimum-time fields are short, so they cannot exceed 32767, and nothing here
        /// rejects negative values.
        /// </summary>
        public short MinimumTimePerRecord { get; set; }
        public short MinimumTimePerRecordForSI { get; set; }
        public bool StartRecordingWhenAppOpens { get; set; }
        public bool KeepRecordingWhenAppClosed { get; set; }
        public short TimeTriesReconnect { get; set; }
        public bool StartWithWindows { get; set; }
        public string FileType { get; set; }
        public string AppFolder { get; set; }
        /// <summary>
        /// The cleanup, conversion and backup dates are not nullable, so an unassigned one reads as
        /// DateTime.MinValue rather than as missing.
        /// </summary>
        public DateTime DtCallFilesCleanup { get; set; }
        public DateTime DtCallRecordsCleanup { get; set; }
        public DateTime DtBackUpDataBaseFilesCleanup { get; set; }
        public decimal OlderThanToCleanup { get; set; }
        public string DbVersion { get; set; }
        public bool ConvertToMp3AfterCall { get; set; }
        public DateTime DtSchedConvertToMp3 { get; set; }
        public string TypeAudiosDirectoryTree { get; set; }
        public string DefaultHeaderAudios { get; set; }
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string Email { get; set; }
        public string EmailPassword { get; set; }
        public bool Ssl { get; set; }
        public string BackupPath { get; set; }
        public string BkpSchedOption { get; set; }
        public DateTime DtBkpSchedule { get; set; }
        public string BkpDataOptions { get; set; }
        public bool HideSystrayIcon { get; set; }
        public string SyncTypeServer { get; set; }
        /// <summary>
        /// The three byte fields are limited to 0 through 255, while the int settings just below
        /// allow far larger values.
        /// </summary>
        public byte BinaStartByte { get; set; }
        public byte BinaEndByte { get; set; }
        public byte BinaInitialPosition { get; set; }
        public int BinaMin { get; set; }
        public bool BinaValidateStartPosition { get; set; }
        public bool BinaValidateEndPosition { get; set; }
        public bool BinaShowSpecialDigits { get; set; }
        public bool BinaShowOnlyBinaDigits { get; set; }
        public int BinaIgnoreQtdFinalPosition { get; set; }
        public bool IgnoreRule { get; set; }
        /// <summary>
        /// Nothing in this class updates DtUpdated when other properties change; it holds only what
        /// a caller sets.
        /// </summary>
        public DateTime DtUpdated { get; set; }
        public int LineDebounce { get; set; }
        public string AudioFilesDestinationPath { get; set; }
        public string AudioFilesOrigin { get; set; }
        /// <summary>
        /// DtTransfer is a string while TimeTransfer is a DateTime, so any date in DtTransfer is
        /// text that this class neither parses nor checks.
        /// </summary>
        public string DtTransfer { get; set; }
        public DateTime TimeTransfer { get; set; }
        public bool SelectTransfer { get; set; }
        public bool TransferFiles { get; set; }
        public bool TransferRecords { get; set; }
        public long SpaceAlert { get; set; }
        public bool NotifySpace { get; set; }
        public bool NormalizeAudioOnFinalize { get; set; }
        public string UserViewName { get; set; }
        public string UserViewPassword { get; set; }
        public bool UserViewEnabled { get; set; }
    }
}
