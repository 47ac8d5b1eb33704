/*
 * Drives a day-night cycle by feeding a cosine of elapsed unscaled time into the skybox exposure
 * and the ambient intensity every frame, so it keeps running while the game is paused. It reads
 * and clears GameManager.isSleep to restart the cycle, and shows the sleep button only in the
 * darkest part while no sleep is pending.
 */
using UnityEngine;
using UnityEngine.UI;


public class DayAndNight : MonoBehaviour {

    public float DayLength = 300f;
    public float timeNight = 0.01f;
    public float timeNull = 0.01f;
    public float defaultExposure = 0.6f;
    public float DayFrequency;

    // Day and Night
    private static DayAndNight _instance;

    public static DayAndNight Instance
    {
        get
        {
            if (_instance == null)
            {   
                _instance = GameObject.FindObjectOfType<DayAndNight>();

                if (_instance == null)
                {
                    GameObject container = new GameObject("DayAndNight");
                    _instance = container.AddComponent<DayAndNight>();
                }
            }
            return _instance;
        }
    }
    

    // Variables
    public float t = 0.0f;                         // Time
    public float exposure;      
    public GameObject btnSleep;
    public bool isBntActive;

    public GameObject screenSleep;

    // Initialize
    void Start() {
        DayFrequency = Mathf.PI / DayLength;
        timeNight = timeNull;
    }

    // Main update
    void Update() {
        t += Time.unscaledDeltaTime; // increment time
        if (exposure <= 0.3 && !GameManager.Instance.isSleep)
        {
            btnSleep.SetActive(true);
        }
        else
        {
            btnSleep.SetActive(false);
        }
        
        // isSleep starts true in GameManager, so the first frame also resets t. After Sleep() the
        // clock restarts at full brightness and the sleep screen hides 3 s later.
        if (GameManager.Instance.isSleep)
        {
            DayFrequency = Mathf.PI / DayLength;
            t = 0;
            GameManager.Instance.isSleep = false;
        }
        if (t >= 3.0f) {
            screenSleep.SetActive(false);
        }


      
        // With the defaults, t = 0 gives 0.6 + 0.4 = 1.0 and t ≈ 314 s (π / 0.01) gives 0.2.
        // Exposure stays at or below 0.3 from about t = 242 s to 386 s, and that is when the sleep
        // button shows.
        exposure = defaultExposure + Mathf.Cos((t) * timeNight) * 0.4f; 
        RenderSettings.skybox.SetFloat("_Exposure", exposure);
        RenderSettings.ambientIntensity = exposure;
        // Will give a number between 0.2 to 1.0
    }
}
