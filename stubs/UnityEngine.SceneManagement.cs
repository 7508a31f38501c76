// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a load happens at the end of the
// frame, through the scene builder that the host gives Engine.Reset.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}
