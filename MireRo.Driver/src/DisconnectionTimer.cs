/*
 * Tracks device connectivity for each audio provider and runs a callback once a provider has
 * stayed disconnected for 10 seconds. Disconnected starts a one-shot timer, and Connected cancels
 * it and allows reporting again. The timer callback invokes the assigned delegate with the
 * provider, then blocks new countdowns until Connected is called. DisconnectionMngr keeps one
 * timer per provider and creates it on first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MireRo.Driver.Interfaces;
using MireRo.Driver.Packages;

namespace MireRo.Driver
{
    public class DisconnectionTimer
    {
        // Call on driver when there's no data from the device
        private const int TimeOutConnection = 10000; // 10 seconds

        public delegate void DisconnectEvent(IAudioProvider iaudio);
        private DisconnectEvent _method;
        private bool _calledMethod = false;
        private Timer _timer;

        internal IAudioProvider Provider;

        public DateTime DisconnectionTime;

        public DisconnectionTimer(IAudioProvider prov)
        {
            Provider = prov;
        }

        public void Disconnected()
        {
            if (!_calledMethod)
            {
                DisconnectionTime = DateTime.Now;
                if (_timer != null)
                {
                    _timer.Dispose();
                }
                // The period of -1 makes the timer fire once after TimeOutConnection. Calling this
                // again before the callback has run restarts the 10-second wait from the current
                // time.
                _timer = new Timer(TimerCallBack, this, TimeOutConnection, -1);
            }
        }

        public void Connected()
        {
            if (_timer != null)
            {
                _timer.Dispose();
            }
            // Clearing the flag lets a later Disconnected start a fresh countdown after the
            // callback has already fired.
            _calledMethod = false;
        }

        public void AssignMethod(DisconnectEvent method)
        {
            _method = method;
        }

        private void TimerCallBack(object obj)
        {
            if (_method != null)
            {
                _method(Provider);
            }
            // The flag is set even when no method is assigned, so Disconnected stays inert until
            // Connected is called.
            _calledMethod = true;
        }
    }

    public class DisconnectionMngr
    {
        private List<DisconnectionTimer> _timers = new List<DisconnectionTimer>();
        private DisconnectionTimer.DisconnectEvent _ev;

        public DisconnectionTimer this[IAudioProvider prov]
        {
            get
            {
                // Providers are matched by reference. Because a missing provider gets a new timer
                // added, the indexer never returns null.
                if (_timers.Any(t => t.Provider == prov))
                {
                    int index = _timers.FindIndex(t => t.Provider == prov);
                    return _timers[index];
                }
                else
                {
                    var timer = new DisconnectionTimer(prov);
                    _timers.Add(timer);
                    return timer;
                }
            }
        }
    }
}
