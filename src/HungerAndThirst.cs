/*
 * Keeps a cat's hunger and thirst as two UI bar fill amounts, where 1 is full. Start picks random
 * starting percentages from randomRange, rerolling until at least one need is below 100. It also
 * tells catMovement which needs are already met. Each frame the bars drain while starveAndThirst
 * is set, and draining stops as soon as either bar reaches zero. A caller starts a meal or a drink
 * through getEatingDuration or getDrinkingDuration; Update then refills that bar to full over the
 * returned time. The hunger and thirst fields are only read at these points and never follow the
 * draining bars.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

  
 
//This script handles the satisfaction bar for cats 
 public class HungerAndThirst : MonoBehaviour
 {
    //Implementation of variables needed
   public CatMovement catMovement;
   [Header("Satisfaction value")]

   public float hunger;
   public float thirst;
   /// <summary>
   /// Candidate starting percentages, where 100 means full; an empty array skips all of Start's
   /// setup.
   /// </summary>
   public float[] randomRange;
   private int randomIndex;

   public bool starveAndThirst; // This boolean is used to start the timer on how fast from 100% cats become dissatisfied and trigger cat anger


   [Header("Eating/drinking")]

   public float TimeTaken;
   private float Timer;
   public bool ConsumingFood;
   public bool ConsumingWater;
   public float MaxTimeTaken = 5;

   [Header("Hunger/Thirst bar")]
   public Image thirstImage;
   public Image hungerImage;


   private float currentFillAmount; //fill amount of hunger bar for reference in eating method

   [Header("How quickly they starve/get thirsty")]
   [SerializeField]private float hungerRate = 1f; //hwo quickly does hunger increase over time
   [SerializeField]private float thirstRate = 1f; //how quickly does thirst increase over time
   [SerializeField]private float timeToEmptyFoodOrThirstBar = 40f; //max time for cat to get dissatisfied
   private float timeCheck = 0f;

   private void Start()
   {
     // With randomRange empty, the bars keep whatever fill they had and no flags are set on
     // catMovement.
     if(randomRange.Length != 0){
        randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
        hunger = randomRange[randomIndex];
        randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
        thirst = randomRange[randomIndex];

        // Rerolls both values while both are full, so a cat always starts needing something;
        // randomRange must hold at least one value below 100 or this loop never exits.
        while(thirst >= 100 && hunger >= 100){
          randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
          hunger = randomRange[randomIndex];
          randomIndex = UnityEngine.Random.Range(0, randomRange.Length);
          thirst = randomRange[randomIndex];
        }   

       if(thirst >= 100){
         catMovement.hasCatDrank = true;
       }
       if(hunger >= 100){
          catMovement.hasCatAte = true;
       }

        // Percent to fill fraction, e.g. thirst 60 gives 0.6.
        thirstImage.fillAmount =  thirst/100;
        hungerImage.fillAmount = hunger/100;
         
     }
   }

   private void Update()
   {   
       //Checks if cat is eating, does a linear interpolation to smooth meter filling until the cat is done eating
       if(ConsumingFood){
            Timer += Time.deltaTime;
            // t runs from 0 to 1 over TimeTaken; when TimeTaken is 0 (the need started at 100),
            // Timer/0 is infinity, which clamps to 1 and ends the meal on the first frame.
            float t = Mathf.Clamp01(Timer / TimeTaken);
            // Interpolates from the fill captured when the meal began, e.g. from 0.4 at t 0 to 0.7
            // at t 0.5 to 1 at t 1.
            float newFillAmount = Mathf.Lerp(currentFillAmount, 1f, t);
            hungerImage.fillAmount = newFillAmount;
            if(t>=1)
            {  
               ConsumingFood = false;
               Timer = 0;
            }
       }else if(ConsumingWater){
           Timer+= Time.deltaTime;
           float t = Mathf.Clamp01(Timer / TimeTaken);
           float newFillAmount = Mathf.Lerp(currentFillAmount, 1f, t);
           thirstImage.fillAmount = newFillAmount;
           if(t>=1)
           {  
               ConsumingWater = false;
               Timer = 0;
           }
       }
       
       //As more time passes, hunger and thirst meters slowly decrease until they hit empty
       if(starveAndThirst){
         // A bar that is exactly full is skipped, so a bar refilled to 1 by eating stays full and
         // never drains again.
         if(hungerImage.fillAmount < 1){
           IncreaseHunger(hungerImage);
         }
         if(thirstImage.fillAmount < 1){
           IncreaseThirst(thirstImage);
         }

         //Once a meter is empty, the meters stop decreasing
         if(hungerImage.fillAmount <= 0 || thirstImage.fillAmount <= 0 ){
           starveAndThirst = false;
         }
       }
       
   }

   //Slowly decrease meter animation
   private void IncreaseHunger(Image image){
     float fillAmount = image.fillAmount;
     // With timeToEmptyFoodOrThirstBar 40 and a rate of 1, the bar loses 1/40 per second and
     // empties in 40 s; a rate of 2 empties it in 20 s.
     float fillRate = 1.0f/timeToEmptyFoodOrThirstBar;
     float newFillAmount = Mathf.Clamp01(fillAmount - (fillRate * Time.deltaTime * hungerRate));

     image.fillAmount = newFillAmount;

   }

   private void IncreaseThirst(Image image){
     float fillAmount = image.fillAmount;
     float fillRate = 1.0f/timeToEmptyFoodOrThirstBar;
     float newFillAmount = Mathf.Clamp01(fillAmount - (fillRate * Time.deltaTime * thirstRate));

     image.fillAmount = newFillAmount;
     timeCheck += Time.deltaTime;

   }

   //Obtain the eating time for when cat eats
   public float getEatingDuration(){
       // Stores the current fill as the interpolation start that Update uses.
       currentFillAmount = hungerImage.fillAmount;
       // Uses the starting hunger percentage, not the current bar, e.g. hunger 40 with
       // MaxTimeTaken 5 gives 5 × 0.6 = 3 s.
       TimeTaken = MaxTimeTaken * (1 -  hunger/100);
       ConsumingFood = true;
       return TimeTaken;
   }

   //Obtain the drinking time for when cat drinks
    public float getDrinkingDuration(){
       // Same as the eating path but for the thirst bar; it shares Timer and TimeTaken, and Update
       // only runs the water branch when no meal is in progress.
       currentFillAmount = thirstImage.fillAmount;
       TimeTaken = MaxTimeTaken * (1 -  thirst/100);
       ConsumingWater = true;
       return TimeTaken;
   }


 }
