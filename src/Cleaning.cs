/*
 * Handles a cleaning-tool button. While selected, it tints itself grey, and a left click raycasts
 * at the cursor for an object on the "Contamination" layer. ActiveToolID decides what the click
 * cleans: food bowls, poop or water bowls, matched by object name. Cleaning resets the object's
 * layer, sprite and tag so CatMovement treats it as an empty bowl again. The broom tools spawn a
 * brief visual for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cleaning : MonoBehaviour
{
    public bool CleaningToolSelected;
    public int ActiveToolID; // 0 = Broom; 1 = Poop; 2 = WaterBowl;
    private Vector3 startLinePos;

    public void CleaningToolActive()
    {
        // Only the object tagged "CurrentCleaningTool" toggles; any other instance is forced off.
        if(tag == "CurrentCleaningTool")
        {
            CleaningToolSelected = !CleaningToolSelected;
        }
        else
        {
            CleaningToolSelected = false;
        }
    }

    public IEnumerator BroomCleaning(GameObject bowl)
    {
        GameObject toSpawn = GlobalSpriteStorage.Broom;
        // The broom appears half a unit above the bowl.
        GameObject newBroom = Instantiate(toSpawn, bowl.transform.position + (Vector3.up / 2), Quaternion.identity);

        yield return new WaitForSeconds(1f); // Wait for a second before removing the broom
        Destroy(newBroom);
    }
    public IEnumerator PoopCleaning(GameObject poop)
    {
        GameObject toSpawn = GlobalSpriteStorage.BroomPoop;
        GameObject newBroom = Instantiate(toSpawn, poop.transform.position, Quaternion.identity);

        yield return new WaitForSeconds(1f); // Wait for a second before removing the broom
        Destroy(newBroom);
    }

    void Update()
    {
        if (CleaningToolSelected)
        {
            // Runs every frame, setting the grey tint while the tool is selected and white
            // otherwise.
            Image buttonImage = GetComponent<Image>();
            if (buttonImage != null)
            {
                Color darkerShade = new Color(0.5f, 0.5f, 0.5f); 
                buttonImage.color = darkerShade;
            }
        }
        else
        {
            Image buttonImage = GetComponent<Image>();
            if (buttonImage != null)
            {
                buttonImage.color = Color.white;
            }
        }
        if (Input.GetMouseButtonDown(0) && CleaningToolSelected)
        {
            Debug.Log("trigger");
            // A zero-length ray returns the collider under the cursor's world point.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

            if (hit.collider != null && hit.collider.gameObject.layer == LayerMask.NameToLayer("Contamination"))
            {
                GameObject clickedObject = hit.collider.gameObject;
                string objectName = hit.collider.gameObject.name;
                switch (ActiveToolID)
                {
                    case 0:
                        if (objectName.Contains("FoodBowl"))
                        {
                            StartCoroutine(BroomCleaning(clickedObject));
                            // Moving the bowl off the "Contamination" layer and retagging it
                            // "FoodBowl" makes it an ordinary empty bowl.
                            clickedObject.layer = LayerMask.NameToLayer("Default");
                            clickedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.emptyFoodBowl;
                            clickedObject.tag = "FoodBowl";
                        }
                        break;
                    case 1:
                        if (objectName.Contains("Poop"))
                        {
                            StartCoroutine(PoopCleaning(clickedObject));
                            Destroy(hit.collider.gameObject);
                        }
                        break;
                    case 2:
                        if (objectName.Contains("WaterBowl"))
                        {
                            clickedObject.layer = LayerMask.NameToLayer("Default");
                            clickedObject.GetComponent<SpriteRenderer>().sprite = GlobalSpriteStorage.emptyWaterBowl;
                            clickedObject.tag = "WaterBowl";
                        }
                        break;
                }


                Debug.Log("Clicked on object with 'Contamination' layer");

                // The tool is deselected after any hit on a contaminated object, even if the tool
                // did not match that object.
                CleaningToolSelected = false;
            }
        }
    }
}
