using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CleanlinessBar : MonoBehaviour
{
    public LayerMask contaminationLayer;
    public Image cleanlinessImage;
    public float reductionAmount = 0.3f;
    public float recoveryAmount = 0.3f; // Amount of cleanliness to recover per object that is no longer on the contamination layer.
    public bool everythingIsClean;

    public List<Collider2D> processedObjects = new List<Collider2D>();
    private int reductions, recoveries; // counted apart from the bar, whose clamping would lose drops
    private void Start()
    {
        if (cleanlinessImage == null)
        {
            Debug.LogError("CleanlinessBar script requires an Image component.");
            return;
        }
    }

    void Update()
    {
        // Find all Collider2D components overlapping this object.
        Collider2D[] overlappingObjects = Physics2D.OverlapCircleAll(transform.position, float.MaxValue, contaminationLayer);

        // Check each overlapping object for the contamination layer.
        foreach (Collider2D obj in overlappingObjects)
        {
            // Check if the object is not null and has not been processed yet.
            if (obj != null && !processedObjects.Contains(obj))
            {
                // Add the object to the processed list to prevent multiple decreases in cleanliness for the same object.
                processedObjects.Add(obj);

                // Check if the overlapping object is on the contamination layer.
                if (IsObjectOnContaminationLayer(obj))
                {
                    // The object has entered the contamination layer, decrease the fill amount.
                    ReduceFillAmount();
                }
            }
        }

        // Check for objects that have been processed previously but are no longer on the contamination layer.
        for (int i = processedObjects.Count - 1; i >= 0; i--)
        {
            if (processedObjects[i] == null || !IsObjectOnContaminationLayer(processedObjects[i]))
            {
                // The object has either been destroyed or moved away from the contamination layer, remove it from the processed list.
                processedObjects.RemoveAt(i);

                // Recover cleanliness for the object that is no longer on the contamination layer.
                RecoverCleanliness();
            }
        }

        if (cleanlinessImage.fillAmount < 1f)
        {
            everythingIsClean = false;
            return;
        }
        everythingIsClean = true;
    }

    void ReduceFillAmount()
    {
        reductions++;
        cleanlinessImage.fillAmount = Mathf.Max(0f, 1f - (reductions * reductionAmount - recoveries * recoveryAmount));
    }

    void RecoverCleanliness()
    {
        recoveries++;
        cleanlinessImage.fillAmount = Mathf.Min(1f, 1f - (reductions * reductionAmount - recoveries * recoveryAmount));
    }

    bool IsObjectOnContaminationLayer(Collider2D obj)
    {
        return ((contaminationLayer.value & (1 << obj.gameObject.layer)) != 0);
    }
}
