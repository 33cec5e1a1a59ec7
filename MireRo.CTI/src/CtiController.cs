/*
 * Starts and stops CTI imports, each run as its own background task with its own cancellation
 * source. StartCti first checks a database flag and then loads every import setting.
 * StartRetroactiveCti loads one setting by ID and passes a starting call ID, read position and
 * ticket path to it. Both build ImportController objects and hand them to CreateAndStartTasks.
 * Running imports are tracked in _activeImports under _syncRoot, and StopCti cancels and clears
 * them. Started and CantStart are raised on task threads, and Ended on the thread that calls
 * StopCti.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MireRo.CTI.Controllers;
using MireRo.CTI.Interfaces;
using MireRo.Driver.DataAccess;
using MireRo.Entities;
using MireRo.RecUtils;

namespace MireRo.CTI
{
    public class CtiController : ICtiController
    {
        public event EventHandler CantStart;
        public event EventHandler Started;
        public event EventHandler Ended;

        private IList<IImport> _imports;
        /// <summary>
        /// Maps each import started by CreateAndStartTasks to the source whose token it was given.
        /// It is read and written only inside lock (_syncRoot).
        /// </summary>
        private readonly IDictionary<IImport, CancellationTokenSource> _activeImports;
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Set by StopCti and cleared at the start of CreateAndStartTasks. It is checked before
        /// each import is registered, so a stop that arrives during the start loop halts it.
        /// </summary>
        private bool _stopRequested;
        private IList<CtiImportSettings> _listImportSettings;
        private IDAL DataAccess { get; set; }

        public CtiController(IDAL dataAccess)
        {
            DataAccess = dataAccess;
            _activeImports = new Dictionary<IImport, CancellationTokenSource>();
        }

        public void StartCti()
        {
            if (!IsCtiEnabled())
                return;

            if (!InstantiateImports())
                return;

            CreateAndStartTasks();
        }

        public void StartRetroactiveCti(int importID, int initialCallID, int initialReadPosition, string retroactiveTicketsPath)
        {
            // An importID of zero or less returns at once, because InstantiateImports would treat
            // it as the non-retroactive case.
            if (importID <= 0)
                return;

            if(!InstantiateImports(importID, initialCallID, initialReadPosition, retroactiveTicketsPath))
                return;

            CreateAndStartTasks();
        }

        public bool IsCtiEnabled()
        {
            try
            {
                // Only SqlException is caught and reported as disabled; any other exception
                // reaches the caller.
                return DataAccess.IsCtiEnabled();
            }
            catch (SqlException e)
            {
                Logger.Error(e, "IsCtiEnabled");
                return false;
            }
        }

        public void StopCti()
        {
            lock (_syncRoot)
            {
                _stopRequested = true;

                foreach (var activeImport in _activeImports)
                {
                    activeImport.Value.Cancel();
                }

                // Clearing the map lets a later CreateAndStartTasks start these imports again.
                _activeImports.Clear();
            }

            // Raised after the lock is released, so handlers run without holding _syncRoot.
            if (Ended != null)
            {
                Ended(this, new EventArgs());
            }

        }

        public void Handler_CtiStopRequest()
        {
            StopCti();
        }

        private void CreateAndStartTasks()
        {
            //Start a managed task for each CTI import
            List<IImport> pendingImports;
            lock (_syncRoot)
            {
                _stopRequested = false;
                // Imports already present as keys in _activeImports are skipped, so a second start
                // call does not run the same object twice.
                pendingImports = _imports.Where(x => !_activeImports.ContainsKey(x)).ToList();
            }

            foreach (var import in pendingImports)
            {
                // Created before taking the lock; if a stop is already requested, the loop breaks
                // and this source is never used.
                var cts = new CancellationTokenSource();
                lock (_syncRoot)
                {
                    if (_stopRequested)
                        break;

                    _activeImports.Add(import, cts);
                }

                var importId = import.ImportSettings.ImportID;
                
                // Passing cts.Token to StartNew means that a task cancelled by StopCti before it
                // is scheduled never runs its body.
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        import.StartImport(cts.Token, importId);

                        // Started fires only after StartImport returns without throwing. An
                        // exception instead logs and raises CantStart, and the import stays in
                        // _activeImports.
                        if (Started != null)
                        {
                            Started(this, new EventArgs());
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "StartCti");

                        if (CantStart != null)
                        {
                            CantStart(this, new EventArgs());
                        }
                    }
                }, cts.Token);

                // Blocks the calling thread for 15 seconds after each start, so three pending
                // imports keep the method busy for about 45 seconds. A StopCti during a sleep ends
                // the loop at the next _stopRequested check.
                Thread.Sleep(15000);
            }
            
        }

        private bool InstantiateImports(int importID = -1, int initialCallID = -1, int initialReadPosition = 0, string retroactiveTicketsPath = null)
        {
            // A positive importID loads just that setting, otherwise every setting is loaded. A
            // failed load returns before _imports is touched.
            if (!(importID > 0 ? LoadImportsSettings(importID) : LoadImportsSettings()))
                return false;

            // An empty list yields false. A non-empty list with no active entry yields true with
            // an empty _imports, so no task starts.
            if (!_listImportSettings.Any())
                return false;

            // Replaced on each call, so earlier ImportController objects drop out of _imports even
            // while they are still in _activeImports.
            _imports = new List<IImport>();
            foreach (var importSettings in _listImportSettings.Where(x => x.Active))
            {
                IImport import;

                if (importID > 0) //retroactive
                {
                    import = new ImportController(DataAccess, importSettings, initialCallID, initialReadPosition, retroactiveTicketsPath);
                }
                else
                {
                    import = new ImportController(DataAccess, importSettings);
                }
                
                _imports.Add(import);
            }

            return true;
        }

        private bool LoadImportsSettings()
        {
            try
            {
                _listImportSettings = DataAccess.GetAllImportSettings();

                // A null result counts as failure, while an empty list still returns true.
                return _listImportSettings != null;
            }
            catch (SqlException e)
            {
                Logger.Error(e, "Sql.LoadImportsSettings");
            }
            catch (Exception e)
            {
                // Any non-SQL exception is logged as well, and both cases fall through to false.
                Logger.Error(e, "Sql.LoadImportSettings2");
            }

            return false;
        }

        private bool LoadImportsSettings(int importID)
        {
            try
            {
                var importSettings = DataAccess.GetImportSettings(importID);
                // A missing setting fails the load and leaves _listImportSettings from any earlier
                // call unchanged.
                if (importSettings == null)
                    return false;

                _listImportSettings = new List<CtiImportSettings> { importSettings };

                return true;
            }
            catch (SqlException e)
            {
                Logger.Error(e, "Sql.LoadImportsSettings");
            }
            catch (Exception e)
            {
                Logger.Error(e, "Sql.LoadImportSettings2");
            }

            return false;
        }
        
    }
}
