using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using MireRo.CTI.Interfaces;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.CTI.PBXs
{
    public class AlcatelXml : ITicketsAccess
    {
        #region Local constants and private vars

        private const string TICKET_FILE_EXTENSION = ".xml";

        private const int MAX_READ_TICKETS_EACH_TIME = 2500;

        private readonly CtiImportSettings _importSettings;

        private IDAL DataAccess { get; set; }

        private readonly string _xmlPath;

        private readonly int _initialReadPosition;

        private readonly bool _startFromFirstFile;

        private bool _startFromFirstFileAndKeep;

        private XElement _currentXmlElement;

        private int _currentXmlElementPosition;

        private IDictionary<string, string> _ticketsStdNames;

        private bool _maxTicketsReadReached;

        #endregion

        #region Inner structures

        public enum CallTypeOptions : byte
        {
            Incoming = 0,
            Outgoing = 1,
            NotAnswered = 2
        }

        #endregion

        #region Interface Properties

        /// <summary>
        ///     Implementation of the correspondent interface. Not implemented in this class.
        /// </summary>
        public IEnumerable<string> TrunkIDs { get; set; }

        #endregion

        #region Construtors and Methods

        /// <param name="dataAccess">Data Base handler</param>
        /// <param name="importSettings"></param>
        public AlcatelXml(IDAL dataAccess, CtiImportSettings importSettings)
        {
            DataAccess = dataAccess;
            _importSettings = importSettings;
            _xmlPath = importSettings.ConnectionString;
            _startFromFirstFile = false;
            _startFromFirstFileAndKeep = false;
            Initialize();
        }

        /// <summary>
        ///     Set a different files path (retroactiveFilesPath) in order to collect historical data And Start processing the
        ///     files from a initial position.
        /// </summary>
        /// <param name="dataAccess">Data Base handler</param>
        /// <param name="importSettings"></param>
        /// <param name="retroactiveFilesPath">Target path for searching the files</param>
        /// <param name="initialReadPosition">Target position on file for starting the processing</param>
        public AlcatelXml(IDAL dataAccess, CtiImportSettings importSettings, string retroactiveFilesPath,
            int initialReadPosition)
        {
            DataAccess = dataAccess;
            _importSettings = importSettings;
            _xmlPath = retroactiveFilesPath;
            _startFromFirstFile = true;
            _startFromFirstFileAndKeep = false;
            _initialReadPosition = initialReadPosition < 1 ? 0 : initialReadPosition - 1;
            Initialize();
        }

        /// <summary>
        ///     Process the files which are already been processed, check if there is any modification in a target file, which
        ///     means new tickets have been writen into it.
        ///     With this constructor the current xml file will be processed from initialReadPosition indicated
        /// </summary>
        /// <param name="dataAccess">Data Base handler</param>
        /// <param name="importSettings"></param>
        /// <param name="initialReadPosition">Target position on file for starting the processing</param>
        public AlcatelXml(IDAL dataAccess, CtiImportSettings importSettings, int initialReadPosition)
        {
            DataAccess = dataAccess;
            _importSettings = importSettings;
            _xmlPath = importSettings.ConnectionString;
            _startFromFirstFile = true; //in order to us old process
            _startFromFirstFileAndKeep = true;
            _initialReadPosition = initialReadPosition < 1 ? 0 : initialReadPosition - 1;
            Initialize();
        }

        /// <summary>
        ///     Reads and saves all the new tickets calls made in each Alcatel's 4400/4400IPShort/4400IPLong PABX
        /// </summary>
        /// <returns>Returns the number of tickets processed</returns>
        public int GetTickets()
        {
            return GetNewTickets();
        }

        /// <summary>
        ///     Verify if this call id from calling type
        /// </summary>
        /// <param name="callType">current call type</param>
        public bool IsOutgoing(string callType)
        {
            return callType.Contains(CallTypeOptions.Outgoing.ToString());
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Initialize all class variables.
        ///     Set the XML files path
        ///     Load the XML files names
        ///     Load and Read the XML mapping file containing the Alcatel PABX standard names to fields
        ///     Initialize the last xml element, in last file to compare more efficiently
        /// </summary>
        private void Initialize()
        {
            TrunkIDs = new List<string>();

            if (string.IsNullOrWhiteSpace(_importSettings.Prefix))
            {
                Logger.Verbose("_xmlPrefixName is Null or Empty", "AlcatelXml.Initialize");
                return;
            }

            _maxTicketsReadReached = false;
            _ticketsStdNames = LoadStandardNamesForTicketFields();
            if (_startFromFirstFile)
                InitializeXmlElementsFromFirstFile();
            else
                InitializeXmlElements();
        }

        /// <summary>
        ///     Process the last file / xml element, received from file being watched.
        ///     If the file being processed is the same being written, exceptions can ocurr because
        ///     the file can be kept in use.
        ///     In this situation, the loop tries to do the process until there is no exception raised.
        /// </summary>
        private void InitializeXmlElements()
        {
            Logger.Verbose("Begin", "InitializeXmlElements");
            //select the last element from the source
            DateTime startTime = DateTime.Now;
            while (true)
            {
                try
                {
                    var sourceElements = TryGetXmlElementsFromSourceStream();
                    if (sourceElements == null || sourceElements.HasElements == false)
                    {
                        ResetCurrentXmlElement();
                        return;
                    }

                    var elementsCount = sourceElements.Elements().Count();
                    _currentXmlElement = elementsCount > 0 ? sourceElements.Elements().Last() : null;

                    if (_startFromFirstFileAndKeep)
                    {
                        _currentXmlElement = elementsCount > 0 ? sourceElements.Elements().First() : null;
                    }

                    _currentXmlElementPosition = elementsCount - 1;
                }
                catch (Exception ex) when (ex is NullReferenceException || ex is XmlException)
                {
                    Thread.Sleep(5000);

                    if (startTime < DateTime.Now)
                    {
                        Logger.Error(ex, "InitializeXmlElements");
                        startTime = DateTime.Now.AddHours(3);
                    }

                    continue;
                }

                break;
            }
        }

        /// <summary>
        ///     Used for Tests and retroactive data buildup
        /// </summary>
        private void InitializeXmlElementsFromFirstFile()
        {
            Logger.Verbose("Begin", "InitializeXmlElementsFromFirstFile");
            var xmlFiles = GetXmlFilesInFolder();

            foreach (var filepath in xmlFiles ?? Enumerable.Empty<string>())
            {
                try
                {
                    var fileData = GetFileData(filepath);
                    var sourceElements = XElement.Load(fileData);

                    if (sourceElements.HasElements == false)
                    {
                        Logger.Verbose("There is no elements", "InitializeXmlElementsFromFirstFile");
                        ResetCurrentXmlElement();
                        continue;
                    }

                    var elementsCount = sourceElements.Elements().Count();
                    _currentXmlElement = elementsCount > 0
                        ? sourceElements.Elements().Skip(_initialReadPosition).First()
                        : null;
                    _currentXmlElementPosition = _initialReadPosition;
                    if (elementsCount > 0)
                        return;
                }
                catch (XmlException ex)
                {
                    Logger.Error(ex, "InitializeXmlElementsFromFirstFile");
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "InitializeXmlElementsFromFirstFile");
                }
            }
        }

        /// <summary>
        ///     Add the xml element from the specific file into the tickets list to be processed
        /// </summary>
        /// <param name="tickets">The current tickets list</param>
        /// <param name="elementsToAdd">The Xml elements to be added into the tickets list</param>
        /// <returns>Returns the tickets list modified</returns>
        private List<IDictionary<string, string>> AddElementsIntoTicketsFormatList(
            List<IDictionary<string, string>> tickets, XElement elementsToAdd)
        {
            Dictionary<string, string> ticket = null;
            foreach (var e in elementsToAdd.Elements())
            {
                ticket = null;
                try
                {
                    ticket = e.Elements().ToDictionary(t => GetStandardName(t.Name.ToString()), t => t.Value);
                    if (!ticket.ContainsKey("Identificador"))
                        ticket.Add("Identificador", "");

                    tickets.Add(ticket);
                }
                catch (Exception ex)
                {
                    Logger.Error($"Checksum: {(ticket == null ? "NULL" : ticket["Checksum"])}",
                        "AddElementsIntoTicketsFormatList");
                    Logger.Error(ex, "AddElementsIntoTicketsFormatList");
                }
            }
            return tickets;
        }

        /// <summary>
        ///     Return the boolean value indicating if the current file is the last Tickets (Call detail records) .xml file to be
        ///     processed.
        /// </summary>
        /// <param name="elements">The Xml Element got from source stream</param>
        /// <returns>
        ///     Returns the boolean value indicating if the current file is the last Tickets (Call detail records) .xml file to
        ///     be processed.
        /// </returns>
        private bool CompareToCurrentXmlElement(XElement elements)
        {
            return XNode.DeepEquals(_currentXmlElement, elements);
        }

        /// <summary>
        ///     Returns the ended file (xml) which contains the current Xml Element.
        ///     Searching backwards for the current Element in each file downloaded already to the pc
        /// </summary>
        private string FindFileWhichContainsCurrentXmlElement()
        {
            var xmlFiles = GetXmlFilesInFolder();
            if (xmlFiles == null)
                return null;

            foreach (var file in xmlFiles.Reverse())
            {
                var fileData = GetFileData(file);
                var xml = XElement.Load(fileData);
                var elementCount = xml.Elements().Count() - 1;

                if (elementCount < _currentXmlElementPosition)
                    continue;

                var xElement = xml.Elements().ElementAt(_currentXmlElementPosition);

                if (CompareToCurrentXmlElement(xElement)) return file;
            }

            return null;
        }

        /// <summary>
        ///     Load and read the xml with the standard names to get the data into the tickets list format
        /// </summary>
        /// <returns>Returns the dictionary with the Tickets names and Values</returns>
        private IDictionary<string, string> LoadStandardNamesForTicketFields()
        {
            var dictionary = new Dictionary<string, string>
            {
                {"Date", "Data Inicial"},
                {"Time", "Hora Inicial"},
                {"DialledNumber", "Identificador"},
                {"CallDuration", "Duração"},
                {"ChargedUserID", "ID do Usuário"},
                {"CommunicationType", "Tipo da Ligação"},
                {"SubscriberName", "Nome"},
                {"TrunkType", "Tipo do Tronco"},
                {"TrunkID", "ID do Tronco"}
            };
            return dictionary;
        }

        private string GetStandardName(string currentName)
        {
            return _ticketsStdNames.ContainsKey(currentName) ? _ticketsStdNames[currentName] : currentName;
        }

        /// <summary>
        ///     Return the workspace xml file
        /// </summary>
        /// <returns></returns>
        private string GetFilepathFromSourceWorkBuffer()
        {
            return Path.Combine(_xmlPath, $"{_importSettings.Prefix}{TICKET_FILE_EXTENSION}");
        }

        /// <summary>
        ///     Reads and saves the new records
        /// </summary>
        /// <returns>Returns the number of new records</returns>
        private int GetNewTickets()
        {
            List<IDictionary<string, string>> newTickets;
            var ticketCount = 0;

            do
            {
                newTickets = new List<IDictionary<string, string>>();

                if (HasSourceFileEnded())
                {
                    newTickets.AddRange(GetTicketsFromFinishedFiles());
                }

                if (_maxTicketsReadReached == false)
                {
                    newTickets.AddRange(GetTicketsFromWorkBuffer());
                }

                Logger.Verbose($"NewTickets {newTickets.Count}", "GetNewTickets");

                SaveTicketsIntoDatabase(newTickets);
                ticketCount += newTickets.Count;
            } while (newTickets.Count > 0);

            if (_startFromFirstFileAndKeep)
            {
                //Prepare tu continue after reading all
                InitializeXmlElements();
                _currentXmlElementPosition = 0;
                _startFromFirstFileAndKeep = false;
            }

            return ticketCount;
        }

        /// <summary>
        ///     Return the tickets list with the new records
        /// </summary>
        /// <returns>Returns the tickets list with the new records</returns>
        private IEnumerable<IDictionary<string, string>> GetTicketsFromFinishedFiles()
        {
            var tickets = new List<IDictionary<string, string>>();

            if (_currentXmlElement != null)
            {
                var newElements = GetAllAfterCurrentXmlElement();
                if (newElements != null)
                {
                    tickets = AddElementsIntoTicketsFormatList(tickets, newElements);
                    Logger.Verbose($"Tickets Added from Ended Files: {tickets.Count}", "GetTicketsFromFinishedFiles");
                }
            }
            else
            {
                Logger.Verbose("_currentXmlElement = NULL", "GetTicketsFromFinishedFiles");
            }

            return tickets;
        }

        /// <summary>
        ///     Return the tickets list with the new records
        /// </summary>
        /// <returns>Returns the tickets list with the new records</returns>
        private IEnumerable<IDictionary<string, string>> GetTicketsFromWorkBuffer()
        {
            var tickets = new List<IDictionary<string, string>>();

            var workBuffer = TryGetXmlElementsFromSourceStream();

            if (workBuffer != null)
            {
                var elementsToAdd = GetUnreadElementsFromTicketsFileBuffer(workBuffer);

                if (elementsToAdd != null)
                {
                    tickets = AddElementsIntoTicketsFormatList(tickets, elementsToAdd);
                    Logger.Verbose($"Tickets Added from Buffer File: {elementsToAdd.Elements().Count()}",
                        "GetTicketsFromWorkBuffer");
                }
            }

            return tickets;
        }

        private XElement GetUnreadElementsFromTicketsFileBuffer(XElement allXElements)
        {
            //Checks if there is new elements after the curren element position (element.Count > Current.CurrentXmlElementPosition)
            //In a reversed order getting the last docucments until count - curentXmlElementPosition

            var elementCount = allXElements.Elements().Count() - 1;

            if (elementCount <= _currentXmlElementPosition)
                return null;

            var qtdElToRead = elementCount - _currentXmlElementPosition;
            var elements = allXElements.Elements().Reverse().Take(qtdElToRead).Reverse();

            //Setting the parameters to be compared in next iteration
            SetCurrentXmlElement(allXElements.Elements().Last(), elementCount);

            //Removing the _currentXmlElement (the last old been readed)
            allXElements.ReplaceAll(elements);

            return allXElements;
        }

        /// <summary>
        ///     Return all the xml filenames from the network folder
        /// </summary>
        /// <returns>Returns a collection of XMl file names from network folder</returns>
        private IEnumerable<string> GetXmlFilesInFolder()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(_xmlPath))
                {
                    Logger.Verbose("_xmlPath is Null or Empty", "GetXmlFilesInFolder");
                    return null;
                }

                var fileEndedPrefix = $"{_importSettings.Prefix}_";
                var files = Directory.GetFiles(_xmlPath)
                    .Where(x => x.Contains(fileEndedPrefix) && x.EndsWith(TICKET_FILE_EXTENSION));
                var filesOrdered = files.OrderBy(x => x);

                return filesOrdered;
            }
            catch (XmlException ex)
            {
                Logger.Error(ex, "GetXmlFilesInFolder");
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "GetXmlFilesInFolder");
            }

            return null;
        }

        /// <summary>
        ///     Read all files after the file containing the current xml element in the buffer.
        /// </summary>
        /// <returns>Returns all the xml records from the files after the file containing the current xml element in the buffer</returns>
        private XElement GetAllAfterCurrentXmlElement()
        {
            var startFile = FindFileWhichContainsCurrentXmlElement();
            var filesFound = GetXmlFilesInFolder();
            if (filesFound == null)
                return null;
            var filesInFolder = new List<string>(filesFound);
            XElement returnBufferXml = null;

            filesInFolder = filesInFolder.SkipWhile(x => x != startFile).ToList(); //select only new files

            foreach (var file in filesInFolder)
            {
                Logger.Verbose($"File Reading: {file}", "GetAllAfterCurrentXmlElement");
                var fileData = GetFileData(file);
                var bufferXml = XElement.Load(fileData);

                if (!bufferXml.Elements().Any())
                    continue;

                if (returnBufferXml == null)
                {
                    var elemCount = bufferXml.Elements().Count() - (_currentXmlElementPosition + 1);
                    Logger.Verbose($"New tickets in Start File: {startFile}", "GetAllAfterCurrentXmlElement");

                    var exceedElements = bufferXml.Elements().Reverse().Take(elemCount).Reverse();
                    var lastPosition = bufferXml.Elements().Count() - 1;
                    SetCurrentXmlElement(bufferXml.Elements().Last(), lastPosition);
                    bufferXml.ReplaceAll(exceedElements);

                    returnBufferXml = bufferXml;
                }
                else
                {
                    returnBufferXml.Add(bufferXml.Elements());
                    Logger.Verbose("Tickets Added in Buffer", "GetAllAfterCurrentXmlElement");
                    var lastPosition = bufferXml.Elements().Count() - 1;
                    SetCurrentXmlElement(returnBufferXml.Elements().Last(), lastPosition);

                    if (returnBufferXml.Elements().Count() > MAX_READ_TICKETS_EACH_TIME)
                    {
                        _maxTicketsReadReached = true;
                        return returnBufferXml;
                    }
                }
            }

            ResetCurrentXmlElement();
            _maxTicketsReadReached = false;
            return returnBufferXml;
        }

        private MemoryStream GetFileData(string filepath)
        {
            var stream = new MemoryStream();

            var timeout = DateTime.Now.AddSeconds(30);
            while (timeout > DateTime.Now)
            {
                try
                {
                    using (Stream inputStream = new FileStream(filepath, FileMode.Open, FileAccess.Read))
                    {
                        stream.SetLength(0);
                        inputStream.CopyTo(stream);
                        stream.Position = 0;
                        break; // success
                    }
                }
                catch (DirectoryNotFoundException ex)
                {
                    Logger.Verbose(ex.ToString(), "GetFileData1");
                    Thread.Sleep(500);
                }
                catch (DriveNotFoundException ex)
                {
                    Logger.Verbose(ex.ToString(), "GetFileData2");
                    Thread.Sleep(1000);
                }
                catch (FileNotFoundException ex)
                {
                    Logger.Verbose(ex.ToString(), "GetFileData3");
                    Thread.Sleep(50);
                }
                catch (IOException ex)
                {
                    Logger.Verbose(ex.ToString(), "GetFileData4");
                    Thread.Sleep(50);
                }
                catch (Exception ex)
                {
                    Logger.Verbose(ex.ToString(), "GetFileData5");
                    Thread.Sleep(1000);
                }
            }

            return stream;
        }

        private bool HasElementsInFinishedFilesToRead()
        {
            return _currentXmlElement != null;
        }

        private void SaveCtiImportSettings()
        {
            if (_importSettings == null || DataAccess == null)
                return;
            _importSettings.CurrentTicket = _currentXmlElementPosition.ToString();
            try
            {
                DataAccess.SaveCtiImportSettings(_importSettings);
            }
            catch (SqlException ex)
            {
                Logger.Error(ex, "SaveCtiImportSettings");
            }
        }

        private void SaveTicketsIntoDatabase(IEnumerable<IDictionary<string, string>> newTickets)
        {
            //Parse and save tickets into database
            foreach (var ticket in newTickets)
            {
                try
                {
                    //ticket is not empty
                    if (!ticket.ContainsKey("ID do Tronco") ||
                        !ticket.ContainsKey("ID do Usuário")) //ramal não pode ser vazio
                        continue;

                    var dataInicio = Convert.ToDateTime(ticket["Data Inicial"]);
                    var dateTime = dataInicio.Add(Convert.ToDateTime(ticket["Hora Inicial"]).TimeOfDay);

                    Ticket newTicket = new Ticket
                    {
                        DialledNumber = ticket["Identificador"],
                        Extension = ticket["ID do Usuário"],
                        CallDateTime = dateTime,
                        CallType = ticket["Tipo da Ligação"],
                        Duration = Convert.ToDateTime(ticket["Duração"]).TimeOfDay,
                        TrunkID = ticket["ID do Tronco"],
                        TrunkType = ticket["Tipo do Tronco"]
                    };

                    var ret = DataAccess.SaveTicket(newTicket, "", "", false);
                    if (ret == false)
                    {
                        Logger.Verbose($"Fail save ticket ID {newTicket.ID}, Time {newTicket.CallDateTime}",
                            "SaveTicketsIntoDatabase");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "SaveTicketsIntoDatabase");
                }
            }
        }

        private void ResetCurrentXmlElement()
        {
            _currentXmlElement = null;
            _currentXmlElementPosition = -1;
        }

        private void SetCurrentXmlElement(XElement element, int indexInFile)
        {
            _currentXmlElement = element;
            _currentXmlElementPosition = indexInFile;
        }

        private void SetCurrentFileRead(string file)
        {
            if (_importSettings == null)
                return;

            _importSettings.CurrentFile = Path.GetFileName(file);
        }

        /// <summary>
        ///     This method returns the Xml Element from ticket buffer source in its xml format
        /// </summary>
        /// <returns>Returns the Xml Element from ticket buffer source in its xml format</returns>
        private XElement TryGetXmlElementsFromSourceStream()
        {
            try
            {
                var sourceFile = GetFilepathFromSourceWorkBuffer();

                if (File.Exists(sourceFile) == false)
                    return null;

                var fileData = GetFileData(sourceFile);

                var sourceElements = XElement.Load(fileData, LoadOptions.SetBaseUri);

                return sourceElements;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        ///     This method verify if the Xml Element from working buffer is the same from the current saved xml element in memory
        /// </summary>
        /// <returns>Returns the boolean value corresponding if the Xml Element from working buffer is the same from the current saved xml element in memory</returns>
        private bool HasSourceFileEnded()
        {
            var sourceElements = TryGetXmlElementsFromSourceStream();

            if (sourceElements == null)
                return true;

            //verify if the files has new tickets, if has no new, comare to element current
            var sourceElementsCount = sourceElements.Elements().Count() - 1;

            Logger.Verbose(
                $"position {sourceElementsCount}, _currentXmlElementPosition: {_currentXmlElementPosition}",
                "HasSourceFileEnded");

            if (_currentXmlElementPosition < 0 || sourceElementsCount < _currentXmlElementPosition)
                return true;

            var elementToComare = sourceElements.Elements().ElementAt(_currentXmlElementPosition);
            var ret = !CompareToCurrentXmlElement(elementToComare);
            Logger.Verbose($"CompareToCurrentXmlElement = {!ret}", "HasSourceFileEnded");

            return ret;
        }

        #endregion
    }
}
