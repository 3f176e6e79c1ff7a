/*
 * Makes a cat chase a person when it has been left waiting too long with an empty hunger or thirst
 * bar. Update counts down only while the cat is neither heading somewhere nor eating, drinking or
 * already fed. When the count reaches zero it starts FindAndBerserk. That coroutine stops the
 * cat's own movement coroutines, waits until a "Person"-tagged object exists, and then points
 * CatMovement at it. From then on CatMovement's FixedUpdate moves the cat, and its trigger handler
 * reports contact with the person.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeserkCat : MonoBehaviour
{
    public HungerAndThirst hungerAndThirst;
    private SpriteRenderer catSpriteRenderer;
    private CatMovement catMovement;
    public Animator anim;

    private GameObject target;

    [Header("Beserk Conditions")]
    public float timeUntilBeserk ;
    public bool isBeserk;
    private float initialTimeUntilBeserk;
    /// <summary>
    /// Remembers the inspector value so the countdown can be refilled whenever the cat is busy or
    /// fed.
    /// </summary>
    void Start()
    {
        catSpriteRenderer = GetComponent<SpriteRenderer>();
        catMovement = GetComponent<CatMovement>();
        initialTimeUntilBeserk = timeUntilBeserk;
    }

    void Update()
    {
        // The countdown only runs while the cat is idle and unsatisfied. Any other state drops to
        // the else branch and resets it.
        if (!catMovement.LocationSecured && !isBeserk && !anim.GetBool("Eating") && !anim.GetBool("Drinking")
            && !catMovement.hasCatAte && !catMovement.hasCatDrank
            ) 
        {
            // If neither bar is empty, the count keeps its current value rather than resetting.
            if (hungerAndThirst.thirstImage.fillAmount <= 0 || hungerAndThirst.hungerImage.fillAmount <= 0)
            {
                timeUntilBeserk -= Time.deltaTime;
                
                if (timeUntilBeserk <= 0)
                {
                    StartCoroutine(FindAndBerserk());
                }
            }

        } else
        {
            timeUntilBeserk = initialTimeUntilBeserk;
        }

        // Unity reports a destroyed person as null, so a berserk cat whose target is gone searches
        // again.
        if (isBeserk && target == null)
        {
            StartCoroutine(FindAndBerserk());
        }
    }

    IEnumerator FindAndBerserk()
    {
        // Halts any running Feed or Drink on the movement component, so they cannot later change
        // the destination.
        catMovement.StopAllCoroutines();
        target = GameObject.FindGameObjectWithTag("Person");
        // Polls every half second until a person is present, then commits.
        while (target == null)
        {
            yield return new WaitForSeconds(0.5f);
            target = GameObject.FindGameObjectWithTag("Person");
        }

        anim.SetBool("Idle", false);
        anim.SetBool("Berserk", true);
        catSpriteRenderer.sprite = GlobalSpriteStorage.beserkingCat;
        // Hands the chase to CatMovement.FixedUpdate, which lerps toward the destination while
        // LocationSecured is true.
        catMovement.destination = target.transform;
        catMovement.speed = 1f;
        catMovement.LocationSecured = true;
        isBeserk = true;
    }
}
