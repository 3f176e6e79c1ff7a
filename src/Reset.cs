/*
 * Pressing R reloads the level that was active when this object started, after setting time back
 * to normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Used as a quick shortcut for restarting game; Available in Pause and Win/Lose screens
public class Reset : MonoBehaviour
{
    Scene currentScene;

    void Start()
    {
        // Captured once, and only its name is used to reload.
        currentScene = SceneManager.GetActiveScene();
    }

    void Update()
    {
        //press key to reset scene
        if (Input.GetKeyDown(KeyCode.R))
        {
            ResetLevel();
        }
    }

    //restarts level
     void ResetLevel()
    {
        //restart timer
        Time.timeScale = 1;
        SceneManager.LoadScene(currentScene.name);
    }
}
