/*
 * Publishes inspector-assigned bowl sprites, the berserk cat sprite and the broom prefabs through
 * static fields. BeserkCat, CatMovement and Cleaning read these without holding a reference.
 */
using UnityEngine;

public class GlobalSpriteStorage : MonoBehaviour
{
    public static Sprite emptyFoodBowl;
    public static Sprite emptyWaterBowl;
    public static Sprite fullFoodBowl;
    public static Sprite fullWaterBowl;
    public static Sprite halfEmptyWaterBowl;
    public static Sprite contaminatedFoodBowl;
    public static Sprite stagnentWaterBowl;
    public static Sprite beserkingCat;
    public static GameObject Broom;
    public static GameObject BroomPoop;
    public Sprite FoodBowl;
    public Sprite WaterBowl;
    public Sprite filledFoodBowl;
    public Sprite filledWaterBowl;
    public Sprite HalfWaterBowl;
    public Sprite contaminatedPublicFoodBowl;
    public Sprite stagnentWater;
    public Sprite beserkCat;
    public GameObject broomItem;
    public GameObject broomPoopItem;

    /// <summary>
    /// The statics stay null until this Start runs. If more than one instance exists, the last
    /// Start to run sets the values.
    /// </summary>
    void Start()
    {
        emptyFoodBowl = FoodBowl;
        emptyWaterBowl = WaterBowl;
        contaminatedFoodBowl = contaminatedPublicFoodBowl;
        stagnentWaterBowl = stagnentWater;
        fullFoodBowl = filledFoodBowl;
        fullWaterBowl = filledWaterBowl;
        Broom = broomItem;
        BroomPoop = broomPoopItem;
        beserkingCat = beserkCat;
        halfEmptyWaterBowl = HalfWaterBowl;
    }

}
