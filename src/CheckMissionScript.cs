/*
 * Shows the player's current mission on the mission panel. Each time the panel is enabled, it
 * reads the mission number from the score handler and fills the number and description labels.
 * Escape and the back button both hide the panel and show the main menu. The in-app button swaps
 * to the in-app panel.
 */
using UnityEngine;

public class CheckMissionScript:MonoBehaviour
{
    public GameObject InaAppHud;
    public UILabel MissionNo;
    public UILabel MissionTxt;
    public ScoreHandler scoreManagerScript;
    public UISprite Checked;
    public GameObject MissionHUD;
    public GameObject Main_menuHUD;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts as the Back button: hide this panel and show the main menu again.
            MissionHUD.SetActive(false);
            Main_menuHUD.SetActive(true);
        }
    }

    void BackButtonOnMissionClick()
    {
        MissionHUD.SetActive(false);
        Main_menuHUD.SetActive(true);
    }

    void OnEnable()
    {
        // Called from OnEnable, so the labels are refreshed every time the panel opens, not only
        // the first time.
        SelectMission(scoreManagerScript.GetMissionNumber());
    }

    void SelectMission(int mission)
    {
        // Mission numbers are zero-based: 0 shows as "- 1" and 9 as "- 10". Numbers outside 0 to
        // 10 match no case and leave the labels showing whatever they held before.
        switch (mission)
        {
            case 0:
                MissionNo.text = "- 1";
                MissionTxt.text = "Get 100 coins in one run";
                break;

            case 1:
                MissionNo.text = "- 2";
                MissionTxt.text = "Get 500 coins in one run";
                break;

            case 2:
                MissionNo.text = "- 3";
                MissionTxt.text = "Jump over 10 Obstacles in one run";
                break;

            case 3:
                MissionNo.text = "- 4";
                MissionTxt.text = "Kill 10 zombies in one run";
                break;

            case 4:
                MissionNo.text = "- 5";
                MissionTxt.text = "Get 1500 coins in one run";
                break;

            case 5:
                MissionNo.text = "- 6";
                MissionTxt.text = "Kill 20 Zombies in one run";
                break;

            case 6:
                MissionNo.text = "- 7";
                MissionTxt.text = "Jump over 25 Obstacles in one run";
                break;

            case 7:
                MissionNo.text = "- 8";
                MissionTxt.text = "kill 25 zombies in one run";
                break;

            case 8:
                MissionNo.text = "- 9";
                MissionTxt.text = "Spend 5000 coins";
                break;

            case 9:
                MissionNo.text = "- 10";
                MissionTxt.text = "Get 2000 coins";
                break;

            // 10 repeats the tenth mission's text and also sets the Checked sprite to
            // "box-with-arrow".
            case 10:
                MissionNo.text = "- 10";
                MissionTxt.text = "Get 2000 coins";
                Checked.spriteName = "box-with-arrow";
                break;
        }
    }

    void InAppBtnClick()
    {
        // Hides the object this script is on before showing the in-app panel.
        gameObject.SetActive(false);
        InaAppHud.SetActive(true);
    }
}
