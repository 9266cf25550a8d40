/*
 * Exposes a public method that loads a scene by name through Unity's SceneManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts
{
    class BSceneManager : MonoBehaviour
    {
        public void GotoScene(string strSceneName)
        {
            SceneManager.LoadScene(strSceneName);
        }
    }
}
