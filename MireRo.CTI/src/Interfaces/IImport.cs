/*
 * Internal contract for a cancellable import run that exposes its import record and settings, and
 * raises events when it stops or hits an exception.
 */
using MireRo.Entities;
using System;
using System.Threading;
using System.Windows.Forms;

namespace MireRo.CTI.Interfaces
{
    interface IImport
    {
        CtiImport Import { get; }

        CtiImportSettings ImportSettings { get; }

        #region EVENTOS

        event CtiImportEventHandler OnStoppedImport;
        event UnhandledExceptionEventHandler OnException;
        #endregion

        #region METODOS

        /// <summary>
        /// The token cancels the run, and importId may be left null.
        /// </summary>
        void StartImport( CancellationToken token, int? importId = null );
        void StopImport();
        #endregion
    }
}
