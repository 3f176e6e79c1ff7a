/*
 * Pages through TutorialImages in TutorialDisplay using an index. Back and Next are button
 * handlers, and Update hides whichever button would step past either end.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NavigateTutorial : MonoBehaviour
{   
    [Header("Visual tutorial")]
    public Sprite[] TutorialImages;
    public Image TutorialDisplay;

    [Header("Navigation")]
    public GameObject BackButton;

    [Header("Navigation")]
    public GameObject NextButton;

    private int index;
    private int maxIndex;
    // Start is called before the first frame update
    void Start()
    {
      index = 0;
      // For example, 4 images give maxIndex 3; with a single image both buttons stay hidden.
      maxIndex = TutorialImages.Length - 1;   
    }

    // Update is called once per frame
    void Update()
    {
      
      // Reapplied every frame, so the buttons always match the current index.
      if(index == 0){
        BackButton.SetActive(false);

      }else{
        BackButton.SetActive(true);
      }

      if(index == maxIndex){
        NextButton.SetActive(false);
      }else{
        NextButton.SetActive(true);
      }
      
     
    }

    //Goes back to previous image on tutorial
    public void Back(){
       if(index == 0){
         return;
       }else {
         index -= 1;
         // Start resets the index but sets no sprite, so the page shown first is whatever
         // TutorialDisplay already holds.
         TutorialDisplay.sprite = TutorialImages[index];
         
       }
    }

    //Goes next image on tutorial
    public void Next(){
      
      if(index == maxIndex){
        return;
      }else{
         index += 1;
         TutorialDisplay.sprite = TutorialImages[index];
      }
    }




}
