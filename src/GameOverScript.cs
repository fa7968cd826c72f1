/*
 * Handles the name-entry step after a run. When a valid name is submitted, it saves the name and
 * switches to the global leaderboard panel. If the run distance beats the stored best, it saves
 * and posts that distance. It then starts a delayed leaderboard fetch through
 * GlobalHighScoreDataScript, and Escape loads the "templeRun" scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameOverScript:MonoBehaviour
{
    public GlobalHighScoreDataScript globalHighScoreDataScript;
    public ScoreHandler scoreHandler;
    public GameObject newRecordLabel;
    public UILabel yourname;
    public bool isNameSubmitted;
    public GameObject EnterYourNameHUD;
    public GameObject GlobalLeaderBoardHUD;
    public GameObject loadingSprite;
    public GameObject connectionFailure;

    void Awake()
    {
    }

    void Start()
    {
    }

    private IEnumerator GetAllData()
    {
        // Asks for the leaderboard two seconds after submit, whether or not a score was posted.
        yield return new WaitForSeconds(2f);
        globalHighScoreDataScript.GetGlobalUserDataVal();
    }

    void OnEnable()
    {
    }

    void OnSubmitButton()
    {
        // The "Type Here" text is rejected, and so is an empty name.
        if (!(yourname.text == "Type Here") && yourname.text.Length >= 1)
        {
            PlayerPrefs.SetInt("name", 1);
            PlayerPrefs.SetString("username", yourname.text);
            loadingSprite.SetActive(true);
            EnterYourNameHUD.SetActive(false);
            GlobalLeaderBoardHUD.SetActive(true);
            newRecordLabel.SetActive(false);
            int distance = scoreHandler.distance;
            // HighScoreNew reads as 0 when never set, so the first run with a positive distance
            // counts as a record.
            if (PlayerPrefs.GetInt("HighScoreNew") < distance)
            {
                newRecordLabel.SetActive(true);
                PlayerPrefs.SetInt("HighScoreNew", distance);
                globalHighScoreDataScript.PostGlobalScore(distance);
            }
            // The coroutine is started by name, so renaming GetAllData would stop this call from
            // finding it.
            StartCoroutine("GetAllData");
        }
    }

    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            Application.LoadLevel("templeRun");
        }
    }
}
