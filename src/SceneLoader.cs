/*
 * Static wrappers over Unity's scene loading and quitting, callable without an instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PelsaDex.UndercoverID
{
    public class SceneLoader
    {
        public static void LoadSceneStatic(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }

        public static void ExitApplicationStatic()
        {
            Application.Quit();
        }
    }
}
