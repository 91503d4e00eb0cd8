// Stand-in machinery: counts HTTP requests in flight through System.Net.Http's DiagnosticListener (phone stand-in).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// Listens to "HttpHandlerDiagnosticListener": System.Net.Http.HttpRequestOut.Start adds one request in flight,
    /// System.Net.Http.HttpRequestOut.Stop takes it away.
    /// </summary>
    public static class HttpTracker
    {
        static int inFlight;
        static int started;
        static IDisposable allSubscription;

        public static int InFlight => Volatile.Read(ref inFlight);

        static long lastStop;

        /// <summary>
        /// Milliseconds since the last request ended: its answer is still read and turned into objects off the UI
        /// thread (ConfigureAwait(false)) before the continuation is posted.
        /// </summary>
        public static double MillisSinceLastStop => Stopwatch.GetElapsedTime(Volatile.Read(ref lastStop)).TotalMilliseconds;

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 1)
                return;
            allSubscription = DiagnosticListener.AllListeners.Subscribe(new Observer<DiagnosticListener>(listener =>
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(new Observer<KeyValuePair<string, object>>(OnEvent), name => name.StartsWith("System.Net.Http.HttpRequestOut", StringComparison.Ordinal));
            }));
        }

        static void OnEvent(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
            {
                Volatile.Write(ref lastStop, Stopwatch.GetTimestamp());
                Interlocked.Decrement(ref inFlight);
            }
        }

        sealed class Observer<T> : IObserver<T>
        {
            readonly Action<T> onNext;

            public Observer(Action<T> onNext)
            {
                this.onNext = onNext;
            }

            public void OnCompleted()
            {
            }

            public void OnError(Exception error)
            {
            }

            public void OnNext(T value) => onNext(value);
        }
    }
}
