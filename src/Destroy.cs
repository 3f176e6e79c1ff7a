/*
 * Removes the item bar's selected item and clears the bar's selection fields when clicked.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{    
    public GameObject selectedItem;

    public ItemBar itemBar;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnObjectClick()
    {
        Object.Destroy(itemBar.selectedItem);
        itemBar.selectedObject = null;
        itemBar.check = null;
    }
}
