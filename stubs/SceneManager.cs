// Stand-in of Unity's scene loading, not the engine's: it holds no scenes; whoever starts the
// game registers a builder for each scene name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Stand-in only: builds the objects of the scene of that name.
        /// </summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static AsyncOperation loading;
        static string loadingName;

        /// <summary>
        /// Progress rises over the frames up to 0.9; once activation is allowed, the next frame
        /// replaces the scene and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            loadingName = sceneName;
            return loading = new AsyncOperation();
        }

        internal static void update()
        {
            if (loading == null) return;
            if (loading.progress < 0.9f)
            {
                loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
            }
            else if (loading.allowSceneActivation)
            {
                AsyncOperation done = loading;
                unload();
                builders[loadingName]();
                done.isDone = true;
            }
        }

        internal static void unload()
        {
            loading = null;
            foreach (GameObject obj in GameObject.scene.ToList()) obj.destroy();
        }
    }
}
