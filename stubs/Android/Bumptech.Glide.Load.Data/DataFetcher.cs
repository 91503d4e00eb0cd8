// Stand-in for Glide's Bumptech.Glide.Load.Data: the data fetcher contract (phone stand-in).
using Android.Runtime;
using Java.Lang;

namespace Bumptech.Glide.Load.Data
{
    /// <summary>Fetches the data of one load and reports it through the callback.</summary>
    public interface IDataFetcher : IJavaObject
    {
        Class DataClass { get; }
        DataSource DataSource { get; }
        void LoadData(Priority priority, IDataFetcherDataCallback callback);
        void Cancel();
        void Cleanup();
    }

    public interface IDataFetcherDataCallback : IJavaObject
    {
        void OnDataReady(Java.Lang.Object data);
        void OnLoadFailed(Java.Lang.Exception e);
    }
}
