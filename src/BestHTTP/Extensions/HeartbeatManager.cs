/*
 * Keeps a list of distinct subscribers and, on each Update call, passes every subscriber the time
 * elapsed since the previous call. Subscribe and Unsubscribe lock the list. Update copies the list
 * into a reusable array under that lock, then calls the subscribers after releasing it, so list
 * changes made during a callback do not disturb the current pass.
 */
using System;
using System.Collections.Generic;


namespace BestHTTP.Extensions
{
    public sealed class HeartbeatManager
    {
        /// <summary>
        /// Grows but never shrinks, so slots past the current count may still hold stale
        /// references.
        /// </summary>
        private IHeartbeat[] UpdateArray;
        private List<IHeartbeat> Heartbeats = new List<IHeartbeat>();

        private DateTime LastUpdate = DateTime.MinValue;

        public HeartbeatManager()
        {
        }

        public void Subscribe(IHeartbeat heartbeat)
        {
            lock (Heartbeats)
            {
                if (!Heartbeats.Contains(heartbeat))
                    Heartbeats.Add(heartbeat);
            }
        }

        public void Unsubscribe(IHeartbeat heartbeat)
        {
            lock (Heartbeats)
                Heartbeats.Remove(heartbeat);
        }

        public void Update()
        {
            // The first call only records the time, so no subscriber gets a delta measured from
            // DateTime.MinValue.
            if (LastUpdate == DateTime.MinValue)
            {
                LastUpdate = DateTime.UtcNow;
                return;
            }

            TimeSpan dif = DateTime.UtcNow - LastUpdate;
            LastUpdate = DateTime.UtcNow;

            int updateCount = 0;
            lock (Heartbeats)
            {
                if (UpdateArray == null || UpdateArray.Length < Heartbeats.Count)
                    Array.Resize<IHeartbeat>(ref UpdateArray, Heartbeats.Count);

                Heartbeats.CopyTo(0, UpdateArray, 0, Heartbeats.Count);
                updateCount = Heartbeats.Count;
            }
                
            // A subscriber's exception is swallowed so the remaining subscribers still receive
            // this tick.
            for (int i = 0; i < updateCount; i++)
                try
                {
                    UpdateArray[i].OnHeartbeatUpdate(dif);
                }
                catch 
                {
                }
        }
    }
}
