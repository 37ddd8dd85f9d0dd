// Stand-in for the game engine's static services (not the engine itself): time, input fed by the host,
// logging to standard output, quitting and scene loading by build index.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, Space, Return, Escape, Keypad1 }

    public static class Input
    {
        public static bool anyKeyDown { get { return Host.keyDown; } }
        public static bool GetKeyDown(KeyCode key) { return Host.keyDown && Host.key == key; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDownOver != null; }
        public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float value) ? value : 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
    }

    public static class Application
    {
        public static void Quit() { Host.quitRequested = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }

        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
    }
}
