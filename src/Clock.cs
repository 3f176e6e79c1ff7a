using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
    public WinOrLose winOrLose;

    [Header("Gamelevel length")]
    public float levelDuration;
    private float levelDurationSec;

    [Header("Time passed and visual indicators")]
    private float timePassed = 0f;
    public Image timerImage;
    private bool timerStart;
    public RectTransform clockHandle;

    void Start()
    {
        levelDurationSec = levelDuration * 60;
        timerStart = true;
    }

    void Update()
    {

        if(timerStart)
        {
            // Increase the timePassed variable based on the time elapsed since the last frame
            timePassed += Time.deltaTime;

            // Calculate the fill amount based on the timePassed and duration
            float normalizedTime = Mathf.Clamp01(timePassed / levelDurationSec);
            
            float fillAmount = Mathf.Lerp(0f, 1f, normalizedTime);

            // Calculate the rotation angle based on the timer
            float rotationAngle = Mathf.Lerp(0f, -360f, normalizedTime);
            // Apply the rotation angle to the clock hand
            clockHandle.rotation = Quaternion.Euler(0f, 0f, rotationAngle);

            // Update the image fillAmount
            timerImage.fillAmount = fillAmount;

            // Check if the timePassed reached the duration (timeout)
            if (timePassed >= levelDurationSec)
            {
                timerStart = false;
                Debug.Log("Time's up!");
                winOrLose.Lose();
            }
        }
        
    }
}
