/*
 * Sends messages through an IMessagingService after a delay, once or repeatedly, with each
 * schedule kept under a caller-chosen string id. StartTimer pairs the message with a
 * System.Timers.Timer in a MessageTimer and stores it in a shared dictionary, with a lock object
 * around its lookups and changes. On each elapse the entry is found again by id and its send is
 * handed to the thread pool. Cancelling removes the entry before stopping and disposing its timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using GarmeRia.Messaging.Common.Model;

namespace GarmeRia.Messaging.Common.Services
{
    public class MessagesTimerService
    {
        private readonly IMessagingService _msgService;
        private IDictionary<string, ITimerObject> _timerObjects = new ConcurrentDictionary<string, ITimerObject>();
        private object _timerObjectsLock = new object();

        public MessagesTimerService(IMessagingService msgService)
        {
            _msgService = msgService ?? throw new ArgumentNullException(nameof(msgService));
        }

        public void CancelAllTimers()
        {
            // Each pass takes one key under the lock and cancels it, and CancelTimer removes that
            // key, so the loop ends once the dictionary is empty.
            while (_timerObjects.Keys.Count > 0)
            {
                string id = null;
                lock (_timerObjectsLock)
                {
                    id = _timerObjects.Keys.FirstOrDefault();
                }
                if (id != null)
                {
                    CancelTimer(id);
                }
            }
        }

        public bool CancelTimer(string id)
        {
            var t = GetTimerObject(id);
            return (t != null && CancelTimer(t));
        }

        private bool CancelTimer(ITimerObject timerObject)
        {
            if (timerObject == null)
            {
                throw new ArgumentNullException(nameof(timerObject));
            }

            lock (_timerObjectsLock)
            {
                // The check and the removal share the lock, so when two callers cancel the same
                // entry only one gets true and goes on to stop and dispose its timer.
                if (!_timerObjects.ContainsKey(timerObject.Id))
                {
                    return false;
                }
                _timerObjects.Remove(timerObject.Id);
            }

            timerObject.Timer.Stop();
            timerObject.Timer.Close();
            timerObject.Timer.Dispose();
            return true;
        }

        public IList<string> GetTimerIds()
        {
            // Returns a copied list of the ids, so later starts or cancels don't change it.
            return _timerObjects?.Keys?.ToList() ?? new List<string>();
        }

        public bool HasTimer(string id)
        {
            var found = false;
            lock (_timerObjectsLock)
            {
                found = _timerObjects?.ContainsKey(id) ?? false;
            }
            return found;
        }

        public void ResetTimer(string id)
        {
            var timerObject = GetTimerObject(id);
            if (timerObject != null)
            {
                // Stop then Start restarts the countdown from the full interval; an unknown id
                // does nothing.
                timerObject.Timer.Stop();
                timerObject.Timer.Start();
            }
        }

        public void StartTimer<T>(string id, T message, double delayInSeconds, bool repeat=false) where T:MessageBase
        {
            // Any timer already under this id is stopped and disposed before the new one takes its
            // place.
            CancelTimer(id);
            // Seconds become milliseconds, so a delay of 2.5 gives a 2500 ms interval; a zero or
            // negative delay makes the Timer constructor throw.
            var timerObject = new MessageTimer<T>(_msgService) { Id = id, Message = message, Timer = new Timer(delayInSeconds * 1000) };
            timerObject.Timer.AutoReset = repeat;
            // The handler captures only the id and looks the entry up again when it fires.
            timerObject.Timer.Elapsed += (sender, args) => { OnTimerElapsed(sender, args, id); };
            lock (_timerObjectsLock)
            {
                _timerObjects[id] = timerObject;
            }
            timerObject.Timer.Start();
        }

        private void OnTimerElapsed(Object source, ElapsedEventArgs e, string id)
        {
            var timerObject = GetTimerObject(id);
            if (timerObject != null)
            {
                // The send runs on the thread pool, so this handler doesn't wait for delivery.
                Task.Run(TimerAction);

                async Task TimerAction()
                {
                    await timerObject.DoTimerActionAsync();
                }

                // A one-shot timer is dropped after it fires, so HasTimer then returns false for
                // its id.
                if (!timerObject.Timer.AutoReset)
                {
                    lock (_timerObjectsLock)
                    {
                        _timerObjects.Remove(timerObject.Id);
                    }
                }
                else
                {
                    timerObject.LastSent = DateTime.UtcNow;
                }
            }
        }


        private ITimerObject GetTimerObject(string id)
        {
            ITimerObject t = null;
            lock (_timerObjectsLock)
            {
                // When no key matches, the default pair's Value is null.
                t = _timerObjects.FirstOrDefault(kvp => id.Equals(kvp.Key)).Value;
            }
            return t;
        }

        private interface ITimerObject
        {
            string Id { get; set; }
            Timer Timer { get; set; }
            DateTime LastSent { get; set; }
            Task DoTimerActionAsync();
        }

        private class MessageTimer<T> : ITimerObject where T : MessageBase
        {
            public MessageTimer(IMessagingService messagingService)
            {
                MessagingService = messagingService ?? throw new ArgumentNullException(nameof(messagingService));
            }

            public string Id { get; set; }
            public Timer Timer { get; set; }
            public DateTime LastSent { get; set; }
            public T Message { get;  set; }
            public IMessagingService MessagingService { get; }

            public async Task DoTimerActionAsync()
            {
                // Delay(0) is already complete, so Send runs at once, on the default
                // MessagingThread.Current.
                await Task.Delay(0);
                MessagingService.Send(Message);
            }
        }
    }
}
