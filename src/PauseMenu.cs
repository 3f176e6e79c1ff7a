/*
 * Opens and closes the pause panel with Escape or a button and freezes time while it is open. It
 * also offers quitting, returning to the main menu and reloading the level, each with time set
 * back to normal first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : PauseSystem
{
    public GameObject pauseMenu;

    private void Update()
    {
 
        if (Input.GetKeyDown(KeyCode.Escape))
            Toggle();
    }

    public void Toggle()
    {
        //Shows or hides pause menu based on the pauseMenu state
        pauseMenu.SetActive(!pauseMenu.activeSelf);

        //Called to determine the status of the pausemenu; it is currently running or not
        if(MenusAlreadyActive())
        {
          //Timer stops so user can setup game without fear of fighting
           if (pauseMenu.activeSelf) 
               Time.timeScale = 0f;
           else 
               Time.timeScale = 1f;

        }

    }

    public void ExitGame(){
    	//debug feature
        Debug.Log("Game quit");
        //quits the application if user decides they don't want to play anymore, void on webgl
        Application.Quit();
    }

    public void ReturnToMain(){
        //Timer starts important so that game is smooth and runs at the same pace as before pausing
        Time.timeScale = 1;
        //Goes back to the Main Menu
        SceneManager.LoadScene("MainMenu");
    }

    public void RetryGame(){
        //Timer starts again
        Time.timeScale = 1;
        //Resets the game from the start and restarts the timer, the game is smooth same as it was as before pausing
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    
   
}
