// Stand-in for UnityEngine.SceneManagement and UnityEngine.EventSystems (the Unity engine can't
// run here): scenes are built by the builders that the start registers with Host.
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads at the next frame: every object not kept on load goes, then the scene's builder
        /// runs.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.nextScene = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>
        /// The button being pressed, while its onClick runs.
        /// </summary>
        public GameObject currentSelectedGameObject;
    }
}
