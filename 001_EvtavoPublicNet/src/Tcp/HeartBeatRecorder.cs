/*
 * Watches for silence on a connection: callers mark activity with Refresh, and a periodic timer
 * created by Start compares the time since the last refresh with a maximum. Consecutive checks
 * past the maximum are counted, and the check that brings the count to the limit raises the
 * listener; any check within the limit resets the count. Cancel disposes the timer, after which
 * Start can create a new one.
 */
using System;
using System.Threading;

using Nova.LCT.GigabitSystem.Log;


namespace Evtavo.Public.Net.Tcp
{
    internal class HeartBeatRecorder
    {
        public const string TAG = "HeartBeatRecorder";

        /// <summary>
        /// Defaults for the listener-only constructor: a check every 5 s, stale after more than 15
        /// s without refresh, three stale checks in a row. The first stale check falls 15 to 20 s
        /// after the last refresh and the third 10 s later, so the listener fires after about 25 to
        /// 30 s of silence.
        /// </summary>
        private static readonly int DEFAULT_MAX_TIMEOUT = 15000; // 15 seconds
        private static readonly int DEFAULT_MAX_ILLEGAL_COUNT = 3;
        private static readonly int DEFAULT_TICK_COUNT_PERIOD = 5000; // 5 sencods
        private readonly long mMaxTimeout;
        private int mIllegalCount;
        private readonly int mMaxIllegalCount;
        private long mCurrentMillisec;
        private Timer mPeriodTimerTask;
        private readonly Action mExceptionOccursListener;
        private int mPeriod;
        private int mExceptionCount;
        private readonly object lockRefresh = new object();
        private readonly object lockCancel = new object();
        private readonly object lockRun = new object();

        public HeartBeatRecorder(long maxtimeout, int maxIllegalCount, int period, Action listener)
        {
            mMaxTimeout = maxtimeout;
            mMaxIllegalCount = maxIllegalCount;
            mExceptionOccursListener = listener;
            mPeriod = period;
            mCurrentMillisec = Environment.TickCount;
        }

        public HeartBeatRecorder(Action listener):this(DEFAULT_MAX_TIMEOUT, DEFAULT_MAX_ILLEGAL_COUNT,DEFAULT_TICK_COUNT_PERIOD,listener)
        {
            this.mExceptionOccursListener = listener;
        }

        public void Start()
        {
            // A second Start while a timer exists does nothing; the first check runs one period
            // after the call.
            if (mPeriodTimerTask == null)
            {
                mPeriodTimerTask = new Timer(run, null, mPeriod, mPeriod);
            }
        }

        public void Refresh()
        {
            lock (lockRefresh)
            {
                mCurrentMillisec = Environment.TickCount;
            }
        }

        public void Cancel()
        {
            lock (lockCancel)
            {
                if (mPeriodTimerTask != null)
                {
                    mPeriodTimerTask.Dispose();
                    mPeriodTimerTask = null;
                }
            }
        }

        public int ExceptionCount()
        {
            return mExceptionCount;
        }

        private void run(object obj)
        {
            try
            {
                long current = Environment.TickCount;
                long elapsed;
                lock(lockRun)
                {
                    elapsed = current - mCurrentMillisec;
                }
                if (elapsed > mMaxTimeout)
                {
                    mIllegalCount++;
                }
                else
                {
                    mIllegalCount = 0;
                }

                // The test is equality, so continued silence after the listener fires counts past
                // the limit without firing again; only a check within the timeout, which resets
                // the count to 0, lets it fire again.
                if (mIllegalCount == mMaxIllegalCount)
                {
                    mExceptionCount++;
                    if (mExceptionOccursListener != null)
                    {
                        mExceptionOccursListener();
                    }
                }

            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("HeartBeatRecorder:" + ex?.ToString());
            }
        }
    }
}
