// Stand-in for the Unity engine's UI, TextMeshPro and scene packages: the components keep what they show.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);

        public override string ToString() => "sprite " + sprite?.name + ", colour " + color;
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = new Color(1, 1, 1);

        public override string ToString() => "text \"" + text + "\", colour " + color;
    }
}

namespace UnityEngine.SceneManagement
{
    // Destroys the scene's objects but those kept by DontDestroyOnLoad, then has the host build the scene.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            PlayerLoop.LoadScene(sceneBuildIndex);
        }
    }
}

namespace BitBenderGames
{
    // Stand-in for the bought touch-camera package: only its menu flag.
    public class TouchInputController : UnityEngine.MonoBehaviour
    {
        public static bool isInMenu;
    }
}
