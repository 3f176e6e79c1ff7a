/*
 * Handles a click on an item bar button. If it is a different button from the one that spawned the
 * held item, the held item is dropped and destroyed so that ItemBar spawns the new one on its next
 * step. If it is the same button, ItemBar handles the click at once, using a fresh cursor raycast.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//Used when a player would like to select a different item in the item bar from the previous
public class Switch : MonoBehaviour
{
    public ItemBar itemBar;
    public GameObject holder;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnObjectClick(){

        // Reads the button the EventSystem has just selected.
        holder = EventSystem.current.currentSelectedGameObject;
        
        //If the new game object is not the same as the previous in the item bar, sets the other to null (meaning the item will not move) 
        if(holder != itemBar.check){
          itemBar.selectedObject = null;
          itemBar.check = null;
          Debug.Log(itemBar.selectedItem + "SWITCH");
          // With selectedObject and check both null, ItemBar's next step spawns the newly selected
          // button's item.
          Destroy(itemBar.selectedItem);
        }else{ //If the new game object is the same, the item bar handles the click again at the current mouse position
          Debug.Log("SWITCHELSE");
          Vector2 raycastOrigin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
          RaycastHit2D hit = Physics2D.Raycast(raycastOrigin, Vector2.zero);
          // Uses the same point test as ItemBar's own step, so the held item moves or places
          // exactly as it would there.
          itemBar.OnObjectClick(hit, raycastOrigin);
          
        }


    }
}
