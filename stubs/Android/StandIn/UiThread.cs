// Stand-in machinery: the phone's UI thread, a SynchronizationContext with a work queue that the phone runs (phone stand-in).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace StandIn
{
    public enum LifecycleState
    {
        Initialized,
        Created,
        Started,
        Resumed,
        Paused,
        Stopped,
        Destroyed,
    }

    /// <summary>One queued piece of work: runs when the phone runs the queue and its time has come.</summary>
    public sealed class UiWork
    {
        internal UiWork(Action action, long due, long seq)
        {
            Action = action;
            Due = due;
            Seq = seq;
        }

        internal Action Action { get; }
        internal long Due { get; }
        internal long Seq { get; }
    }

    /// <summary>
    /// The UI thread's context. Work posted from any thread (Handler.Post, RunOnUiThread, async continuations) waits
    /// in the queue until the phone runs it. Delayed work runs after its delay, in time order; the phone's clock skips
    /// ahead over a wait when nothing else is going on, so a delay costs no real time.
    /// </summary>
    public sealed class UiThread : SynchronizationContext
    {
        readonly object gate = new object();
        readonly List<UiWork> queue = new List<UiWork>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        long skipped;
        long seq;

        /// <summary>Milliseconds on the phone's clock.</summary>
        public long Now => clock.ElapsedMilliseconds + Interlocked.Read(ref skipped);

        /// <summary>True while the calling code runs on the UI thread (this context is current).</summary>
        public bool IsCurrent => Current == this;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state), 0);

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using var done = new ManualResetEventSlim();
            Enqueue(() =>
            {
                try
                {
                    d(state);
                }
                finally
                {
                    done.Set();
                }
            }, 0);
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>
        /// Queues work to run on the UI thread after a delay (0: as soon as the phone runs the queue). The owner is
        /// for the caller's bookkeeping; the queue does not use it.
        /// </summary>
        public UiWork Enqueue(Action action, long delayMillis, object owner = null)
        {
            UiWork work;
            lock (gate)
            {
                work = new UiWork(action, Now + Math.Max(0, delayMillis), seq++);
                queue.Add(work);
            }
            signal.Set();
            return work;
        }

        /// <summary>Drops all waiting work (a fresh boot of the phone).</summary>
        public void Clear()
        {
            lock (gate)
                queue.Clear();
        }

        UiWork TakeDue()
        {
            lock (gate)
            {
                UiWork best = null;
                var now = Now;
                foreach (var w in queue)
                    if (w.Due <= now && (best == null || w.Due < best.Due || (w.Due == best.Due && w.Seq < best.Seq)))
                        best = w;
                if (best != null)
                    queue.Remove(best);
                return best;
            }
        }

        long? NextDue()
        {
            lock (gate)
            {
                long? next = null;
                foreach (var w in queue)
                    if (next == null || w.Due < next)
                        next = w.Due;
                return next;
            }
        }

        /// <summary>Runs the action as UI-thread code: this context current, a crash reported instead of thrown.</summary>
        public void Run(Action action)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                action();
            }
            catch (Exception e)
            {
                Device.ReportCrash(e);
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Runs the queue until the app is idle: nothing due, no HTTP request in flight, no work of the app on the thread
        /// pool, no pending timer of the app (such as Task.Delay), and no delayed work within the bound. Returns false
        /// when the bound was reached first.
        /// </summary>
        public bool RunUntilIdle(double boundSeconds)
        {
            var boundMillis = (long)(boundSeconds * 1000);
            var start = Now;
            var steadySince = clock.ElapsedMilliseconds;
            var confirming = false;
            while (Now - start <= boundMillis)
            {
                var work = TakeDue();
                if (work != null)
                {
                    confirming = false;
                    Run(work.Action);
                    steadySince = clock.ElapsedMilliseconds;
                    continue;
                }
                // Work the app handed to the pool (Task.Run) that is queued or still running has not started its
                // request or posted its result yet; a thread that stays busy past the settle time is the runtime's.
                ThreadPool.GetMaxThreads(out var maxWorkers, out _);
                ThreadPool.GetAvailableThreads(out var freeWorkers, out _);
                var busy = maxWorkers - freeWorkers;
                if (busy != lastBusy)
                {
                    lastBusy = busy;
                    busySince = clock.ElapsedMilliseconds;
                }
                if (HttpTracker.InFlight > 0 || HttpTracker.MillisSinceLastStop < AnswerMillis || ThreadPool.PendingWorkItemCount > 0
                    || (busy > busyBaseline && clock.ElapsedMilliseconds - busySince < SettleMillis))
                {
                    confirming = false;
                    signal.WaitOne(10);
                    steadySince = clock.ElapsedMilliseconds;
                    continue;
                }
                busyBaseline = busy;
                var timers = (int)Timer.ActiveCount;
                if (timers != lastTimers)
                {
                    if (timers < lastTimers)
                        timerFiredAt = clock.ElapsedMilliseconds;
                    lastTimers = timers;
                    steadySince = clock.ElapsedMilliseconds;
                }
                if (timers > timerBaseline)
                {
                    // A timer of the app (Task.Delay, a throttle) is pending; a timer that stays past the settle time
                    // belongs to the runtime (a connection pool's cleaner) and becomes part of the baseline.
                    if (clock.ElapsedMilliseconds - steadySince < SettleMillis)
                    {
                        confirming = false;
                        signal.WaitOne(10);
                        continue;
                    }
                    timerBaseline = timers;
                }
                timerBaseline = Math.Min(timerBaseline, timers);
                var next = NextDue();
                if (next == null || next.Value - start > boundMillis)
                {
                    // A timer that just fired (a throttle) runs its callback on a pool thread, which posts to the UI
                    // thread a moment later, later still on a loaded machine: wait that long before calling it idle.
                    if (clock.ElapsedMilliseconds - timerFiredAt < TimerPostMillis)
                    {
                        signal.WaitOne(10);
                        continue;
                    }
                    // A continuation may still be on its way: look once more before calling it idle.
                    if (!confirming)
                    {
                        confirming = true;
                        signal.WaitOne(20);
                        continue;
                    }
                    return true;
                }
                var wait = next.Value - Now;
                if (wait > 0)
                    Interlocked.Add(ref skipped, wait);
            }
            return false;
        }

        /// <summary>How long after a request ends its answer may still be read before the continuation is posted.</summary>
        public int AnswerMillis { get; set; } = 250;

        /// <summary>How long a timer must stay unchanged before it counts as the runtime's own.</summary>
        public int SettleMillis { get; set; } = 1500;

        /// <summary>How long after a timer fires its callback may still post to the UI thread.</summary>
        const int TimerPostMillis = 250;

        int busyBaseline = int.MaxValue;
        int lastBusy = -1;
        long busySince;
        int timerBaseline = (int)Timer.ActiveCount;
        int lastTimers = -1;
        long timerFiredAt = -TimerPostMillis;

        /// <summary>Takes the current timers as the runtime's own (called when the phone boots).</summary>
        public void ResetTimerBaseline() => timerBaseline = (int)Timer.ActiveCount;
    }
}
