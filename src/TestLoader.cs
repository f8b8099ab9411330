/*
 * Loads a scene asynchronously by the build index passed to Load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TestLoader : MonoBehaviour
{
    public void Load(int level)
    {
        SceneManager.LoadSceneAsync(level);
    }
}
