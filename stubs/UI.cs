// Stand-in for the Unity engine's UI, scene and event-system parts and for TextMeshPro: data only, nothing drawn.
using System;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    // A UI button: pressing it (Engine.PressButton) selects it and runs its click handlers.
    public class Button : Behaviour
    {
        public Action onClick;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.ActiveScene };
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current => Engine.ActiveObjects().Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null && e.enabled);
        public GameObject currentSelectedGameObject { get; internal set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}
