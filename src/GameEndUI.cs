/*
 * Button handlers for the end screens. Each sets time back to normal speed before loading a scene
 * by name, because the end screens freeze time and the time scale carries over into the loaded
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//Options to select from to restart game, go home, or continue to new level
	public class GameEndUI : MonoBehaviour
	{
		/// <summary>
		/// Overwritten in Start with the active scene's name, so only nextLevel and homePage need
		/// setting.
		/// </summary>
		public string currentLevel = "";
		public string nextLevel = "";
		public string homePage = "";
		void Start()
		{
        currentLevel = SceneManager.GetActiveScene().name;
		}

   
    	/// <summary>
    	/// Reloads the scene this screen belongs to.
    	/// </summary>
    	public void Restart()
		{
			//sets time back to normal after game is won/lost to new game
			Time.timeScale = 1;

			//reloads the current scene
			SceneManager.LoadScene(currentLevel);
		}

		public void Continue()
		{

			//sets time back to normal after game is won/lost to new game
			Time.timeScale = 1;
            
			//goes to next scene
			SceneManager.LoadScene(nextLevel);
		}

		public void Home()
		{	
            //sets time back to normal after game is won/lost to new game
			Time.timeScale = 1;

			//goes back home
			SceneManager.LoadScene(homePage);
		}
	}
