/*
 * Manages the extra cleaning-tool toolbar. Picking a tool from it copies that tool's ActiveToolID
 * and sprite onto the main "CurrentCleaningTool" button and selects it, so the main button's
 * Cleaning component uses the picked tool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ExtraCleaningTools : MonoBehaviour
{
    public bool extraToolBarActive;
    public GameObject extraCleaningToolsToolBar;
    public GameObject currentCleaningTool;
    private GameObject selectedObject;

    // Start is called before the first frame update
    void Start()
    {
        // The main tool is found by tag at start, so it must be tagged before this runs.
        currentCleaningTool = GameObject.FindWithTag("CurrentCleaningTool");
    }

    public void OpenExtraTools()
    {
        extraToolBarActive= !extraToolBarActive;
        extraCleaningToolsToolBar.SetActive(extraToolBarActive);

    }

    public void SwapIfUnderParent()
    {
        // Reads whichever UI object the EventSystem last selected, which is the button just
        // pressed.
        selectedObject = EventSystem.current.currentSelectedGameObject;

        if (selectedObject != null)
        {
            Transform currentObjectParent = selectedObject.transform.parent;
            // Only direct children of the extra toolbar are swapped in.
            if (currentObjectParent != null && currentObjectParent.gameObject == extraCleaningToolsToolBar)
            {
                Image currentImage = selectedObject.GetComponent<Image>();
                Image targetImage = currentCleaningTool.GetComponent<Image>();
                // The tool ID is copied even when either Image is missing. The sprite swap and
                // selection happen only when both Images exist.
                currentCleaningTool.GetComponent<Cleaning>().ActiveToolID = selectedObject.GetComponent<Cleaning>().ActiveToolID;
                if (currentImage != null && targetImage != null)
                {
                    targetImage.sprite = currentImage.sprite;
                    currentCleaningTool.GetComponent<Cleaning>().CleaningToolSelected = true;
                }
            }
        }
        Debug.Log(currentCleaningTool);
    }
}
