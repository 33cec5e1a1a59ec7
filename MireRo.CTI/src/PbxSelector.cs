/*
 * Picks the ticket reader, the file source and the exchange object for an import from its
 * TelephoneExchangeID, and translates between PbxOptions members, their display names and their
 * numeric IDs. Every field is static, so the constructor and each GetPbx call overwrite what
 * earlier instances stored. The constructor must run before InitializeTicketsAccess, which reads
 * the import and its settings from those fields. InitializeTicketsAccess returns null for an ID
 * outside 1 to 9, or when an Alcatel or Digistar import has an integration type with no branch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MireRo.CTI.Interfaces;
using MireRo.CTI.PBXs;
using MireRo.Driver.DataAccess;
using MireRo.Entities;

namespace MireRo.CTI
{
    internal class PbxSelector
    {
        private static ITicketsAccess _ticketsAccess;
        private static IFileHandler _fileHandler;
        private static IPBX _pbx;

        private static IDAL _dataAccess;
        private static IFAL _iFal;

        private static CtiImport _import;
        private static CtiImportSettings _importSettings;

        /// <summary>
        /// The numeric values are the IDs that InitializeTicketsAccess and GetPbx switch on;
        /// display names are the member names with underscores turned into spaces, so
        /// Digistar_XT_74 is shown as Digistar XT 74.
        /// </summary>
        public enum PbxOptions
        {
            Alcatel_OmniPCX_Enterprise = 1,
            Alcatel_OmniPCX_Office = 2,
            Digistar_Linha_XIP = 3,
            Digistar_XT_74 = 4,
            Callazo_Impacta = 5,
            Leucotron_ActiveIP_IsionIP = 6,
            Aastra_MX_One = 7,
            GenericText = 8,
            GenericXml = 9
        }

        /// <summary>
        /// Clears the reader, file handler and exchange object left by any earlier instance; _iFal
        /// is not cleared.
        /// </summary>
        public PbxSelector(IDAL dataAccess, CtiImport import, CtiImportSettings importSettings)
        {
            _dataAccess = dataAccess;
            _import = import;
            _importSettings = importSettings;
            _ticketsAccess = null;
            _fileHandler = null;
            _pbx = null;
        }

        /// <summary>
        /// retroactiveTicketsPath and initialReadPosition are read only in the Alcatel branch;
        /// every other branch ignores them.
        /// </summary>
        public ITicketsAccess InitializeTicketsAccess(string retroactiveTicketsPath = null, int initialReadPosition = -1)
        {
            var ticketsProcessQueuePath = string.Empty;

            switch (_importSettings.TelephoneExchangeID)
            {
                case 8: //Texto
                    // Generic text and XML imports read from a Bilhetes_Processar folder under the
                    // application's base directory, not from ConnectionString, and use the
                    // configured file order.
                    ticketsProcessQueuePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bilhetes_Processar");
                    _fileHandler = new FileHandler(ticketsProcessQueuePath, _importSettings.Prefix, _importSettings.OrderFilesBy);
                    _pbx = new GenericText();
                    _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                    return _ticketsAccess;
                case 9: //Xml
                    ticketsProcessQueuePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Bilhetes_Processar");
                    _fileHandler = new FileHandler(ticketsProcessQueuePath, _importSettings.Prefix, _importSettings.OrderFilesBy);
                    _pbx = new GenericXml();
                    _ticketsAccess = new DynamicXml(_dataAccess, _fileHandler, _pbx, _importSettings);
                    return _ticketsAccess;
                case 1:
                case 2:
                    // Both Alcatel IDs read a directory of XML files when the import type maps to
                    // Diretorio_XML; any other type leaves the switch, and the method returns
                    // null.
                    var alcatelIntegrationTypeOption = Alcatel.GetIntegrationTypeOption(_import.Type);

                    switch (alcatelIntegrationTypeOption)
                    {
                        case  Alcatel.IntegrationTypeOptions.Diretorio_XML:
                        
                            if (retroactiveTicketsPath == null)
                            {
                                // Without a retroactive path, -1 selects the overload with no
                                // position, and any other value selects the overload called with
                                // 0, so a position of 5 and a position of 0 both pass 0.
                                _ticketsAccess = initialReadPosition == -1
                                    ? new AlcatelXml(_dataAccess, _importSettings)
                                    : new AlcatelXml(_dataAccess, _importSettings, 0);
                            }
                            else
                            {
                                _ticketsAccess = new AlcatelXml(_dataAccess, _importSettings, retroactiveTicketsPath,
                                    initialReadPosition);
                            }

                            // The exchange object is set after the reader and is not passed to it,
                            // and _fileHandler stays null in this branch.
                            _pbx = new Alcatel();

                            return _ticketsAccess;
                        default:
                            break;
                    }
                    break;
                case 3:
                case 4:
                    var digistarIntegrationTypeOption = Digistar.GetIntegrationTypeOption(_import.Type);

                    switch (digistarIntegrationTypeOption)
                    {
                        case Digistar.IntegrationTypeOptions.FTP_Texto:
                            // Here ConnectionString is the FTP host, while the directory branches
                            // below use it as the tickets folder.
                            _iFal = new FtpAccess(_importSettings.ConnectionString, _importSettings.User,
                                _importSettings.Password);
                            // The exchange object is built before FtpHandler because the handler
                            // receives it.
                            _pbx = new Digistar();
                            _fileHandler = new FtpHandler(_iFal, _pbx, _importSettings.AuxiliaryPath,
                                _importSettings.Prefix);
                            _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                            return _ticketsAccess;
                        case Digistar.IntegrationTypeOptions.Diretorio_Texto:
                            // Directory reads use no file ordering, whatever OrderFilesBy holds.
                            _fileHandler = new FileHandler(_importSettings.ConnectionString, _importSettings.Prefix, CtiImportSettings.EnumOrderFilesBy.None);
                            _pbx = new Digistar();
                            _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                            return _ticketsAccess;
                        default:
                            break;
                    }
                    break;
                case 5:
                    _fileHandler = new FileHandler(_importSettings.ConnectionString, _importSettings.Prefix, CtiImportSettings.EnumOrderFilesBy.None);
                    _pbx = new Callazo();
                    _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                    return _ticketsAccess;
                case 6:
                    _fileHandler = new FileHandler(_importSettings.ConnectionString, _importSettings.Prefix, CtiImportSettings.EnumOrderFilesBy.None);
                    _pbx = new Leucotron();
                    _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                    return _ticketsAccess;
                case 7:
                    // Aastra uses SFTP with the same host, user and password settings plus the
                    // configured safe-rename command, and otherwise follows the FTP Digistar path.
                    IFAL sftpAccess = new SftpAccess(_importSettings.ConnectionString, _importSettings.User, _importSettings.Password)
                    {
                        CommandSafeRenameFile = _importSettings.CommandSafeRenameFile
                    };
                    _iFal = sftpAccess;
                    
                    _pbx = new Aastra();
                    _fileHandler = new FtpHandler(_iFal, _pbx, _importSettings.AuxiliaryPath, _importSettings.Prefix);
                    _ticketsAccess = new DynamicCsv(_dataAccess, _fileHandler, _pbx, _importSettings);
                    return _ticketsAccess;
            }

            return null;
        }

        public static IPBX GetPbx(int telephoneExchangeID)
        {
            switch (telephoneExchangeID)
            {
                case 1:
                case 2:
                    _pbx = new Alcatel();
                    return _pbx;
                case 3:
                case 4:
                    _pbx = new Digistar();
                    return _pbx;
                case 5:
                    _pbx = new Callazo();
                    return _pbx;
                case 6:
                    _pbx = new Leucotron();
                    return _pbx;
                case 7:
                    _pbx = new Aastra();
                    return _pbx;
                // Both generic IDs give a GenericText, while InitializeTicketsAccess uses
                // GenericXml for 9; the static _pbx is overwritten too, and an unknown ID returns
                // null without changing it.
                case 8:
                case 9:
                    _pbx = new GenericText();
                    return _pbx;
            }

            return null;
        }

        public static int GetPbxId(string displayPbxName)
        {
            // Spaces become underscores and the match ignores case, so aastra mx one gives 7.
            // Enum.TryParse also accepts numeric text, so 42 gives 42 although no member has that
            // value, and an unmatched name gives -1.
            string pbxName = displayPbxName.Replace(" ", "_");
            PbxOptions pbxOption;
            return Enum.TryParse(pbxName, true, out pbxOption) ? (int) pbxOption : -1;
        }

        public static int GetPbxId(PbxOptions pbxOption)
        {
            return (int)pbxOption;
        }


        public static IList<string> GetPbxOptionsDisplayNames()
        {
            // Listed in ID order, 1 to 9; passing an entry back to GetPbxId gives its ID.
            return new List<string>
           {
               PbxOptions.Alcatel_OmniPCX_Enterprise.ToString().Replace("_", " "),
               PbxOptions.Alcatel_OmniPCX_Office.ToString().Replace("_", " "),
               PbxOptions.Digistar_Linha_XIP.ToString().Replace("_", " "),
               PbxOptions.Digistar_XT_74.ToString().Replace("_", " "),
               PbxOptions.Callazo_Impacta.ToString().Replace("_", " "),
               PbxOptions.Leucotron_ActiveIP_IsionIP.ToString().Replace("_", " "),
               PbxOptions.Aastra_MX_One.ToString().Replace("_", " "),
               PbxOptions.GenericText.ToString().Replace("_", " "),
               PbxOptions.GenericXml.ToString().Replace("_", " ")
           };
        }

        public static string GetPbxOptionName(string displayPbxName)
        {
            // Turns a display name into the member name, so digistar xt 74 becomes Digistar_XT_74,
            // or returns an empty string when nothing matches.
            string pbxName = displayPbxName.Replace(" ", "_");
            PbxOptions pbxOption;
            return Enum.TryParse(pbxName, true, out pbxOption) ? pbxOption.ToString() : String.Empty;
        }

        public static string GetPbxOptionDisplayName(string pbxName)
        {
            PbxOptions pbxOption;
            // Expects the underscore form; a name with inner spaces fails to parse and yields an
            // empty string.
            return Enum.TryParse(pbxName, true, out pbxOption)
                ? pbxOption.ToString().Replace("_", " ")
                : String.Empty;
        }
    }
}
