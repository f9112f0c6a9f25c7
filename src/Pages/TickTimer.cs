/*
 * Calls a callback every interval, from a thread-pool thread, from Start until Stop.
 */
using System.Threading;

namespace FenmeLia.Pages
{
    class TickTimer
    {
        private readonly TimerCallback m_Callback;
        private readonly int m_Interval;
        private Timer m_Timer;

        public TickTimer(TimerCallback callback, int intervalMs)
        {
            m_Callback = callback;
            m_Interval = intervalMs;
        }

        public void Start(object state)
        {
            // Stopping first means a second Start replaces the running timer instead of leaving
            // two firing.
            Stop();
            // Due time and period are both the interval, so the first call comes one interval
            // after Start, not at once.
            m_Timer = new Timer(m_Callback, state, m_Interval, m_Interval);
        }

        public void Stop()
        {
            m_Timer?.Dispose();
            m_Timer = null;
        }
    }
}
