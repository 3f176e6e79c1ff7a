/*
 * Base class that gives menus a serialized list of menu objects. MenusAlreadyActive only checks
 * whether that list has entries, not whether those objects are active.
 */
using System.Collections.Generic;
using UnityEngine;

//Parent class of pause menu, helper that makes sure menus don't pop up on top of each other

public abstract class PauseSystem : MonoBehaviour {

    //Stores list of pausemenu and other menus if added in the future
    public List<GameObject> listofActiveMenus; 

    //checks if its greater than zero meaning there is atleast one menu running
    public bool MenusAlreadyActive() {

        // True for one or more entries; an empty list gives false.
        return listofActiveMenus.Count>0;
    }

}
