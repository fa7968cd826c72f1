/*
 * At start, hides both power progress images and logs which character is being played. During
 * play, Escape calls the HUD manager's pause handler.
 */
using UnityEngine;

public class GamePlayScript:MonoBehaviour
{
    public HudManagerScript clickManager;
    public float pauseTimeValue;

    void OnEnable()
    {
    }

    void Start()
    {
        clickManager.invisibleProgressPowerImage();
        clickManager.invisibleSecondProgressPowerImage();
        SendLogEvents(PlayerPrefs.GetInt("ME"));
    }

    void Update()
    {
        // GetKey is true in every frame the key is held. Time.deltaTime is 0 while Time.timeScale
        // is 0, so frames with a stopped game clock skip the pause call.
        if (Input.GetKey("escape") && Time.deltaTime != 0f)
        {
            // realtimeSinceStartup keeps counting while Time.timeScale is 0, unlike Time.time.
            pauseTimeValue = Time.realtimeSinceStartup;
            clickManager.PauseClickBtn();
        }
    }

    void SendLogEvents(int index)
    {
        // Indexes 0, 1 and 2 log Joseph, Hong and Olivia; any other value logs nothing.
        if (index == 0)
        {
            clickManager.mNerdFlurry.LogEvent("User Played With JOSEPH", false);
        }
        else if (index == 1)
        {
            clickManager.mNerdFlurry.LogEvent("User Played With HONG", false);
        }
        else if (index == 2)
        {
            clickManager.mNerdFlurry.LogEvent("User Played With OLIVIA", false);
        }
    }
}
