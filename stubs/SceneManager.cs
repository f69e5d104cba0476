// Stand-in for the Unity engine: scene loading, carried out by Engine at the end of the frame. Not the real engine.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.PendingScene = sceneBuildIndex;
    }
}
