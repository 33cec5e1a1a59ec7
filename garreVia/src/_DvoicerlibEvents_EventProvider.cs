/*
 * Bridges .NET event subscriptions to a COM connection point. Each add_ method wraps one handler
 * in a new _DvoicerlibEvents_SinkHelper, advises that helper on the connection point and records
 * it; each remove_ method finds the helper, unadvises it by its cookie and drops it. Init looks up
 * the connection point lazily on the first subscription, using the container passed to the
 * constructor. It is released again when the last helper of any event is removed, so the next
 * subscription looks it up afresh. All subscribe and unsubscribe calls lock on the provider
 * instance, and every event type shares one helper list and one connection point.
 */
#pragma warning disable 1591

namespace garreVia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;
    
    
    /// <summary>
    ///_DvoicerlibEvents_EventProvider
    ///</summary>
    internal sealed partial class _DvoicerlibEvents_EventProvider : _DvoicerlibEvents_Event, IDisposable
    {
        
        // Fields
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every live _DvoicerlibEvents_SinkHelper across all event types, each with one
        /// delegate set plus its cookie. It is null before the first subscription and again after
        /// the last one is removed, and the remove_ methods treat null as nothing to do.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// The connection point found by Init. Null means it has not yet been looked up, or was
        /// released after the last removal. Each add_ method tests this field, not the list, to
        /// decide whether to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        // Methods
        private void Init()
        {
            // Init runs only under the lock held by an add_ method and only when m_ConnectionPoint
            // is null. It asks the container for the connection point of the event interface and
            // starts an empty helper list, replacing any earlier list reference.
            IConnectionPoint pConnectionPoint = null;
            // The interface ID is built from a fixed 16-byte array, the length the Guid byte-array
            // constructor requires. The container must recognise this ID for the lookup below to
            // succeed.
            Guid riid = new Guid(new byte[] {
                        0x65,
                        0x42,
                        0x75,
                        0xda,
                        0x71,
                        0xda,
                        0x94,
                        0x42,
                        0xa8,
                        0x22,
                        0x62,
                        0x2e,
                        0x15,
                        0x57,
                        0x94,
                        0x74});
            // FindConnectionPoint returns void in the ComTypes interface, so a failing HRESULT,
            // for instance when the component exposes no such connection point, is raised as an
            // exception. The fields then stay unchanged and the calling add_ method fails before
            // advising. If the constructor was given null, this line throws
            // NullReferenceException.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out pConnectionPoint);
            // From here on m_ConnectionPoint is non-null, which is what later add_ calls test to
            // skip Init.
            this.m_ConnectionPoint = ((IConnectionPoint)(pConnectionPoint));
            // A new list is made on every Init, pairing with the last removal setting the list to
            // null. The two fields are therefore either both null or both set.
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes A_1 to OnFlashDetected by giving it its own sink helper and its own COM
        /// connection. Adding the same handler twice creates two helpers and two cookies, and each
        /// needs its own removal.
        /// </summary>
        public void add_OnFlashDetected(_DvoicerlibEvents_OnFlashDetectedEventHandler A_1)
        {
            // Locks on the provider instance, so subscribe and unsubscribe calls for every event
            // on this provider run one at a time. Code elsewhere that locks the same object also
            // waits here.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Tests the connection point rather than the list. It is null both before the
                // first subscription and after the last helper of any event was removed, and
                // either way Init must look it up again.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Advise hands the helper to the component as an event sink and returns the cookie
                // that identifies this one connection. If it throws, the helper is never recorded
                // and the finally block still releases the lock.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie is kept on the helper because remove_OnFlashDetected has nothing else
                // to pass to Unadvise.
                sinkHelper.m_dwCookie = cookie;
                // Only this event's delegate field is set. The helper's other delegate fields stay
                // null, which is what lets the remove_ methods of other events skip it.
                sinkHelper.m_OnFlashDetectedDelegate = A_1;
                // Recorded last, so the list holds only helpers whose Advise succeeded.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes the first OnFlashDetected helper whose delegate equals A_1 and unadvises
        /// its connection. When it was the only helper of any kind left, the connection point is
        /// released too. A handler that was never added, or a null one, leaves everything
        /// unchanged.
        /// </summary>
        public void remove_OnFlashDetected(_DvoicerlibEvents_OnFlashDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The list is null when nothing has been subscribed yet or after the last removal,
                // so removing then is a no-op.
                if ((this.m_aEventSinkHelpers != null))
                {
                    // count is taken before any removal and covers helpers of every event type,
                    // not only OnFlashDetected ones.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    // Guards the do-while so an empty list is never indexed.
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate equality compares target and method, so a new delegate
                            // instance built from the same method on the same object matches the
                            // one that was added. Helpers created for other events have this field
                            // null and are skipped.
                            if (((sinkHelper.m_OnFlashDetectedDelegate != null) 
                                        && sinkHelper.m_OnFlashDetectedDelegate.Equals(A_1)))
                            {
                                // The helper is removed from the list before Unadvise. If Unadvise
                                // throws, the helper is already gone from the list, and the
                                // exception leaves through the finally block after the lock is
                                // released.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count > 1 means at least one helper of some event remains, so
                                // the connection point must stay. Example: with three helpers,
                                // removing one sees count 3 and breaks here, leaving two.
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Reached only when count was 1, so the list is now empty.
                                // Releasing the runtime wrapper drops its reference to the
                                // connection point, and nulling both fields makes the next add_
                                // call run Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                // Stops at the first match, so if the same handler was added
                                // twice, one call removes only one of its helpers.
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMTimeout with a dedicated sink helper. The helper is advised
        /// before it is stored, so a failure in Advise leaves the list as it was.
        /// </summary>
        public void add_OnGSMTimeout(_DvoicerlibEvents_OnGSMTimeoutEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // This is the first subscription on this provider, or the first after every helper
                // was removed. Init finds the connection point and creates an empty helper list
                // before the helper is advised.
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The handler is attached after Advise has returned the cookie. From then on the
                // helper holds the OnGSMTimeout handler.
                sinkHelper.m_OnGSMTimeoutDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Withdraws one OnGSMTimeout subscription matching A_1. The matching helper leaves the
        /// list and its connection is unadvised by cookie; if no helper of any event remains, the
        /// connection point is released.
        /// </summary>
        public void remove_OnGSMTimeout(_DvoicerlibEvents_OnGSMTimeoutEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Skips helpers whose OnGSMTimeout field is null, which are those made
                            // by other add_ methods. A null A_1 never matches, because the
                            // non-null field is compared with Equals(null).
                            if (((sinkHelper.m_OnGSMTimeoutDelegate != null) 
                                        && sinkHelper.m_OnGSMTimeoutDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: the list holds an OnGSMTimeout helper and an
                                // OnRingDetected helper, so count is 2. Removing the first breaks
                                // here, and the connection point stays for the second.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMMessage. Each call opens a separate connection on the shared
        /// connection point, so N handlers mean N sinks known to the component.
        /// </summary>
        public void add_OnGSMMessage(_DvoicerlibEvents_OnGSMMessageEventHandler A_1)
        {
            // The lock is held until the finally block, so Init, Advise and the list update happen
            // as one step relative to other subscribe and unsubscribe calls.
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The helper carries only this delegate, so a single helper never serves two
                // events.
                sinkHelper.m_OnGSMMessageDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the OnGSMMessage subscription that equals A_1, searching from the front of the
        /// list. The connection point is torn down only when that helper was the last one of all.
        /// </summary>
        public void remove_OnGSMMessage(_DvoicerlibEvents_OnGSMMessageEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // The loop bound stays at this pre-removal count. It never indexes past the
                    // end, because every path that removes an element breaks at once.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMMessageDelegate != null) 
                                        && sinkHelper.m_OnGSMMessageDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: one OnGSMMessage helper and nothing else gives count 1.
                                // It is removed and unadvised, the test above fails, and this
                                // release runs, leaving both fields null.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMSMSSent. The lock, lazy Init, Advise and list update follow the
        /// same order as for every other event on this provider.
        /// </summary>
        public void add_OnGSMSMSSent(_DvoicerlibEvents_OnGSMSMSSentEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // If Init has just failed, control never reaches here, because the exception
                // leaves the try block first; the finally block still exits the monitor.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMSMSSentDelegate = A_1;
                // Nothing limits how many helpers the list may hold, and each one keeps its own
                // connection open until removed.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMSMSSent. If A_1 was never added, the loop visits every
        /// helper, finds no match and changes nothing.
        /// </summary>
        public void remove_OnGSMSMSSent(_DvoicerlibEvents_OnGSMSMSSentEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            // Elements are always sink helpers, because only the add_ methods put
                            // items into the list.
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMSMSSentDelegate != null) 
                                        && sinkHelper.m_OnGSMSMSSentDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Only the last removal across all events reaches this release.
                                // Any earlier removal left through the break above with the
                                // connection point still live.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMError. A null A_1 is still advised and stored, producing a helper
        /// with no delegate, which no remove_ method's non-null test will match.
        /// </summary>
        public void add_OnGSMError(_DvoicerlibEvents_OnGSMErrorEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // The initial 0 is overwritten by Advise through the out parameter.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMErrorDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnGSMError helper equal to A_1 and unadvises it. When others remain, the
        /// connection point stays open for them.
        /// </summary>
        public void remove_OnGSMError(_DvoicerlibEvents_OnGSMErrorEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Equality is tested on the stored delegate. A handler combined into a
                            // multicast delegate before adding must therefore be removed with an
                            // equal multicast delegate, not with one of its parts.
                            if (((sinkHelper.m_OnGSMErrorDelegate != null) 
                                        && sinkHelper.m_OnGSMErrorDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count is the size before RemoveAt, so comparing it with 1 asks
                                // whether any helper remained after this one.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMSMSReceived, creating the connection point on demand and keeping
        /// the new helper, together with its cookie, in the shared list.
        /// </summary>
        public void add_OnGSMSMSReceived(_DvoicerlibEvents_OnGSMSMSReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Init also replaces the list with a new one. The list is always null whenever
                    // the connection point is null, so no recorded helper is lost by this.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMSMSReceivedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMSMSReceived. The whole search runs under the provider lock,
        /// so the list cannot change between reading count and removing the match.
        /// </summary>
        public void remove_OnGSMSMSReceived(_DvoicerlibEvents_OnGSMSMSReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMSMSReceivedDelegate != null) 
                                        && sinkHelper.m_OnGSMSMSReceivedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise tells the component to end this helper's connection,
                                // using the cookie Advise returned when the handler was added.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Once this runs, no helpers for other events remain either. The
                                // list is dropped with the connection point, and the next
                                // subscription of any kind starts from Init.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMReady. The provider keeps the helper reachable through its list
        /// for as long as the subscription lasts.
        /// </summary>
        public void add_OnGSMReady(_DvoicerlibEvents_OnGSMReadyEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // The connection point is non-null here: either it already was, or Init has just
                // set it.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMReadyDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the earliest OnGSMReady subscription equal to A_1; later duplicates of the same
        /// handler remain subscribed.
        /// </summary>
        public void remove_OnGSMReady(_DvoicerlibEvents_OnGSMReadyEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // These methods never leave an empty but non-null list, since removing the
                    // last helper also nulls the list. The index check below covers that case
                    // anyway.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMReadyDelegate != null) 
                                        && sinkHelper.m_OnGSMReadyDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Leaves the loop with the lock still held; the finally block
                                    // below releases it.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMSignalQuality. Every subscription, whatever its event, is advised
        /// on the single connection point that Init found.
        /// </summary>
        public void add_OnGSMSignalQuality(_DvoicerlibEvents_OnGSMSignalQualityEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMSignalQualityDelegate = A_1;
                // Appended at the end, so helpers sit in subscription order and the remove_
                // methods find the oldest equal handler first.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMSignalQuality. Exceptions from Unadvise or the release
        /// propagate to the caller after the lock is released.
        /// </summary>
        public void remove_OnGSMSignalQuality(_DvoicerlibEvents_OnGSMSignalQualityEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The null test must come first, since calling Equals on a null field
                            // would throw NullReferenceException for helpers of other events.
                            if (((sinkHelper.m_OnGSMSignalQualityDelegate != null) 
                                        && sinkHelper.m_OnGSMSignalQualityDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // After this, further remove_ calls for any event find a null list
                                // and return at once.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMReturnOK through its own advised helper. Removing it later needs
        /// a delegate equal to A_1.
        /// </summary>
        public void add_OnGSMReturnOK(_DvoicerlibEvents_OnGSMReturnOKEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Each add_ call advises a new helper even if an equal handler is already
                // subscribed; no check for duplicates is made.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMReturnOKDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnGSMReturnOK subscription equal to A_1. If it was the very last helper, the
        /// connection point obtained by Init is released too.
        /// </summary>
        public void remove_OnGSMReturnOK(_DvoicerlibEvents_OnGSMReturnOKEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: adding h twice gives helpers [OnGSMReturnOK h,
                            // OnGSMReturnOK h] and count 2. Index 0 matches, is removed and
                            // unadvised, and the loop breaks, leaving the second h subscribed.
                            if (((sinkHelper.m_OnGSMReturnOKDelegate != null) 
                                        && sinkHelper.m_OnGSMReturnOKDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Other helpers remain, so the connection point and the list are
                                // kept as they are.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMOtherCall. The whole sequence runs inside the monitor, so two
        /// threads subscribing at once cannot both call Init.
        /// </summary>
        public void add_OnGSMOtherCall(_DvoicerlibEvents_OnGSMOtherCallEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // Stored on the helper so the matching remove_ method can end exactly this
                // connection.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMOtherCallDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMOtherCall by scanning the shared helper list under the
        /// provider lock.
        /// </summary>
        public void remove_OnGSMOtherCall(_DvoicerlibEvents_OnGSMOtherCallEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only the delegate field for OnGSMOtherCall is read, so an equal
                            // handler subscribed to a different event is not affected.
                            if (((sinkHelper.m_OnGSMOtherCallDelegate != null) 
                                        && sinkHelper.m_OnGSMOtherCallDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // ReleaseComObject drops the runtime wrapper's reference to the
                                // connection point. The field is nulled right after, so no later
                                // call uses the released wrapper.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMMemory. After this call returns normally, the list holds the new
        /// helper and the connection point is set.
        /// </summary>
        public void add_OnGSMMemory(_DvoicerlibEvents_OnGSMMemoryEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // If Advise fails after Init succeeded, the connection point and the empty list
                // stay in place and are reused by the next add_ call.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMMemoryDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the OnGSMMemory subscription equal to A_1. A call with a null list or without a
        /// match returns quietly.
        /// </summary>
        public void remove_OnGSMMemory(_DvoicerlibEvents_OnGSMMemoryEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            // The cast cannot fail, because the list only ever receives
                            // _DvoicerlibEvents_SinkHelper instances.
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMMemoryDelegate != null) 
                                        && sinkHelper.m_OnGSMMemoryDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: helpers for OnGSMMemory, OnText and OnMenu give count
                                // 3. Removing the OnGSMMemory one breaks here with two helpers
                                // left.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMMemoryFull, giving it a separate sink whose cookie is remembered
        /// for removal.
        /// </summary>
        public void add_OnGSMMemoryFull(_DvoicerlibEvents_OnGSMMemoryFullEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Exactly one delegate field is non-null per helper, and for this helper it is the
                // OnGSMMemoryFull one.
                sinkHelper.m_OnGSMMemoryFullDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMMemoryFull. Removal stops after the first match, so one call
        /// ends one subscription.
        /// </summary>
        public void remove_OnGSMMemoryFull(_DvoicerlibEvents_OnGSMMemoryFullEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMMemoryFullDelegate != null) 
                                        && sinkHelper.m_OnGSMMemoryFullDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise runs while the lock is held, so no add_ call can advise
                                // a new helper on this connection point until it returns.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Runs only after the list became empty. Once the connection point
                                // is released and set to null, nothing here uses it again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnCallProgressTimeout. The monitor on this instance serialises
        /// subscriptions on the same provider from any thread.
        /// </summary>
        public void add_OnCallProgressTimeout(_DvoicerlibEvents_OnCallProgressTimeoutEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // A failure here leaves no trace of this subscription: the helper was not yet
                // added, and the exception passes out after the monitor exits.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnCallProgressTimeoutDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnCallProgressTimeout subscription equal to A_1 and unadvises it. If it was
        /// the last helper of all events, the connection point is released.
        /// </summary>
        public void remove_OnCallProgressTimeout(_DvoicerlibEvents_OnCallProgressTimeoutEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // Read once. The loop never revisits the list after a removal, so the stale
                    // bound is never used to index past the end.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnCallProgressTimeoutDelegate != null) 
                                        && sinkHelper.m_OnCallProgressTimeoutDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Ends this subscription's COM connection by its cookie. Other
                                // helpers keep their own cookies and stay connected.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnMailBoxDetected. Any exception from Init or Advise reaches the
        /// caller, and the subscription is then not recorded.
        /// </summary>
        public void add_OnMailBoxDetected(_DvoicerlibEvents_OnMailBoxDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Set after Advise, together with the cookie above, completing the helper before
                // it joins the list.
                sinkHelper.m_OnMailBoxDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnMailBoxDetected. Subscriptions to other events do not stop the
        /// search; their helpers simply fail the match.
        /// </summary>
        public void remove_OnMailBoxDetected(_DvoicerlibEvents_OnMailBoxDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Equals on delegates is value equality, not reference equality, so
                            // the caller need not keep the original delegate object to remove it.
                            if (((sinkHelper.m_OnMailBoxDetectedDelegate != null) 
                                        && sinkHelper.m_OnMailBoxDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count above 1 means this removal left at least one helper, for
                                // this or another event, still subscribed.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMSIM. Each subscription gets a helper object that exists only for
        /// this handler.
        /// </summary>
        public void add_OnGSMSIM(_DvoicerlibEvents_OnGSMSIMEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Init needs the container given to the constructor. It runs once between the
                    // last removal and the next subscription.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMSIMDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Withdraws A_1 from OnGSMSIM. The first equal helper is taken out of the list and
        /// unadvised, and the connection point goes only with the final helper.
        /// </summary>
        public void remove_OnGSMSIM(_DvoicerlibEvents_OnGSMSIMEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnGSMSIMDelegate != null) 
                                        && sinkHelper.m_OnGSMSIMDelegate.Equals(A_1)))
                            {
                                // RemoveAt shifts later helpers down one place. The loop breaks
                                // right after, so the shifted indices are never read.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: count was 1 and the only helper was this OnGSMSIM one.
                                // After RemoveAt the list is empty, and the connection point is
                                // released here.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnGSMSMSConfirmation with its own helper and cookie, reusing the
        /// connection point if one is already held.
        /// </summary>
        public void add_OnGSMSMSConfirmation(_DvoicerlibEvents_OnGSMSMSConfirmationEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The cookie identifies this helper's connection alone, so removing one handler
                // never disconnects another.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnGSMSMSConfirmationDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnGSMSMSConfirmation. The lock on this instance keeps a concurrent
        /// add_ call from advising on a connection point that this call is about to release.
        /// </summary>
        public void remove_OnGSMSMSConfirmation(_DvoicerlibEvents_OnGSMSMSConfirmationEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // The null test steps over helpers of other events; only
                            // OnGSMSMSConfirmation helpers are compared with A_1.
                            if (((sinkHelper.m_OnGSMSMSConfirmationDelegate != null) 
                                        && sinkHelper.m_OnGSMSMSConfirmationDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Breaking here, and in the release branch below, keeps the
                                    // do-while from reading further indices after the list has
                                    // changed.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnChannel: Init when needed, then a new helper advised on the
        /// connection point and added to the shared list.
        /// </summary>
        public void add_OnChannel(_DvoicerlibEvents_OnChannelEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // Copied from the out variable into the helper so the value outlives this method.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnChannelDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnChannel helper equal to A_1. The comparison runs in list order,
        /// which is subscription order.
        /// </summary>
        public void remove_OnChannel(_DvoicerlibEvents_OnChannelEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnChannelDelegate != null) 
                                        && sinkHelper.m_OnChannelDelegate.Equals(A_1)))
                            {
                                // Taken out of the list first, then disconnected from the
                                // component by cookie.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Both fields become null together, the same state as a provider
                                // that never had a subscriber.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnNameID. The monitor runs concurrent calls from several threads one
        /// after another.
        /// </summary>
        public void add_OnNameID(_DvoicerlibEvents_OnNameIDEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Advise is always called through the field, never through a cached copy, so after
                // a release and a new Init the new connection point is used.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnNameIDDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnNameID. Does nothing when the provider currently holds no
        /// helpers.
        /// </summary>
        public void remove_OnNameID(_DvoicerlibEvents_OnNameIDEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A handler added for OnNameID and one added for another event may be
                            // the same delegate; only the OnNameID field is compared here.
                            if (((sinkHelper.m_OnNameIDDelegate != null) 
                                        && sinkHelper.m_OnNameIDDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // If other helpers remain, only this one connection has been
                                // ended.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnText. From here on the provider, not the caller, owns the helper and
        /// its cookie.
        /// </summary>
        public void add_OnText(_DvoicerlibEvents_OnTextEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // With this set, the helper holds a delegate for OnText only.
                sinkHelper.m_OnTextDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnText. It stops after the first equal helper and releases the
        /// connection point when none remain.
        /// </summary>
        public void remove_OnText(_DvoicerlibEvents_OnTextEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            // Reads the helper at the current index; the indices below it were
                            // already checked and did not match.
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnTextDelegate != null) 
                                        && sinkHelper.m_OnTextDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: add, then remove, a single OnText handler. The add ran
                                // Init, the remove finds count 1 and ends here, and a later add_
                                // call runs Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnReverseCharging with a newly advised helper appended to the shared
        /// list.
        /// </summary>
        public void add_OnReverseCharging(_DvoicerlibEvents_OnReverseChargingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Runs when no connection point is held. The lookup happens inside the lock,
                    // so only one Init can be in progress.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnReverseChargingDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnReverseCharging subscription equal to A_1. Nothing is returned, and a
        /// missing handler is not reported.
        /// </summary>
        public void remove_OnReverseCharging(_DvoicerlibEvents_OnReverseChargingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A match needs both a non-null field and delegate equality with A_1.
                            if (((sinkHelper.m_OnReverseChargingDelegate != null) 
                                        && sinkHelper.m_OnReverseChargingDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Reached only on the last removal; the break above covers every
                                // other match.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnErrorNodeConfig. If an earlier last removal released the connection
        /// point, it is looked up afresh first.
        /// </summary>
        public void add_OnErrorNodeConfig(_DvoicerlibEvents_OnErrorNodeConfigEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // The out value from Advise is only valid after Advise returns normally, which is
                // the only way to reach this line.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnErrorNodeConfigDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnErrorNodeConfig by cookie. Other subscriptions and the
        /// connection point are left alone unless this was the last helper.
        /// </summary>
        public void remove_OnErrorNodeConfig(_DvoicerlibEvents_OnErrorNodeConfigEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // This field is null for every helper not created by
                            // add_OnErrorNodeConfig, so those fail the test before Equals is
                            // called.
                            if (((sinkHelper.m_OnErrorNodeConfigDelegate != null) 
                                        && sinkHelper.m_OnErrorNodeConfigDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Exits with the connection point still held for the remaining
                                    // helpers.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnISDNError. The lock is taken before the null test, so another thread
        /// cannot come between the test and any Init.
        /// </summary>
        public void add_OnISDNError(_DvoicerlibEvents_OnISDNErrorEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                // Recorded on the helper so that remove_OnISDNError can find the cookie again
                // through the list.
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnISDNErrorDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnISDNError subscription equal to A_1. The search covers the whole
        /// list under the provider lock.
        /// </summary>
        public void remove_OnISDNError(_DvoicerlibEvents_OnISDNErrorEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnISDNErrorDelegate != null) 
                                        && sinkHelper.m_OnISDNErrorDelegate.Equals(A_1)))
                            {
                                // After RemoveAt, the list's count is one less than count; the
                                // test below relies on this by comparing the old value with 1.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Releases only when count was exactly 1. A count of 0 never gets
                                // here, because the loop is skipped.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAfterHangUp by advising a new helper that carries the handler.
        /// </summary>
        public void add_OnAfterHangUp(_DvoicerlibEvents_OnAfterHangUpEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAfterHangUpDelegate = A_1;
                // Through the list, the provider keeps the helper referenced for the life of the
                // subscription.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnAfterHangUp. A second call with the same handler removes a
        /// second helper if the handler was added twice, and otherwise does nothing.
        /// </summary>
        public void remove_OnAfterHangUp(_DvoicerlibEvents_OnAfterHangUpEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A_1 itself is never dereferenced; it is only the argument to Equals,
                            // so a null A_1 simply fails to match.
                            if (((sinkHelper.m_OnAfterHangUpDelegate != null) 
                                        && sinkHelper.m_OnAfterHangUpDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: handlers on OnAfterHangUp and OnRingDetected. Removing
                                // OnAfterHangUp sees count 2 and keeps the connection point;
                                // removing OnRingDetected then sees count 1 and releases it here.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAfterPickup. Init runs first only if no connection point is
        /// currently held.
        /// </summary>
        public void add_OnAfterPickup(_DvoicerlibEvents_OnAfterPickupEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Advise is the only COM call on the usual path; the rest of the method only
                // updates managed state.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAfterPickupDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the earliest-added OnAfterPickup subscription that equals A_1 and is still
        /// present.
        /// </summary>
        public void remove_OnAfterPickup(_DvoicerlibEvents_OnAfterPickupEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnAfterPickupDelegate != null) 
                                        && sinkHelper.m_OnAfterPickupDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                // Unadvise is called with the cookie saved at subscription time,
                                // after the helper has already left the list.
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Clearing the list together with the connection point keeps the
                                // rule that one is null exactly when the other is.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnBusyDetected through a new sink helper. Handlers for other events on
        /// this provider are not touched.
        /// </summary>
        public void add_OnBusyDetected(_DvoicerlibEvents_OnBusyDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Fills the one delegate slot this helper will use.
                sinkHelper.m_OnBusyDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnBusyDetected and releases the shared connection point if no
        /// subscription of any kind is left.
        /// </summary>
        public void remove_OnBusyDetected(_DvoicerlibEvents_OnBusyDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnDigitDetected d, OnBusyDetected b] and A_1
                            // equals b. Index 0 fails the null test, and index 1 matches and is
                            // removed.
                            if (((sinkHelper.m_OnBusyDetectedDelegate != null) 
                                        && sinkHelper.m_OnBusyDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Other helpers still depend on the connection point, so it stays.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAfterDial. The connection point is found once and then shared by all
        /// later subscriptions until the last removal.
        /// </summary>
        public void add_OnAfterDial(_DvoicerlibEvents_OnAfterDialEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // If the COM call throws, this helper never enters the list, and there is nothing
                // for remove_OnAfterDial to find later.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAfterDialDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnAfterDial subscription equal to A_1, unadvising the matching helper.
        /// </summary>
        public void remove_OnAfterDial(_DvoicerlibEvents_OnAfterDialEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            // Walks indices 0 up to count minus 1. No element is skipped, because
                            // nothing is removed before a break.
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnAfterDialDelegate != null) 
                                        && sinkHelper.m_OnAfterDialDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Final removal path: the list held only this helper.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnRingDetected. Until this method returns, the handler is not yet in
        /// the list that remove_OnRingDetected searches.
        /// </summary>
        public void add_OnRingDetected(_DvoicerlibEvents_OnRingDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnRingDetected slot is the only non-null delegate on this helper.
                sinkHelper.m_OnRingDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnRingDetected. Removing the last helper of any event also
        /// releases the connection point and the list.
        /// </summary>
        public void remove_OnRingDetected(_DvoicerlibEvents_OnRingDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnRingDetected r1, OnRingDetected r2] and A_1
                            // equals r2. Index 0 fails Equals, index 1 matches, and count 2 leads
                            // to the early break.
                            if (((sinkHelper.m_OnRingDetectedDelegate != null) 
                                        && sinkHelper.m_OnRingDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Keeps the connection point when any helper remains after this
                                // removal.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnLineReady, advising a helper of its own on the shared connection
        /// point.
        /// </summary>
        public void add_OnLineReady(_DvoicerlibEvents_OnLineReadyEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // On the first call, Init also creates the list the helper is added to below;
                    // without it, the Add would meet a null list.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnLineReadyDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnLineReady subscription equal to A_1.
        /// </summary>
        public void remove_OnLineReady(_DvoicerlibEvents_OnLineReadyEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    // Counts helpers of all events, which is why the release decision below
                    // considers every subscription, not just OnLineReady ones.
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnLineReadyDelegate != null) 
                                        && sinkHelper.m_OnLineReadyDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // The connection point goes only when this removal emptied the
                                // list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnLineOff. The subscription holds from Advise until a matching
        /// remove_OnLineOff call.
        /// </summary>
        public void add_OnLineOff(_DvoicerlibEvents_OnLineOffEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnLineOffDelegate = A_1;
                // Adds the finished helper so that remove_OnLineOff can find it by its delegate.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnLineOff. No exception is raised for an unknown handler.
        /// </summary>
        public void remove_OnLineOff(_DvoicerlibEvents_OnLineOffEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Delegate Equals treats two delegates as equal when they call the
                            // same method on the same target object.
                            if (((sinkHelper.m_OnLineOffDelegate != null) 
                                        && sinkHelper.m_OnLineOffDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // At least one other subscription remains, and its connection
                                    // uses the same connection point.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnCalling. Several handlers may be subscribed to the same event, each
        /// through its own helper.
        /// </summary>
        public void add_OnCalling(_DvoicerlibEvents_OnCallingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Each call yields a new cookie, which is kept with the helper.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnCallingDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnCalling subscription equal to A_1, stopping after the first match.
        /// </summary>
        public void remove_OnCalling(_DvoicerlibEvents_OnCallingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Helpers whose OnCalling slot is empty belong to other events and are
                            // passed over.
                            if (((sinkHelper.m_OnCallingDelegate != null) 
                                        && sinkHelper.m_OnCallingDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: only one subscription existed. count 1 fails the test
                                // above, so this block releases the connection point and clears
                                // both fields.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnDialToneDetected. The call blocks while another thread holds the
        /// provider lock.
        /// </summary>
        public void add_OnDialToneDetected(_DvoicerlibEvents_OnDialToneDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Attaches the handler; the helper now holds the OnDialToneDetected handler for
                // this subscription.
                sinkHelper.m_OnDialToneDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnDialToneDetected. Holding the lock keeps add_ calls from
        /// overlapping with the release below.
        /// </summary>
        public void remove_OnDialToneDetected(_DvoicerlibEvents_OnDialToneDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnDialToneDetectedDelegate != null) 
                                        && sinkHelper.m_OnDialToneDetectedDelegate.Equals(A_1)))
                            {
                                // The list shrinks before the COM call, so the helper is gone from
                                // the provider even if Unadvise throws.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Runs under the same lock as the add_ methods, so none of them
                                // can be advising on this connection point at the same time.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnDigitDetected by advising a fresh helper and remembering it with its
        /// cookie.
        /// </summary>
        public void add_OnDigitDetected(_DvoicerlibEvents_OnDigitDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // Init also creates a new, empty list; both fields are needed by the lines
                    // below.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDigitDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnDigitDetected subscription equal to A_1, using its cookie to end the
        /// connection.
        /// </summary>
        public void remove_OnDigitDetected(_DvoicerlibEvents_OnDigitDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only a helper made by add_OnDigitDetected can pass this test.
                            if (((sinkHelper.m_OnDigitDetectedDelegate != null) 
                                        && sinkHelper.m_OnDigitDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Example: five helpers of mixed events and one OnDigitDetected
                                // match. count 5 exceeds 1, so only this subscription ends.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAnswerDetected. The new helper joins the same list as the helpers
        /// for every other event.
        /// </summary>
        public void add_OnAnswerDetected(_DvoicerlibEvents_OnAnswerDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // If Advise fails, the exception passes out of this method after the lock is
                // released.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnAnswerDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnAnswerDetected. Its effect is limited to one helper and, at
        /// most, the shared connection point.
        /// </summary>
        public void remove_OnAnswerDetected(_DvoicerlibEvents_OnAnswerDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: A_1 is a new delegate for the same method and target as the
                            // one added. Equals returns true and the subscription is removed.
                            if (((sinkHelper.m_OnAnswerDetectedDelegate != null) 
                                        && sinkHelper.m_OnAnswerDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Other subscriptions exist, so the connection point is not
                                    // released.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnDigitsReceived. The order of steps is: lock, Init if needed, Advise,
        /// then record.
        /// </summary>
        public void add_OnDigitsReceived(_DvoicerlibEvents_OnDigitsReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the delegate on the helper that was just advised.
                sinkHelper.m_OnDigitsReceivedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnDigitsReceived subscription equal to A_1. If the list is null, the method
        /// only takes and releases the lock.
        /// </summary>
        public void remove_OnDigitsReceived(_DvoicerlibEvents_OnDigitsReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnDigitsReceivedDelegate != null) 
                                        && sinkHelper.m_OnDigitsReceivedDelegate.Equals(A_1)))
                            {
                                // Removal is by index because the match position is already known.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // The last helper is gone, so the connection point is released and
                                // the provider returns to its state before any subscription.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnFaxDetected with a helper advised on the connection point obtained
        /// by Init.
        /// </summary>
        public void add_OnFaxDetected(_DvoicerlibEvents_OnFaxDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnFaxDetectedDelegate = A_1;
                // From this point the subscription counts towards keeping the connection point
                // alive until it is removed.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnFaxDetected. It ends the one matching connection, and the
        /// connection point only if no helpers remain.
        /// </summary>
        public void remove_OnFaxDetected(_DvoicerlibEvents_OnFaxDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnFaxDetected f] and A_1 does not equal f. The
                            // test fails, index becomes 1, the loop ends and nothing changes.
                            if (((sinkHelper.m_OnFaxDetectedDelegate != null) 
                                        && sinkHelper.m_OnFaxDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // More than one helper existed, so removal stops with the
                                    // connection point intact.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAfterFlash. This is independent of OnFlashDetected subscriptions,
        /// which use a different delegate field on their helpers.
        /// </summary>
        public void add_OnAfterFlash(_DvoicerlibEvents_OnAfterFlashEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnAfterFlash slot is set, and remove_OnAfterFlash compares only this slot.
                sinkHelper.m_OnAfterFlashDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnAfterFlash subscription equal to A_1.
        /// </summary>
        public void remove_OnAfterFlash(_DvoicerlibEvents_OnAfterFlashEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // A handler subscribed to OnFlashDetected is not matched here, even if
                            // it is the same delegate, because its helper's OnAfterFlash slot is
                            // null.
                            if (((sinkHelper.m_OnAfterFlashDelegate != null) 
                                        && sinkHelper.m_OnAfterFlashDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Release path for the last helper; the next subscription runs
                                // Init again.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnPlayStop. Each call raises the helper count by one on success and
        /// leaves it unchanged on failure.
        /// </summary>
        public void add_OnPlayStop(_DvoicerlibEvents_OnPlayStopEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Completes the helper before it becomes visible in the list.
                sinkHelper.m_OnPlayStopDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnPlayStop. Each successful match lowers the helper count by
        /// exactly one.
        /// </summary>
        public void remove_OnPlayStop(_DvoicerlibEvents_OnPlayStopEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Scanning continues past non-matching helpers until one matches or
                            // the end is reached.
                            if (((sinkHelper.m_OnPlayStopDelegate != null) 
                                        && sinkHelper.m_OnPlayStopDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: OnPlayStart and OnPlayStop handlers are subscribed.
                                // Removing OnPlayStart first keeps the connection point; removing
                                // OnPlayStop then reaches this release.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnE1StateChange. The new helper receives its own cookie from the
        /// connection point.
        /// </summary>
        public void add_OnE1StateChange(_DvoicerlibEvents_OnE1StateChangeEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    // The connection point is looked up only once while subscriptions exist.
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnE1StateChangeDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnE1StateChange subscription equal to A_1, disconnecting it by cookie.
        /// </summary>
        public void remove_OnE1StateChange(_DvoicerlibEvents_OnE1StateChangeEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Both parts must hold: a non-null OnE1StateChange slot and equality
                            // with A_1.
                            if (((sinkHelper.m_OnE1StateChangeDelegate != null) 
                                        && sinkHelper.m_OnE1StateChangeDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Returns with the list shortened by one and the connection point
                                // kept.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnE1GroupB through a dedicated helper, which stays connected until a
        /// matching removal.
        /// </summary>
        public void add_OnE1GroupB(_DvoicerlibEvents_OnE1GroupBEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Links the handler to the helper that holds it for OnE1GroupB.
                sinkHelper.m_OnE1GroupBDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnE1GroupB. Each removal undoes one earlier add_OnE1GroupB call.
        /// </summary>
        public void remove_OnE1GroupB(_DvoicerlibEvents_OnE1GroupBEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnE1GroupBDelegate != null) 
                                        && sinkHelper.m_OnE1GroupBDelegate.Equals(A_1)))
                            {
                                // After this line, no remove_ method can find the helper.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: OnE1GroupB was the sole subscription. After removal the
                                // provider holds no connection point and no list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnPlayStart. The handler is wrapped rather than advised directly,
        /// since Advise takes the helper object as the sink.
        /// </summary>
        public void add_OnPlayStart(_DvoicerlibEvents_OnPlayStartEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Ties the OnPlayStart handler to the helper.
                sinkHelper.m_OnPlayStartDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnPlayStart subscription equal to A_1 and drops the connection point if that
        /// empties the list.
        /// </summary>
        public void remove_OnPlayStart(_DvoicerlibEvents_OnPlayStartEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Equals is called on the stored delegate, with A_1 as its argument.
                            if (((sinkHelper.m_OnPlayStartDelegate != null) 
                                        && sinkHelper.m_OnPlayStartDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // count includes the removed helper, so any value above 1 leaves
                                // at least one subscription.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnMenu. A subscription made after the last removal starts a new list
        /// with a newly found connection point.
        /// </summary>
        public void add_OnMenu(_DvoicerlibEvents_OnMenuEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Only the OnMenu slot is filled.
                sinkHelper.m_OnMenuDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnMenu. The lookup is linear in the number of helpers across all
        /// events.
        /// </summary>
        public void remove_OnMenu(_DvoicerlibEvents_OnMenuEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnMenu m, OnPrompt p] and A_1 equals m. Index
                            // 0 matches and is removed and unadvised, and count 2 triggers the
                            // early break.
                            if (((sinkHelper.m_OnMenuDelegate != null) 
                                        && sinkHelper.m_OnMenuDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Reached only when OnMenu's helper was the single remaining
                                // subscription.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnPrompt, adding one helper and one connection.
        /// </summary>
        public void add_OnPrompt(_DvoicerlibEvents_OnPromptEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                // Advise receives the helper itself; the handler is held only by that helper.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnPromptDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnPrompt subscription equal to A_1.
        /// </summary>
        public void remove_OnPrompt(_DvoicerlibEvents_OnPromptEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnPromptDelegate != null) 
                                        && sinkHelper.m_OnPromptDelegate.Equals(A_1)))
                            {
                                // Done under the lock, so no other thread sees the list between
                                // this removal and the release decision.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: after the OnMenu removal above, OnPrompt p is alone.
                                // count is 1, so this release runs.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnR2Received. Like every add_ method, it leaves the lock through the
        /// finally block whatever happens.
        /// </summary>
        public void add_OnR2Received(_DvoicerlibEvents_OnR2ReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the OnR2Received slot of the helper.
                sinkHelper.m_OnR2ReceivedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnR2Received. The list and the connection point are untouched when
        /// nothing matches.
        /// </summary>
        public void remove_OnR2Received(_DvoicerlibEvents_OnR2ReceivedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only the OnR2Received slot matters here; the fields for other events
                            // are null on helpers created for this one.
                            if (((sinkHelper.m_OnR2ReceivedDelegate != null) 
                                        && sinkHelper.m_OnR2ReceivedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // At least one other subscription remains after this removal.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnCallerID by advising a new helper and then storing the handler on
        /// it.
        /// </summary>
        public void add_OnCallerID(_DvoicerlibEvents_OnCallerIDEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // From here the helper holds the OnCallerID handler.
                sinkHelper.m_OnCallerIDDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnCallerID subscription equal to A_1 and unadvises it.
        /// </summary>
        public void remove_OnCallerID(_DvoicerlibEvents_OnCallerIDEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: A_1 is a different handler from any stored one. Every
                            // OnCallerID helper fails Equals, and the list keeps its count.
                            if (((sinkHelper.m_OnCallerIDDelegate != null) 
                                        && sinkHelper.m_OnCallerIDDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // The connection point is released only when no helpers remain.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnRecordStart. The connection point exists for as long as at least one
        /// subscription of any event does.
        /// </summary>
        public void add_OnRecordStart(_DvoicerlibEvents_OnRecordStartEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores the handler in the helper's OnRecordStart slot.
                sinkHelper.m_OnRecordStartDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnRecordStart, searching helpers in the order they were added.
        /// </summary>
        public void remove_OnRecordStart(_DvoicerlibEvents_OnRecordStartEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnRecordStartDelegate != null) 
                                        && sinkHelper.m_OnRecordStartDelegate.Equals(A_1)))
                            {
                                // RemoveAt comes before Unadvise: the list is updated first, then
                                // the component.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Clears the provider back to its unsubscribed state.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnRecordStop. The helper is advised even if an equal handler is
        /// already subscribed to OnRecordStop.
        /// </summary>
        public void add_OnRecordStop(_DvoicerlibEvents_OnRecordStopEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Fills the OnRecordStop slot.
                sinkHelper.m_OnRecordStopDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnRecordStop subscription equal to A_1, taking the earliest remaining match.
        /// </summary>
        public void remove_OnRecordStop(_DvoicerlibEvents_OnRecordStopEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: OnRecordStart and OnRecordStop are subscribed with the same
                            // delegate. Removing from OnRecordStop matches only the OnRecordStop
                            // helper.
                            if (((sinkHelper.m_OnRecordStopDelegate != null) 
                                        && sinkHelper.m_OnRecordStopDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // The early exit keeps the connection point for the remaining
                                // subscriptions.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnRecording with its own advised helper.
        /// </summary>
        public void add_OnRecording(_DvoicerlibEvents_OnRecordingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnRecording slot receives the handler.
                sinkHelper.m_OnRecordingDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnRecording. It ends the matching connection and, when that was
        /// the last one, the connection point.
        /// </summary>
        public void remove_OnRecording(_DvoicerlibEvents_OnRecordingEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Short-circuit evaluation means Equals is only called on a non-null
                            // delegate.
                            if (((sinkHelper.m_OnRecordingDelegate != null) 
                                        && sinkHelper.m_OnRecordingDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // count was 1 before removal, so no helpers remain on this
                                // connection point.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnCallStateChange; on success the helper count rises by one.
        /// </summary>
        public void add_OnCallStateChange(_DvoicerlibEvents_OnCallStateChangeEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The handler is stored in the OnCallStateChange slot.
                sinkHelper.m_OnCallStateChangeDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnCallStateChange subscription equal to A_1.
        /// </summary>
        public void remove_OnCallStateChange(_DvoicerlibEvents_OnCallStateChangeEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnCallStateChange c] and A_1 equals c. count
                            // is 1, the match is at index 0, it is removed, and the release below
                            // follows.
                            if (((sinkHelper.m_OnCallStateChangeDelegate != null) 
                                        && sinkHelper.m_OnCallStateChangeDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Taken when other subscriptions outlive this one.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAfterMakeCall. The provider lock is held through Init and Advise.
        /// </summary>
        public void add_OnAfterMakeCall(_DvoicerlibEvents_OnAfterMakeCallEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Assigns the OnAfterMakeCall slot.
                sinkHelper.m_OnAfterMakeCallDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnAfterMakeCall, matching only helpers created by
        /// add_OnAfterMakeCall.
        /// </summary>
        public void remove_OnAfterMakeCall(_DvoicerlibEvents_OnAfterMakeCallEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnAfterMakeCallDelegate != null) 
                                        && sinkHelper.m_OnAfterMakeCallDelegate.Equals(A_1)))
                            {
                                // Removal and Unadvise happen together for the one matching
                                // helper.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Resets both fields once the list is empty.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnLoggerEvent through a separately advised helper.
        /// </summary>
        public void add_OnLoggerEvent(_DvoicerlibEvents_OnLoggerEventEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnLoggerEvent slot receives A_1.
                sinkHelper.m_OnLoggerEventDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnLoggerEvent subscription equal to A_1.
        /// </summary>
        public void remove_OnLoggerEvent(_DvoicerlibEvents_OnLoggerEventEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: A_1 is null. Every helper either has a null slot or fails
                            // Equals(null), so nothing is removed.
                            if (((sinkHelper.m_OnLoggerEventDelegate != null) 
                                        && sinkHelper.m_OnLoggerEventDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                // Other helpers remain, so only this connection ends.
                                if ((count > 1))
                                {
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnE1Alarm. Handlers on the other E1 events are separate subscriptions
        /// with their own helpers.
        /// </summary>
        public void add_OnE1Alarm(_DvoicerlibEvents_OnE1AlarmEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores A_1 in the OnE1Alarm slot.
                sinkHelper.m_OnE1AlarmDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnE1Alarm, ending one subscription.
        /// </summary>
        public void remove_OnE1Alarm(_DvoicerlibEvents_OnE1AlarmEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only helpers with an OnE1Alarm handler are compared.
                            if (((sinkHelper.m_OnE1AlarmDelegate != null) 
                                        && sinkHelper.m_OnE1AlarmDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // This was the last subscription of any event, so the connection
                                // point is released and the list dropped.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnErrorDetected. A new helper is created even when the same handler is
        /// already subscribed.
        /// </summary>
        public void add_OnErrorDetected(_DvoicerlibEvents_OnErrorDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Puts the handler in the OnErrorDetected slot.
                sinkHelper.m_OnErrorDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes one OnErrorDetected subscription equal to A_1 and unadvises it.
        /// </summary>
        public void remove_OnErrorDetected(_DvoicerlibEvents_OnErrorDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            if (((sinkHelper.m_OnErrorDetectedDelegate != null) 
                                        && sinkHelper.m_OnErrorDetectedDelegate.Equals(A_1)))
                            {
                                // Removes the matched helper by index, then ends its connection.
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Example: count was 1 on entry and the only helper matched, so
                                // the provider ends with both fields null.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnE1FramerResponse with a freshly advised helper.
        /// </summary>
        public void add_OnE1FramerResponse(_DvoicerlibEvents_OnE1FramerResponseEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // The OnE1FramerResponse slot receives A_1.
                sinkHelper.m_OnE1FramerResponseDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnE1FramerResponse under the provider lock.
        /// </summary>
        public void remove_OnE1FramerResponse(_DvoicerlibEvents_OnE1FramerResponseEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Matching is by event slot and by delegate value.
                            if (((sinkHelper.m_OnE1FramerResponseDelegate != null) 
                                        && sinkHelper.m_OnE1FramerResponseDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    // Other subscriptions keep the connection point in use.
                                    break;
                                }
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnAudioSignalDetected; Init runs here if no connection point is held.
        /// </summary>
        public void add_OnAudioSignalDetected(_DvoicerlibEvents_OnAudioSignalDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Sets the OnAudioSignalDetected slot.
                sinkHelper.m_OnAudioSignalDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Removes the first OnAudioSignalDetected subscription equal to A_1.
        /// </summary>
        public void remove_OnAudioSignalDetected(_DvoicerlibEvents_OnAudioSignalDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Example: the list is [OnSilenceDetected s, OnAudioSignalDetected a]
                            // and A_1 equals a. Index 1 matches, and count 2 leads to the early
                            // break.
                            if (((sinkHelper.m_OnAudioSignalDetectedDelegate != null) 
                                        && sinkHelper.m_OnAudioSignalDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Release path for the final helper.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Subscribes A_1 to OnSilenceDetected, the last event this provider handles, using the
        /// same steps as every other add_ method.
        /// </summary>
        public void add_OnSilenceDetected(_DvoicerlibEvents_OnSilenceDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_ConnectionPoint == null))
                {
                    this.Init();
                }
                _DvoicerlibEvents_SinkHelper sinkHelper = new _DvoicerlibEvents_SinkHelper();
                int cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                // Stores A_1 in the OnSilenceDetected slot.
                sinkHelper.m_OnSilenceDetectedDelegate = A_1;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Unsubscribes A_1 from OnSilenceDetected. Continuing the example above, removing s
        /// afterwards finds count 1 and releases the connection point.
        /// </summary>
        public void remove_OnSilenceDetected(_DvoicerlibEvents_OnSilenceDetectedEventHandler A_1)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((this.m_aEventSinkHelpers != null))
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if ((index < count))
                    {
                        do
                        {
                            _DvoicerlibEvents_SinkHelper sinkHelper = ((_DvoicerlibEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                            // Only OnSilenceDetected helpers are compared.
                            if (((sinkHelper.m_OnSilenceDetectedDelegate != null) 
                                        && sinkHelper.m_OnSilenceDetectedDelegate.Equals(A_1)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                                if ((count > 1))
                                {
                                    break;
                                }
                                // Leaves the provider with no connection point and no list.
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index = (index + 1);
                        }
                        while ((index < count));
                    }
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        
        /// <summary>
        /// Keeps the event source as its connection point container. The cast throws
        /// InvalidCastException at construction if the object does not implement
        /// IConnectionPointContainer. A null argument is accepted and only fails in Init on the
        /// first subscription. No COM call is made here, so creating a provider does no work on the
        /// component until a handler is added.
        /// </summary>
        public _DvoicerlibEvents_EventProvider(object A_1)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(A_1));
        }

        /// <summary>
        /// Asks the runtime not to run the finalizer for this object during garbage collection (the
        /// class declares no finalizer of its own to call first).
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
