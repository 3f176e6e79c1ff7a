/*
 * Handles the UI buttons: tutorial toggle, level loading, quitting, retrying and returning to the
 * menu. It extends PauseSystem and uses that class's listofActiveMenus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Button : PauseSystem
{
    public bool TutorialActive;
    public bool IsHomeScreen;
    public GameObject Tutorial;
    void Start()
    {
        // In a level scene TutorialActive starts false, so this toggle opens the tutorial and
        // pauses play on load.
        if(!IsHomeScreen)
        {
            ToggleTutorial();
        }
    }
    public void ToggleTutorial()
    {
        // Pauses through the global Time.timeScale, which carries over between scene loads. Each
        // loading method therefore sets it back to 1 first.
        TutorialActive = !TutorialActive;
        Tutorial.SetActive(TutorialActive);

        if (TutorialActive)
        {
            Time.timeScale = 0f;
            // Registers this button's object with the inherited active-menu list while the
            // tutorial is showing.
            listofActiveMenus.Add(gameObject);
        }
        else
        {
            Time.timeScale = 1f;
        }
    }

    public void ToGameLevel(int levelID)
    {
        Debug.Log("Button Pressed");
        Time.timeScale = 1f;
        // Only IDs 0 and 1 map to scenes; for example, ToGameLevel(1) loads "Level2". Any other ID
        // is logged and nothing loads.
        switch (levelID)
        {
            case 0:
                SceneManager.LoadScene("Level1");
                break;
            case 1:
                SceneManager.LoadScene("Level2");
                break;
            default:
                Debug.LogError("Unknown level ID: " + levelID);
                break;
        }
    }
    public void Quit()
    {
        Application.Quit();
    }

    public void Retry()
    {
        // Reset the time scale to normal speed
        Time.timeScale = 1f;

        // Reload the current scene
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void BackToMenu()
    {
        // Reset the time scale to normal speed
        Time.timeScale = 1f;

        // Load the main menu scene
        SceneManager.LoadScene("MainMenu");
    }
}
