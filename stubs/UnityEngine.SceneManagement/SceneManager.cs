// Stand-in for Unity (UnityEngine.SceneManagement): scenes are built by the builders that the player
// registered with Engine.RegisterScene. LoadScene completes at the start of the next frame;
// LoadSceneAsync holds progress at 0.9 while allowSceneActivation is false.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestSceneAsync(sceneName);
    }
}
