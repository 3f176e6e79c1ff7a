/*
 * Walks a background person from its spawn point to a different random spawn point, then removes
 * it. Start collects the points from the children of the object tagged PersonSpawn and picks a
 * destination. It mirrors the sprite when the person starts right of x = 0. FixedUpdate then moves
 * the person until it is within 0.2 units of the destination.
 */
using UnityEngine;


//Handles the movement of people; picks a random destination to walk to
public class PersonMovement : MonoBehaviour
{
    //Initialize variables
    public float speed = 3f;
    public Transform[] spawnLocations;
    public Transform currentSpawn;
    public Transform destination;
     
    //used to start the process of person moving once the random destination and person spawns are selected
    public bool readyToMove = false;

    void Start()
    {
        // Depends on currentSpawn already being set by the spawner.
        RetreiveSpawnLocations();

        if(destination != null){
          if(transform.position.x > 0){
             Vector3 characterScale = transform.localScale;
             // Mirrors the sprite horizontally, e.g. scale x 1 becomes -1.
             characterScale.x *= -1;
             transform.localScale = characterScale;
          }

        }
        


    }

    // Moves the person as long as the readyToMove boolean is true
      void FixedUpdate()
    {
        if(readyToMove){
            // MoveTowards never overshoots; at speed 3 it covers 3 units per second.
            transform.position = Vector3.MoveTowards(transform.position, destination.position, speed * Time.deltaTime);
            // Arrival uses a 0.2 unit tolerance, and the person is destroyed there.
            if(Vector3.Distance(transform.position, destination.position) <= 0.2f){
           
             Destroy(this.gameObject);
          }
        } 
    }


    //pick the destination that the person will go to
    void RetreiveSpawnLocations(){
      
      Transform parentTransform = GameObject.FindGameObjectWithTag("PersonSpawn").transform;

      if (parentTransform != null){
            // Retrieve all children objects under the specified parent
            spawnLocations = new Transform[parentTransform.childCount];
            for (int i = 0; i < parentTransform.childCount; i++)
            {
                spawnLocations[i] = parentTransform.GetChild(i).gameObject.transform;
            }
       } else {
            Debug.LogError("Specified parent not found!");
        }
        int randomIndex =  UnityEngine.Random.Range(0, spawnLocations.Length);
        destination = spawnLocations[randomIndex];

        // Rerolls until the destination differs from the spawn; PersonSpawn needs at least two
        // children, or this loop never ends for a person spawned on the only point.
        while( destination == currentSpawn){
            randomIndex =  UnityEngine.Random.Range(0, spawnLocations.Length);
            destination = spawnLocations[randomIndex];
           
        }

     
        //ready to start moving
        readyToMove = true;


    }
}
