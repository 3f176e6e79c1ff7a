/*
 * Freezes time and shows the win screen once every cat is fed and everything is clean. It freezes
 * time and shows the lose screen when Lose is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinOrLose : MonoBehaviour
{
    public CatCountAndSpawner catCount;
    public CleanlinessBar cleaninessBar;
    public GameObject GameWinScreen;
    public GameObject GameLoseScreen;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //If all cats spawned have been fed, and all contamination cleared, win condition occurs
        if(catCount.catsHaveBeenFed && cleaninessBar.everythingIsClean){
        
            
            // Update still runs at time scale 0, so once won these two lines repeat every frame.
            Time.timeScale = 0;
            GameWinScreen.SetActive(true);
       
        }
    }
    
    //If time is up and level has not been won, lose condition occurs
    public void Lose(){
       
        // Does not check whether the win screen is already showing.
        Time.timeScale = 0;
        GameLoseScreen.SetActive(true);
    }
}
