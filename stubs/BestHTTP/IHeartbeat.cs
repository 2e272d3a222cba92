// Stand-in for BestHTTP (not on any package registry): the heartbeat interface that
// src/BestHTTP/Extensions/HeartbeatManager drives.
using System;

namespace BestHTTP.Extensions
{
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}
