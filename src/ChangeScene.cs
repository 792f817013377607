/*
 * Loads a scene by the configured name, reloads the active scene, or loads the build index one
 * past the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    [SerializeField] private string sceneName = "";

    public void ChangeToScene()
    {
        SceneManager.LoadScene(sceneName);
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ChangeToNextScene()
    {
        // From build index 2 this loads index 3.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
