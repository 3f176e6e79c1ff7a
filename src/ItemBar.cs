/*
 * Drives dragging items from the item bar onto bowls. Every physics step it turns the mouse into a
 * world point, point-tests it against 2D colliders and passes the hit to OnObjectClick. With
 * nothing held, the UI button currently selected in the EventSystem decides which prefab spawns at
 * the cursor. That button is remembered in check so the same selection does not spawn twice. While
 * an item is held it follows the cursor, and a left click either fills a matching bowl and sends
 * cats to it, or throws the item away. Switch reads and clears selectedObject, check and
 * selectedItem to change or repeat a selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

//This script handles spawning and detecting clicks within objects inside the item bar


public class ItemBar : MonoBehaviour
{
   //Different objects that are to be selected and moved from item bar to the level based on selection
    public GameObject bowl;
    public GameObject water;
    public GameObject waterbottle;
    public GameObject foodbag;
    /// <summary>
    /// The UI button that started the current drag; non-null, with selectedItem set, means an item
    /// is held.
    /// </summary>
    public GameObject selectedObject; 
    /// <summary>
    /// The button that last spawned an item; compared with the current selection to avoid
    /// respawning.
    /// </summary>
    public GameObject check;  //used a reference but not actual game object, for switching purposes
    /// <summary>
    /// The spawned world object that follows the cursor; null while a placed one bounces.
    /// </summary>
    public GameObject selectedItem;
    public string hold;
    public GameObject childObjects;
    public GameObject listOfCats;

    //checks if player has placed cat on level 
    public bool placed;
    //checks is cat has been grabbed from item bar
    public bool clicked;
    

    void Start()
    {
       
    }

    //Implementation of normal cursor and mouse click methods
    void FixedUpdate()
    {   
        // A zero-length raycast acts as a point test, returning the collider under the cursor.
        Vector2 raycastOrigin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(raycastOrigin, Vector2.zero);
        OnObjectClick(hit, raycastOrigin);

    }

    //Plays the object in selected in the item bar bounce animation when selected item is placed on the level section
    public IEnumerator PlayAnim(GameObject placedItem){
        
        //used to bounce during the process of removal from selecteditem to placement on the level
         placedItem.transform.position += Vector3.up/2;
          
        //plays the bounce animation
        placedItem.GetComponent<Animator>().SetBool("AnimActive", true);

        // The item bounces for 1.5 s before it is removed; only then is the selection cleared.
        yield return new WaitForSeconds(1.5f);

        Destroy(placedItem);
        // An item spawned and held meanwhile keeps its selection.
        if (selectedItem != null) yield break;
        // Clearing selectedObject and check sends the next step back to the spawning branch.
        selectedObject = null;
        check = null;
        clicked = false;
          

    }

    //Checks if the user clicks on some item on the item bar of the level they are playing on; sets selected object and check with its reference
    //Invokes the item in the position on the level, once clicked again in the level screen, object is set to white again
    //Handles same object being selected in the bar and placing it on many objects if requested by the user

     
    public void OnObjectClick(RaycastHit2D hit, Vector2 raycastOrigin)
    {
        // Check if an object is already selected
        if (selectedObject != null && selectedItem != null)
        {   
            //Selected item moves with the position of mouse cursor
            selectedItem.transform.position = raycastOrigin;
        
          if (Input.GetMouseButtonDown(0)) // 0 represents the left mouse button
          {   

                // The tag tested is the UI button's, not the spawned item's; a Food button only
                // fills objects tagged FoodBowl.
                if(selectedObject.tag == "Food"){     
            
                    if(hit.collider != null && hit.collider.gameObject.tag == "FoodBowl" ){
                    
                        GameObject currentObj = hit.collider.gameObject;

                        if(hit.collider.gameObject.tag == "FoodBowl"){
                        
                            StartCoroutine(PlayAnim(selectedItem));
                            selectedItem = null;
                            //changes sprite to indicate item has been placed and tag to filleBowls so the cats know food is placed, not empty bowl anymore
                            currentObj.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullFoodBowl;
                            // Retagging also means a later food drop on this bowl no longer
                            // matches FoodBowl and falls into the discard branch.
                            currentObj.tag = "filledFoodBowls";
                        
                            //Invokes cats to come eat
                            GetCatsToCome();
                        }
                    }else{ //destroy selected item if not placed on the correct spawn location
                        // A click anywhere else discards the held item; clicked is left unchanged
                        // here.
                        Destroy(selectedItem);
                        selectedObject = null;
                        check = null;

                   }
                } else if(selectedObject.tag == "Water"){

                    if(hit.collider != null && hit.collider.gameObject.tag == "WaterBowl" ){
                        
                        GameObject currentObj = hit.collider.gameObject;

                        if(hit.collider.gameObject.tag == "WaterBowl"){
                            //destroys the item brought from item bar and starts the animation, so the process could appear more smooth
                            StartCoroutine(PlayAnim(selectedItem));
                            selectedItem = null;
                            //changes sprite to indicate item has been placed and tag to filleBowls so the cats know water is placed, not empty bowl anymore
                            currentObj.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.fullWaterBowl;
                            // WaterStagnation starts counting toward stale water once it sees this
                            // tag.
                            currentObj.tag = "filledWaterBowls";
                            //Invokes cats to come drink
                            GetCatsToCome();
                        }
                    }else{//destroy selected item if not placed on the correct spawn location
                        Destroy(selectedItem);
                        selectedObject = null;
                        check = null;

                    }

                }else{
                    //clear the selection for any other item
                    selectedObject = null;
                    check = null;
                    clicked = false;
                  
               }

               
              
          }

       
       }else {
           //If the game object selected is the same bowl as prvious (switch topics from food to water to food), keep the reference but item not invoked so two items can't show up on level screen when clicked
           //If level section is clicked again, set the item back to white
            selectedObject = EventSystem.current.currentSelectedGameObject;
            if(selectedObject != null)
            {
              // After a drop, check is null while the same button is still selected, so a fresh
              // item spawns and one button can fill several bowls in a row.
              if(selectedObject != check){//check to see if game object returns back to full; never been clicked

                if(selectedObject.tag == "WaterBowlUI"){
                
                    selectedItem = Instantiate(water, raycastOrigin, Quaternion.identity);
                    check = EventSystem.current.currentSelectedGameObject; 
                    clicked = false;

            

              }else if(selectedObject.tag =="CatBowlUI"){
                
                    selectedItem = Instantiate(bowl, raycastOrigin, Quaternion.identity);
                    check = EventSystem.current.currentSelectedGameObject;
                    clicked = false;

               

              } else if(selectedObject.tag == "Food"){
                 
                    selectedItem = Instantiate(foodbag, raycastOrigin, Quaternion.identity);
                    // The held item's collider is turned off so the cursor raycast reaches the
                    // bowl underneath instead of the item itself.
                    selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                    check = EventSystem.current.currentSelectedGameObject;
                    clicked = false;

               

              }else if(selectedObject.tag == "Water"){
                 
                    selectedItem = Instantiate(waterbottle, raycastOrigin, Quaternion.identity);
                    selectedItem.GetComponent<BoxCollider2D>().enabled = false;
                    check = EventSystem.current.currentSelectedGameObject;
                    clicked = false;

            

              }else {
                // An untagged or unknown selection is ignored so the holding branch is not
                // entered.
                selectedObject = null;
              }
            }
          
            
            
            }
            
       }
    
        
    }
   

    //After food or water is placed, cats that are happy come to eat food or drink water
    private void GetCatsToCome(){
       
         // GetComponentsInChildren includes listOfCats itself and all nested descendants; the
         // parent is skipped below, and descendants without CatMovement are skipped by the null
         // check.
         foreach (Transform child in listOfCats.GetComponentsInChildren<Transform>())
         {
               if(child.gameObject == listOfCats){
               //Don't do anything
               }else{
                 
                 
                 CatMovement catMovement = child.gameObject.GetComponent<CatMovement>();
                 HungerAndThirst hungerAndThirst = child.gameObject.GetComponent<HungerAndThirst>();
                 BeserkCat beserkCat = child.gameObject.GetComponent<BeserkCat>();


                  //angry cats cannot be invoked, quantity of items are not limited
                  //Cats eat if bowl/water reference is not null and cat is not already eating or drinking and cat has not secured a destination
                if(catMovement != null){
                   if(catMovement.destination != null){
                     Debug.Log(catMovement.LocationSecured.ToString() + " " + catMovement.destination.gameObject.name);
                   }
                 
                

                   if(!hungerAndThirst.ConsumingFood && !hungerAndThirst.ConsumingWater ){
                        // A cat that is not eating or drinking is sent to choose a destination
                        // when it has no secured location, or when its secured destination is
                        // named StandInFoodBowl or StandInWaterBowl.
                        if(catMovement.LocationSecured == false  || (catMovement.LocationSecured == true && catMovement.destination.gameObject.name =="StandInFoodBowl") 
                           || (catMovement.LocationSecured == true && catMovement.destination.gameObject.name =="StandInWaterBowl")){
                              
                              catMovement.ChooseDestination();
                        }
                   }
                }
               }
               
		    }

       

    }
}
