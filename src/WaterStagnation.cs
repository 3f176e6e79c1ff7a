/*
 * Turns a filled water bowl stale. While the bowl is tagged filledWaterBowls by ItemBar, a timer
 * counts up. Once it reaches timeUntilStagnation, the bowl moves to the Contamination layer and
 * shows the stale water sprite.
 */
using UnityEngine;

//Changes the water sprites when water is added to the bowl for a long time
//Contamination has to be removed from the area, this script handles the filled bowl whether it is with fresh or contaminated water
public class WaterStagnation : MonoBehaviour
{
    //Initialize variables
    public float timeUntilStagnation;
    private float timer;

    // Update is called once per frame, and then
    //needs to be on the layer that can be clicked for the mouse cursor to detect it 
    void Update()
    {
        //if current water bowl tag is filledWaterBowls
        if(tag == "filledWaterBowls"){
          
            timer += Time.deltaTime;
            
            if(timer>=timeUntilStagnation){//has enough time of water stagnation has passed
                // The tag stays the same, so the count restarts and the same layer and sprite are
                // applied again after every further interval.
                timer = 0;
                //change the color of the water from transparent blue to murky brownish
                SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
                gameObject.layer = LayerMask.NameToLayer("Contamination");
                spriteRenderer.sprite = GlobalSpriteStorage.stagnentWaterBowl;
            }

        }else{//timer resets if tag changes
            // Any other tag zeroes the count, so a bowl that is filled again starts a fresh count.
            timer=0;
        }

    }
}
