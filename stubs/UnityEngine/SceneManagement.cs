// Stand-in for the Unity engine: the build list and scene loads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>Filled by the host: each scene's name and the code that creates its objects, by build index.</summary>
        public static readonly List<(string name, Action create)> buildList = new List<(string name, Action create)>();
        /// <summary>Where objects kept by DontDestroyOnLoad stand.</summary>
        internal static readonly Scene kept = new Scene { buildIndex = -1, name = "DontDestroyOnLoad" };
        static Scene active;
        static int requested = -1;

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < buildList.Count) requested = sceneBuildIndex;
            else Console.WriteLine($"Scene with build index {sceneBuildIndex} couldn't be loaded: it is not in the build list.");
        }

        public static void LoadScene(string sceneName)
        {
            int index = buildList.FindIndex(s => s.name == sceneName);
            if (index >= 0) requested = index;
            else Console.WriteLine($"Scene '{sceneName}' couldn't be loaded: it is not in the build list.");
        }

        /// <summary>Destroys every object that is not kept, with its colliders and coroutines, then creates the requested scene's.</summary>
        internal static void LoadRequested()
        {
            if (requested < 0) return;
            foreach (GameObject o in GameObject.all.Where(o => o.scene.buildIndex != kept.buildIndex).ToList())
            {
                o.destroyed = true;
                GameObject.all.Remove(o);
            }
            active = new Scene { buildIndex = requested, name = buildList[requested].name };
            requested = -1;
            buildList[active.buildIndex].create();
        }
    }
}
