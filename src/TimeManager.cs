/*
 * Estimates server time by storing the gap between a given server time and the local UTC clock,
 * then adding that gap back on each read.
 */
using System;
using UnityEngine;

namespace Reborn.Core
{
    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance { get; private set; }

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        private TimeSpan serverOffset = TimeSpan.Zero;

        public void SetServerTime(DateTime _serverTime)
        {
            // For example, a server time of 12:00:05 received at local 12:00:00 stores +5 s, so a
            // later read at 12:10:00 gives 12:10:05.
            serverOffset = _serverTime - DateTime.UtcNow;
        }

        public DateTime GetServerTime()
        {
            return DateTime.UtcNow + serverOffset;
        }
    }
}
