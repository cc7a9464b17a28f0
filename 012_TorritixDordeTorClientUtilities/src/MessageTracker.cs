/*
 * Tracks outstanding messages by key and runs a per-key callback when a message has gone longer
 * than its allowed seconds without being removed. Register adds an entry and, when the dictionary
 * was empty, starts a thread-pool wait that calls FindTimeoutMessage about every 10 seconds;
 * UnRegister, UnregisterAll and the timeout scan remove entries and drop that wait once the
 * dictionary empties. ResetProgress restarts an entry's window. All changes go through one static
 * lock, so every instance serializes with every other.
 */
using Torritix.DordeTor.Client.DomainModel;
using Torritix.DordeTor.Client.Logger;
using Torritix.DordeTor.Client.Utilities.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading;

namespace Torritix.DordeTor.Client.Utilities
{
    [SupportedOSPlatform("windows")]
    public class MessageTracker : IMessageTracker
    {
        #region Private Member

        /// <summary>
        /// Nothing in this class signals the event, so the registered wait completes only through
        /// its 10-second timeout.
        /// </summary>
        private readonly AutoResetEvent ev = new AutoResetEvent(false);

        private volatile Dictionary<EMessageTrackerkey, MessageTrackerModel> MessageTrackerDictionary = new Dictionary<EMessageTrackerkey, MessageTrackerModel>();

        private readonly ILogger Logger = LogManager.GetLogger(typeof(MessageTracker));

        /// <summary>
        /// Static, so this lock is shared by all MessageTracker instances, not just this one.
        /// </summary>
        private static object _syncObject = new object();

        /// <summary>
        /// Null until the first Register; replaced each time Register finds the dictionary empty.
        /// </summary>
        private System.Threading.RegisteredWaitHandle? handle;
        #endregion

        public void Register(EMessageTrackerkey messageTrackerKey, Action timeOutCallBack, int trackingTimeInSeconds)
        {
            lock (_syncObject)
            {
                try
                {
                    if (!MessageTrackerDictionary.ContainsKey(messageTrackerKey))
                    {
                        var message = new MessageTrackerModel()
                        {
                            Key = messageTrackerKey,
                            TrackingTimeInSecond = trackingTimeInSeconds,
                            TrackingStartTime = DateTime.Now,
                            TimeOutEventHandler = new TimeOutHandler(timeOutCallBack)
                        };
                        Logger.Debug($"Registering the current message to the Dictionary :{message.Key}");

                        // The wait starts only on the empty-to-one transition, so later
                        // registrations share the running scan and their first check can come
                        // sooner than 10 seconds after registering.
                        if (MessageTrackerDictionary.Count == 0)
                        {
                            // executeOnlyOnce is false, so the callback repeats every 10000 ms
                            // until the handle is unregistered; the state argument is not read by
                            // the callback.
                            handle = ThreadPool.RegisterWaitForSingleObject(
                                    ev,
                                    new WaitOrTimerCallback(FindTimeoutMessage),
                                    this,
                                    10000,
                                    false);
                        }
                        MessageTrackerDictionary.Add(message.Key, message);

                        Logger.Info($"Registered the current message to the Dictionary :{message.Key}");
                    }
                    else
                    {
                        // A duplicate key is only logged; the existing entry keeps its start time
                        // and callback.
                        Logger.Error($"Key is already present in the dictionary:{messageTrackerKey}");
                    }
                }
                catch (Exception exception)
                {
                    Logger.Error("Error occur while registering message for tracking:" + exception.Message);
                }
            }
        }

        public void UnRegister(EMessageTrackerkey messageTrackerKey)
        {
            lock (_syncObject)
            {
                try
                {
                    Logger.Debug($"Unregistering the current message after getting response: {messageTrackerKey}");

                    if (MessageTrackerDictionary.ContainsKey(messageTrackerKey))
                    {
                        Logger.Debug($"Removing key {messageTrackerKey}");
                        MessageTrackerDictionary.Remove(messageTrackerKey);
                    }
                    else
                    {
                        Logger.Info(messageTrackerKey.ToString() + " key is not present to the dictionary for unregister");
                    }
                    // Dropping the wait when the last entry goes stops the scan from running on an
                    // empty dictionary; the next Register creates a fresh one.
                    if (MessageTrackerDictionary.Count < 1 && handle != null)
                    {
                        handle.Unregister(null);
                        Logger.Debug("Unregistered the method handle since count is less than 1");
                    }
                    Logger.Info($"Unregistered the current message after getting response:{messageTrackerKey}");
                }
                catch (Exception exception)
                {
                    Logger.Error("Error occur while unregistering key for tracking :" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Moving the start time to now gives the entry its full allowance again, e.g. a 30-second
        /// entry reset at 25 seconds now expires after 55.
        /// </summary>
        public void ResetProgress(EMessageTrackerkey messageTrackerKey)
        {
            lock (_syncObject)
            {
                if (MessageTrackerDictionary.TryGetValue(messageTrackerKey, out MessageTrackerModel trackerModel))
                {
                    trackerModel.TrackingStartTime = DateTime.Now;
                    Logger.Debug($"Reset time for the current message :{messageTrackerKey}");
                }
                else
                {
                    Logger.Info($"{messageTrackerKey} Key is not present in the dictionary.");
                }
            }
        }

        public void UnregisterAll()
        {
            lock (_syncObject)
            {
                try
                {
                    Logger.Debug("Removing the all  message from the dictionary");

                    // Clearing and unregistering happen only when entries exist; an empty tracker
                    // is left as it is.
                    if (MessageTrackerDictionary.Count >= 1)
                    {
                        MessageTrackerDictionary.Clear();
                        handle.Unregister(null);
                    }

                    Logger.Info("Removed the all message from the dictionary");
                }
                catch (Exception exception)
                {
                    Logger.Error("Error occur while Unregistering all messages from the dictionary :" + exception.Message);
                }
            }
        }

        public bool IsMessageTrackerKeyRegistered(EMessageTrackerkey messageTrackerKey)
        {
            if (MessageTrackerDictionary.ContainsKey(messageTrackerKey))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs on a thread-pool thread each time the 10-second wait elapses; timedOut and state
        /// are not read.
        /// </summary>
        private void FindTimeoutMessage(object state, bool timedOut)
        {
            lock (_syncObject)
            {
                try
                {
                    for (int count = 0; count < MessageTrackerDictionary.Count; count++)
                    {
                        var message = MessageTrackerDictionary.ElementAt(count);
                        // Expired means strictly past start plus the allowed seconds: an entry
                        // started at t=0 with 25 seconds is caught by the first scan after t=25,
                        // so its callback can come up to about 10 seconds late.
                        if (DateTime.Now > message.Value.TrackingStartTime.AddSeconds(message.Value.TrackingTimeInSecond))
                        {
                            // The callback runs while the lock is held; C# locks are re-entrant on
                            // one thread, so it may call UnRegister, which makes the Remove below
                            // a no-op. If it throws, the general catch ends this scan and the
                            // entry stays to fire again on the next tick.
                            message.Value.TimeOutEventHandler();

                            MessageTrackerDictionary.Remove(message.Key);
                        }
                    }

                    // When the scan empties the dictionary, the recurring wait stops until the
                    // next Register.
                    if (MessageTrackerDictionary.Count < 1 && handle != null)
                    {
                        handle.Unregister(null);
                        Logger.Debug("Unregistered the timeout handle since count is less than 1");
                    }
                }
                catch (ArgumentNullException argNullException)
                {
                    Logger.Info("Argument passed to message tracker is null : " + argNullException.Message);
                }
                catch (ArgumentOutOfRangeException outOfRangeException)
                {
                    Logger.Info("Item not found in message tracker : " + outOfRangeException.Message);
                }
                catch (Exception exception)
                {
                    Logger.Error("Error occur while finding timeout message for message tracking :" + exception.Message);
                }
            }
        }
    }
}
