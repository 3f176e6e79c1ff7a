/*
 * Every interval seconds, spawns a person prefab at a random spawn point. It then hands the spawn
 * point to that person's PersonMovement so the person walks somewhere else.
 */
using UnityEngine;

//Handles the movement of people outside of the bg
//At every interval a wandering person is spawned at a random spawn location
public class PeopleSpawner : MonoBehaviour
{
    //All time vars
    public float interval;
    private float timer;
    public float MaxPeopleSpawned = 1;
    public Transform[] spawnLocations;
    public GameObject person;
    private float CurrentPeopleSpawned = 0;

    //At a time interval, person is spawned to the scene
    void Update()
    {
   
       timer += Time.deltaTime;

       if(timer >= interval){
          // Resetting to zero drops any leftover time, so spawns come at least interval seconds
          // apart.
          timer = 0;
          int randomIndex = UnityEngine.Random.Range(0, spawnLocations.Length);
          Transform chosenPosition = spawnLocations[randomIndex];


          //instantiate a prefab at chosenPosition
         GameObject spawnedPerson = Instantiate(person, chosenPosition.position, Quaternion.identity);
          PersonMovement personMovement = spawnedPerson.GetComponent<PersonMovement>();
          // Set right after Instantiate, before the person's Start runs, so its destination choice
          // can avoid its spawn point.
          personMovement.currentSpawn = chosenPosition;
          CurrentPeopleSpawned += 1;

        
      }
         
    }

   

}
