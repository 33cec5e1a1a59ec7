/*
 * Contract for starting, stopping and checking CTI processing, with events raised on start, on
 * failure to start and on end.
 */
using MireRo.Entities;
using System;

namespace MireRo.CTI.Interfaces
{
    public interface ICtiController
    {
        #region EVENTOS

        event EventHandler CantStart;
        event EventHandler Started;
        event EventHandler Ended;
        #endregion

        #region METODOS

        void StartCti();
        /// <summary>
        /// A retroactive run starts from a given import, call ID, read position and folder of
        /// files.
        /// </summary>
        void StartRetroactiveCti( int importID, int initialCallID, int initialReadPosition, string retroactiveFilesPath );
        Boolean IsCtiEnabled();
        void StopCti();
        void Handler_CtiStopRequest();
        #endregion
    }
}
