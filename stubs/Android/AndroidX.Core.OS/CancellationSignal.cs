// Stand-in for AndroidX.Core.OS.CancellationSignal: lets the app cancel a running operation (phone stand-in).
using System;

namespace AndroidX.Core.OS
{
    public class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }

        public void Cancel() => IsCanceled = true;
    }
}
