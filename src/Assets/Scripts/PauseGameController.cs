using UnityEngine;
using UnityEngine.SceneManagement;

// Pause game menu panel.
public class PauseGameController : MonoBehaviour
{
    [SerializeField] private GameObject menuPanel;

    // Start is called before the first frame update
    void Start()
    {
        menuPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape only opens the menu; closing goes through HideMenu.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ShowMenu();
        }
    }

    public void ShowMenu()
    {
        // Zero timeScale freezes patient damage, the Invoke timers and fades, and bed clicks are
        // ignored.
        Time.timeScale = 0f;
        menuPanel.SetActive(true);
    }

    public void HideMenu()
    {
        Time.timeScale = 1;
        menuPanel.SetActive(false);
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
