/*
 * Spawns cats at random spawn points on a fixed interval until numOfCatsToFeed have appeared,
 * playing a random sound for each. It also tracks the fed count and sets the win flag. CatMovement
 * increments catsFed and calls UpdateCatCount when a cat reaches the exit.
 */
using TMPro;
using UnityEngine;

public class CatCountAndSpawner : MonoBehaviour
{
    public TextMeshProUGUI numOfCatsFed;
    public float interval;
    private float timer;
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip[] spawnSounds;
    public GameObject parentObject;

    [Header("Cat spawn details")]
    public Transform[] spawnLocations;
    
    private float CurrentCatsSpawned;
    public int numOfCatsToFeed;
    public GameObject catToSpawn;

    [Header("Win condition trigger")]
    public bool catsHaveBeenFed;
    public int catsFed;

    private void Start()
    {
        UpdateCatCount();
    }

    void Update()
    {
        timer += Time.deltaTime;
        // The spawn total caps at numOfCatsToFeed, so the number spawned equals the number needed
        // to win.
        if (timer >= interval && CurrentCatsSpawned < numOfCatsToFeed)
        {
            // Resetting to zero instead of subtracting interval drops any overshoot; spawns fall
            // at least interval seconds apart.
            timer = 0;
            // The integer Range excludes its upper bound, giving a valid index into
            // spawnLocations.
            int spawnLocation = Random.Range(0, spawnLocations.Length);
            Transform currentSpawn = spawnLocations[spawnLocation];
            GameObject cat = Instantiate(catToSpawn, currentSpawn.position, Quaternion.identity);
            // Parents each cat under parentObject.
            cat.transform.parent = parentObject.transform;
            CurrentCatsSpawned++;
            PlayRandomSpawnSound();
        }
    }

    public void UpdateCatCount()
    {
                // Shows fed over required; for example, 3 fed of 5 displays "3/5".
                numOfCatsFed.text = $"{catsFed}/{numOfCatsToFeed}";
        
        // Uses >=, so the flag is set on reaching the target and stays set on any later increment.
        if (catsFed >= numOfCatsToFeed)
        {
            Debug.Log("u win");
            catsHaveBeenFed = true;
        }
    }

    public void PlayRandomSpawnSound()
    {
        if (spawnSounds.Length > 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, spawnSounds.Length);
            source.PlayOneShot(spawnSounds[randomIndex]);
        }
        else
        {
            Debug.LogWarning("No spawn sounds assigned.");
        }
    }
}
