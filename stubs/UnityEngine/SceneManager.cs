// Stand-in for Unity's engine: scenes. The host builds a scene's objects in sceneLoaded.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        static AsyncOperation loading;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            // Before any load this returns a Scene whose name is null, while Unity always has an
            // active scene with a name.
            return active;
        }

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        /// <summary>
        /// The operation's progress climbs to 0.9 over three frames; the frame after, the scene
        /// loads and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            loading = new AsyncOperation { scene = sceneName };
            return loading;
        }

        internal static void EndOfFrame()
        {
            if (loading != null && loading.progress >= 0.9f)
            {
                pending = loading.scene;
                loading.progress = 1f;
                loading.done = true;
                loading = null;
            }
            else if (loading != null)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            if (pending == null)
            {
                return;
            }
            active = new Scene { name = pending };
            pending = null;
            foreach (GameObject gameObject in Engine.objects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.keep)
                {
                    gameObject.Destroy();
                }
            }
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            loading = null;
        }
    }
}
