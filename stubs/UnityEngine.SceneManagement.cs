// Stand-in for Unity's SceneManager: the scene is swapped at the end of the current frame by the builder the host registers (Engine.sceneBuilder).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
