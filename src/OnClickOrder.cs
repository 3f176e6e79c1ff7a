/*
 * Hands a button click on to Switch, which decides whether to drop or repeat the current item bar
 * selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//When in level section bowl is placed, pressing switch will allow player to select different object for another section
//Pressing shop will bring back original object, and allow for reselection
 public class OnClickOrder : MonoBehaviour
{
    public ItemBar itemBar;
    public Switch switchs;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The selected UI element is read inside Switch, so this must run from the button's own click
    /// event.
    /// </summary>
    public void ClickOrder(){
         switchs.OnObjectClick();
    }
  

   
}
