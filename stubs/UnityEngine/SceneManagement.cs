// Stand-in for the engine's scene manager: the host builds each scene in code through sceneLoader.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Set by the host: builds the named scene once the old one is gone.
        public static Action<string> sceneLoader;
        internal static string pending;
        internal static string active = "";

        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };
    }
}
