// Stand-in for the game engine: scene loading by name, done by the engine at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveSceneName }; }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
