/*
 * Stand-in for the Unity engine's UI, event system and scene loading, not Unity: it draws nothing.
 */
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;

        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene's objects go, and the host builds the named scene again.
        public static void LoadSceneAsync(string sceneName)
        {
            Host.roots.Clear();
            Host.loadScene(sceneName);
        }
    }
}
