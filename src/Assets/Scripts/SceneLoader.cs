using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene loader - used for main menu.
/// </summary>
public class SceneLoader : MonoBehaviour
{
    /// <summary>
    /// Load scene.
    /// </summary>
    /// <param name="sceneName">Scene name.</param>
    public void LoadScene(string sceneName)
    {
        // sceneName must be a scene added to the build, or nothing loads.
        SceneManager.LoadScene(sceneName);
    }
    
    /// <summary>
    /// Exit game.
    /// </summary>
    public void ExitGame()
    {
        // Has no effect when running in the Editor.
        Application.Quit();
    }
}
