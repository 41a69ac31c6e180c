using UnityEngine.SceneManagement;

namespace Lobby
{
    /// <summary>
    /// Loads scenes by name for the lobby's objects.
    /// </summary>
    public static class LoadingSceneHelper
    {
        public static void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
