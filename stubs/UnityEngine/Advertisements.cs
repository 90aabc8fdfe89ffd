// Stand-in for Unity's ad service: no ad is shown. A frame after Show, each listener hears
// Finished where Initialize has run, Failed where it has not.
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsReady(string placementId);
        void OnUnityAdsDidError(string message);
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static void AddListener(IUnityAdsListener listener)
        {
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public static void RemoveListener(IUnityAdsListener listener)
        {
            listeners.Remove(listener);
        }

        public static void Show(string placementId)
        {
            ShowResult result = initialized ? ShowResult.Finished : ShowResult.Failed;
            Engine.nextFrame.Add(() =>
            {
                foreach (IUnityAdsListener listener in listeners.ToArray())
                {
                    Engine.Guard(() => listener.OnUnityAdsDidFinish(placementId, result));
                }
            });
        }

        internal static void Reset()
        {
            listeners.Clear();
            initialized = false;
        }
    }
}
