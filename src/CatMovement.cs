/*
 * Drives one cat through its visit: eat at a filled food bowl, drink at a filled water bowl, then
 * leave through the exit. ChooseDestination picks the next target from tags and layers.
 * FixedUpdate lerps toward it while LocationSecured is true. On arrival, in FixedUpdate or
 * OnTriggerStay2D, the cat claims the bowl by retagging it, snaps beside it and runs Feed or
 * Drink. Each of those ends by calling ChooseDestination. Bowl state is shared with other cats and
 * with Cleaning through tags ("filledFoodBowls", "FoodBowl", and the water equivalents) and layers
 * ("Default", "selected", "Contamination").
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatMovement : MonoBehaviour
{
    [Header("Satisfied conditions")]
    public bool hasCatAte;
    public bool hasCatDrank;

    [Header("Where to go and how")]
    public Transform destination;
    public GameObject[] filledFoodBowls; 
    public GameObject[] filledWaterBowls;
    public Transform exit;
    /// <summary>
    /// True while the cat is travelling to destination. FixedUpdate moves the cat only while it is
    /// set, and BeserkCat also reads it.
    /// </summary>
    public bool LocationSecured;
    public float speed;
    private Vector3 direction;

    [Header("Contamination")]
    public GameObject contamination; 
    public bool pooped = false;
    [SerializeField]
    private int poopCount = 0, maxPoopCount = 1;
    private float timer;
    public float randomInterval = 2;
    public int Odds;
    /// <summary>
    /// Set by any trigger stay and cleared by any trigger exit. While it is true, no new
    /// contamination is dropped.
    /// </summary>
    private bool Overlapping;

    [Header("Misc")]
    public BeserkCat beserkCat;
    public HungerAndThirst hungerAndthirst;
    public Animator catAnimator;

    void Start()
    {
        // Cats spawned right of the world origin start mirrored.
        if (this.transform.position.x > 0)
        {
            var scale = transform.localScale;
            scale.x *= -1;
            transform.localScale= scale;
        }
        // Looks the exit up by object name, since a spawned instance has no scene references. If
        // no "CatExit" object exists, exit keeps its inspector value.
        GameObject exitObject = GameObject.Find("CatExit");
        if (exitObject != null)
        {
            exit = exitObject.transform;
        }
        ChooseDestination();
    }
    void FixedUpdate()
    {
        // Movement and the poop timer only run while a target is secured. Otherwise the timer is
        // zeroed in the else branch.
        if (LocationSecured && destination != null)
        {
            direction = (destination.position - transform.position);

            // Lerp moves a fixed fraction of the remaining gap each step, so the cat slows as it
            // nears. Unity returns the fixed step for deltaTime inside FixedUpdate; with speed 1
            // and a 0.02 step, 2% of the gap is covered per step.
            transform.position = Vector3.Lerp(transform.position, destination.position, speed * Time.deltaTime);

            // The ±16 x-scale mirrors the sprite to face the direction of travel. When direction.x
            // is exactly 0, the scale is left as it is.
            if (direction.x < 0)
            {
                Vector3 newScale = transform.localScale;
                newScale.x = -16;
                transform.localScale = newScale;
            }
            if (direction.x > 0)
            {
                Vector3 newScale = transform.localScale;
                newScale.x = 16;
                transform.localScale = newScale;
            }
            timer += Time.deltaTime;
            // Poop can only drop after eating, while moving and not overlapping a trigger, checked
            // once every randomInterval seconds.
            if (timer >= randomInterval && !pooped && hasCatAte && !Overlapping)
            {
                timer = 0f;

                // Random.Range with integers excludes 8, so this is a 1-in-7 chance per check.
                // With maxPoopCount 1, the first success spawns contamination.
                if (Random.Range(1, 8) == 1)
                {
                    poopCount++;
                    if (poopCount >= maxPoopCount)
                    {
                        Instantiate(contamination, this.transform.position, Quaternion.identity);
                        pooped = true;
                    }
                }
            }

            // Arrival at a bowl is within one unit. The exit check further down requires 0.2.
            if (Vector3.Distance(transform.position, destination.position) <= 1f)
            {
                if (destination.gameObject.tag == "filledFoodBowls" || destination.gameObject.tag == "filledWaterBowls")
                {
                    switch (destination.gameObject.tag)
                    {
                        case "filledFoodBowls":
                            if (!hasCatAte)
                            {
                                LocationSecured = false;
                                // Retagging the bowl stops ChooseDestination in other cats from
                                // picking it while this cat eats.
                                destination.gameObject.tag = "FoodBowl";
                                SnapToBowl(destination.gameObject);
                                StartCoroutine(Feed());
                            }
                            break;
                        case "filledWaterBowls":
                            // Water only counts after food.
                            if (!hasCatDrank && hasCatAte)
                            {
                                // A bowl on the Default layer has not been claimed through
                                // ChooseDestination, so the cat idles instead of drinking.
                                if (destination.gameObject.layer != LayerMask.NameToLayer("Default"))
                                {
                                    LocationSecured = false;
                                    destination.gameObject.tag = "WaterBowl";
                                    SnapToBowl(destination.gameObject);
                                    StartCoroutine(Drink());
                                }
                                else
                                {
                                    catAnimator.SetBool("Idle", true);
                                }
                            }
                            break;
                        default:
                            Debug.Log("unknown object collision");
                            break;
                    }
                }
            }
            // Reaching the exit counts the cat as fed and removes it. The return skips the rest of
            // this step for the destroyed object.
            if(Vector3.Distance(transform.position, destination.position) < 0.2f && destination == exit)
            {
                GameObject counterObject = GameObject.FindGameObjectWithTag("catCounter");
                if (counterObject != null)
                {
                    CatCountAndSpawner catCount = counterObject.GetComponent<CatCountAndSpawner>();

                    if (catCount != null)
                    {
                        catCount.catsFed++;
                        catCount.UpdateCatCount();
                    }
                    else
                    {
                        Debug.LogError("CatCountAndSpawner script not found on the object with tag 'catCounter'.");
                    }
                }
                else
                {
                    Debug.LogError("GameObject with tag 'catCounter' not found.");
                }
                Destroy(gameObject);
                return;
            }
        }
        else
        {
            timer = 0f;
        }
    }

    /// <summary>
    /// Picks the next target in the order food, water, exit. It clears starveAndThirst at the start
    /// and sets it again only if it ends with no destination. If no bowl with the needed tag
    /// exists, it returns early, leaving starveAndThirst false and the cat stopped.
    /// </summary>
    public void ChooseDestination()
    {
        hungerAndthirst.starveAndThirst = false;
        catAnimator.SetBool("Idle", false);
        if (!hasCatAte)
        {
            filledFoodBowls = GameObject.FindGameObjectsWithTag("filledFoodBowls");
            if (filledFoodBowls.Length > 0)
            {
                // Seeds the target with the first bowl. If no bowl is on the Default layer, that
                // first bowl stays as the destination but is not claimed below.
                destination = filledFoodBowls[0].transform;
                float distance = float.MaxValue;
                foreach (GameObject bowl in filledFoodBowls)
                {
                    // Only bowls on the Default layer are candidates. For example, with bowls at
                    // distances 3 on "selected" and 5 on "Default", the one at 5 wins.
                    if (bowl.layer == LayerMask.NameToLayer("Default"))
                    {
                        float testDistance = Vector3.Distance(transform.position, bowl.transform.position);
                        if (testDistance < distance)
                        {
                            destination = bowl.transform;
                            distance = testDistance;
                        }
                    }
                }
                // When the chosen bowl is named "StandInFoodBowl", the cat idles with no
                // destination, which also sets starveAndThirst below.
                if (destination.gameObject.name != "StandInFoodBowl")
                {
                    if (destination.gameObject.layer == LayerMask.NameToLayer("Default"))
                    {
                        // Moving the bowl to the "selected" layer claims it, so other cats skip it
                        // in their own search.
                        destination.gameObject.layer = LayerMask.NameToLayer("selected");
                        LocationSecured = true;
                    }

                }
                else
                {
                    catAnimator.SetBool("Idle", true);
                    destination = null;
                    LocationSecured = false;
                }
            } else
            {
                LocationSecured = false;
                Debug.LogWarning("No filledFoodBowls found");
                return;
            }
        }
        else if (!hasCatDrank)
        {
            filledWaterBowls = GameObject.FindGameObjectsWithTag("filledWaterBowls");
            if (filledWaterBowls.Length > 0)
            {
                destination = filledWaterBowls[0].transform;
                float distance = float.MaxValue;
                foreach (GameObject bowl in filledWaterBowls)
                {
                    Debug.Log(bowl.name);
                    if (bowl.layer == LayerMask.NameToLayer("Default"))
                    {
                        float testDistance = Vector3.Distance(transform.position, bowl.transform.position);
                        if (testDistance < distance)
                        {

                            destination = bowl.transform;
                            distance = testDistance;
                        }
                    }
                }
                // In the "StandInWaterBowl" case the destination is kept, unlike the food branch,
                // so starveAndThirst stays false.
                if (destination.gameObject.name != "StandInWaterBowl")
                {
                    if (destination.gameObject.layer == LayerMask.NameToLayer("Default"))
                    {
                        destination.gameObject.layer = LayerMask.NameToLayer("selected");
                        LocationSecured = true;
                    }
                }
                else
                {
                    catAnimator.SetBool("Idle", true);
                    LocationSecured = false;
                }
            }
            else
            {
                LocationSecured = false;
                Debug.LogWarning("No filledWaterBowls found");
                return;
            }
            
        }
        else if (hasCatAte && hasCatDrank)
        {
            // A fed and watered cat heads for the exit. FixedUpdate counts it once it is within
            // 0.2 of that point.
            destination = exit;
            LocationSecured = true;
        }
        if (destination == null)
        {
            hungerAndthirst.starveAndThirst = true;
        }

    }

    void OnTriggerStay2D(Collider2D collision)
    {
        Overlapping = true;
        switch (collision.gameObject.tag)
        {
            case "Person":
                // Touching a person ends the game only while this cat is berserk.
                if(beserkCat.isBeserk)
                {
                    Debug.Log("Collision with person: Game Over");
                    catAnimator.SetBool("Collision", true);
                    GameObject.Find("Ui").GetComponent<WinOrLose>().Lose();
                    LocationSecured = false;
                }
                break;
            // Mirrors the food-bowl arrival in FixedUpdate for bowls the cat touches on the way.
            // It also makes the touched bowl the destination, which Feed later reads.
            case "filledFoodBowls":
                if (!hasCatAte)
                {
                    LocationSecured = false;
                    collision.gameObject.tag = "FoodBowl";
                    SnapToBowl(collision.gameObject);
                    destination = collision.transform;
                    StartCoroutine(Feed());
                }
                break;
            case "filledWaterBowls":
                if (hasCatAte && !hasCatDrank)
                {
                    // As in FixedUpdate, only a bowl off the Default layer is drunk from.
                    // Otherwise the cat idles.
                    if (collision.gameObject.layer != LayerMask.NameToLayer("Default"))
                    {
                        LocationSecured = false;
                        collision.gameObject.tag = "WaterBowl";
                        SnapToBowl(collision.gameObject);
                        destination = collision.transform;
                        StartCoroutine(Drink());
                    } else
                    {
                        catAnimator.SetBool("Idle", true);
                    }
                }
                break;
            default:
                Debug.Log("unknown object collision");
                break;
        }
    }

    /// <summary>
    /// Places the cat at the bowl's "Left" child when moving right, or its "Right" child when
    /// moving left, using the last direction from FixedUpdate. The return value is always null.
    /// </summary>
    private GameObject SnapToBowl(GameObject bowl)
    {
        Transform leftCollider = bowl.transform.Find("Left");
        Transform rightCollider = bowl.transform.Find("Right");

        if (leftCollider != null && direction.x > 0)
        {
            transform.position = leftCollider.position;
        }

        if (rightCollider != null && direction.x < 0)
        {
            transform.position = rightCollider.position;
        }

        return null;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        Overlapping = false;
    }

    public IEnumerator Feed()
    {
        // The wait length comes from HungerAndThirst.
        float eatingAnimationDuration = hungerAndthirst.getEatingDuration();

        Debug.Log(eatingAnimationDuration);
        catAnimator.SetBool("Eating", true);
        yield return new WaitForSeconds(eatingAnimationDuration);

        // Turn off the eating animation
        catAnimator.SetBool("Eating", false);
        hasCatAte = true;
        // The integer Range yields 0 to Odds-1, so matching Odds-1 is a 1-in-Odds chance. With
        // Odds 4, a quarter of meals leave the bowl contaminated.
        int isBad = UnityEngine.Random.Range(0, Odds);
        SpriteRenderer spriteRenderer = destination.gameObject.GetComponent<SpriteRenderer>();
        if (isBad == Odds - 1)
        {
            // The "Contamination" layer is what Cleaning's click raycast looks for.
            destination.gameObject.layer = LayerMask.NameToLayer("Contamination");
            spriteRenderer.sprite = GlobalSpriteStorage.contaminatedFoodBowl;
        }
        else
        {
            destination.gameObject.layer = LayerMask.NameToLayer("Default");
            spriteRenderer.sprite = GlobalSpriteStorage.emptyFoodBowl;

        }
        // With hasCatAte now true, this routes the cat to water.
        ChooseDestination();
    }

    public IEnumerator Drink()
    {
        float drinkingAnimationDuration = hungerAndthirst.getDrinkingDuration();

        catAnimator.SetBool("Drinking", true);
        yield return new WaitForSeconds(drinkingAnimationDuration);
        // Turn off the drinking animation
        catAnimator.SetBool("Drinking", false);
        
        hasCatDrank = true;
        // Values range over 0–5. Rolls 1, 2 or 3 (half the cases) leave some water: a full bowl
        // becomes half-empty, and a half-empty bowl becomes empty.
        int waterLeftRoll = UnityEngine.Random.Range(0, 6);
        SpriteRenderer spriteRenderer = destination.gameObject.GetComponent<SpriteRenderer>();
        // Returning the bowl to Default releases this cat's claim before the next search.
        destination.gameObject.layer = LayerMask.NameToLayer("Default");
        if (waterLeftRoll <= 3 && waterLeftRoll >= 1)
        {
            if (spriteRenderer.sprite == GlobalSpriteStorage.halfEmptyWaterBowl)
            {
                spriteRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
            }
            else
            {
                spriteRenderer.sprite = GlobalSpriteStorage.halfEmptyWaterBowl;
                // Restoring the filled tag lets another cat find the half-empty bowl.
                destination.gameObject.tag = "filledWaterBowls";
            }
        }
        else
        {
            spriteRenderer.sprite = GlobalSpriteStorage.emptyWaterBowl;
        }

        // Both flags are now set, so this sends the cat to the exit.
        ChooseDestination();
    }
}
