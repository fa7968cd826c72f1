/*
 * Runs the character selection screen. Start shows the coin total, the purchase state and the
 * current selection marker. Update caches whichever carousel item is centered, and each Select
 * method acts only when its own character is that item. Buying spends 7000 coins through the score
 * handler and records the purchase in PlayerPrefs. Selection is stored with SetCharacter, using 0
 * for Joseph, 1 for Hong and 2 for Olivia. The chosen character's sprite shows "box-with-arrow"
 * and the other two show "blank".
 */
using System;
using UnityEngine;

public class CharacterSelection:MonoBehaviour
{
    public GameObject NotEnoughCoinsHud;
    public GameObject CenterChild;
    /// <summary>
    /// Refreshed every frame in Update from the UICenterOnChild component; the Select methods
    /// compare it with CenterObjectArray to decide which character a tap belongs to.
    /// </summary>
    private GameObject CenterChildObj;
    public ScoreHandler scoreManagerScript;
    public GameObject InAppHud;
    public GameObject LeaderBoardHud;
    public UISprite JosphSelectedImage;
    public UISprite OliviaSelectedImage;
    public UISprite HongSelectedImage;
    public UILabel TotalCoinLabel;
    public UILabel HongCoinLabel;
    public UILabel OliviaCoinLabel;
    public GameObject Main_menuHUD;
    public GameObject CharacterHUD;
    public GameObject HongBuyButton;
    public GameObject HongCoinImg;
    public GameObject OliviaCoinImg;
    public GameObject OliviaBuyButton;
    /// <summary>
    /// Indexed by carousel position as the Select methods read it: slot 0 is Hong, slot 1 is Joseph
    /// and slot 2 is Olivia.
    /// </summary>
    public GameObject[] CenterObjectArray;

    void Start()
    {
        // Both keys are written as "purchased" before they are read, so the two checks below pass
        // and both buy buttons switch to the select sprite on every start.
        PlayerPrefs.SetString("purchaseOlivia", "purchased");
        PlayerPrefs.SetString("purchaseHong", "purchased");
        TotalCoinLabel.text = scoreManagerScript.GetCoins().ToString();
        if (PlayerPrefs.GetString("purchaseHong").Equals("purchased"))
        {
            HongCoinImg.SetActive(false);
            HongCoinLabel.text = string.Empty;
            HongBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Select_button";
        }
        if (PlayerPrefs.GetString("purchaseOlivia").Equals("purchased"))
        {
            OliviaCoinImg.SetActive(false);
            OliviaCoinLabel.text = string.Empty;
            OliviaBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Select_button";
        }
        // Only 0, 1 and 2 place a marker; any other stored number leaves all three sprites as they
        // were.
        if (scoreManagerScript.GetCharacterNumber() == 0)
        {
            JosphSelectedImage.spriteName = "box-with-arrow";
        }
        else if (scoreManagerScript.GetCharacterNumber() == 2)
        {
            OliviaSelectedImage.spriteName = "box-with-arrow";
        }
        else if (scoreManagerScript.GetCharacterNumber() == 1)
        {
            HongSelectedImage.spriteName = "box-with-arrow";
        }
    }

    void OnEnable()
    {
    }

    void Update()
    {
        // Read before the Escape check, so the Select methods see the item centered in the latest
        // frame.
        CenterChildObj = CenterChild.GetComponent<UICenterOnChild>().centeredObject;
        // Escape is ignored while the not-enough-coins popup is active in the hierarchy.
        if (Input.GetKeyDown(KeyCode.Escape) && !NotEnoughCoinsHud.activeInHierarchy)
        {
            Application.LoadLevel("TempleRun");
        }
    }

    void HomeBtnClick()
    {
        Application.LoadLevel("TempleRun");
    }

    void LeaderBoardBtnClick()
    {
        // Hides this selection panel before the leaderboard is shown, so the two panels are not
        // visible together.
        gameObject.SetActive(false);
        LeaderBoardHud.SetActive(true);
    }

    void InAppBtnClick()
    {
        gameObject.SetActive(false);
        InAppHud.SetActive(true);
    }

    public void SelectJosphCharacter()
    {
        // Joseph needs no purchase: when slot 1 is centered, he is stored as character 0 and
        // marked.
        if (CenterChildObj.Equals(CenterObjectArray[1]))
        {
            scoreManagerScript.SetCharacter(0);
            JosphSelectedImage.spriteName = "box-with-arrow";
            OliviaSelectedImage.spriteName = "blank";
            HongSelectedImage.spriteName = "blank";
        }
    }

    public void SelectHongCharacter()
    {
        if (CenterChildObj.Equals(CenterObjectArray[0]))
        {
            // The buy path needs at least 7000 coins and an empty purchase flag, which
            // PlayerPrefs.GetString returns for a key never set. With 9500 coins, num becomes
            // 2500, which is saved and shown on the label. With fewer than 7000 coins and no
            // purchase, neither branch runs and the tap does nothing.
            if (scoreManagerScript.GetCoins() >= 7000 && PlayerPrefs.GetString("purchaseHong").Equals(string.Empty))
            {
                int num = scoreManagerScript.GetCoins() - 7000;
                scoreManagerScript.SetCoins(num);
                scoreManagerScript.SetCharacter(1);
                TotalCoinLabel.text = string.Empty + num;
                HongSelectedImage.spriteName = "box-with-arrow";
                JosphSelectedImage.spriteName = "blank";
                OliviaSelectedImage.spriteName = "blank";
                HongCoinImg.SetActive(false);
                HongCoinLabel.text = " ";
                HongBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Select_button";
                // The flag is written last; after this, later taps go to the select-only branch
                // below.
                PlayerPrefs.SetString("purchaseHong", "purchased");
            }
            else if (PlayerPrefs.GetString("purchaseHong").Equals("purchased"))
            {
                // Already owned: Hong is selected as character 1 without touching the coin total.
                scoreManagerScript.SetCharacter(1);
                HongSelectedImage.spriteName = "box-with-arrow";
                JosphSelectedImage.spriteName = "blank";
                OliviaSelectedImage.spriteName = "blank";
            }
        }
    }

    public void SelectOliviaCharacter()
    {
        // Olivia follows the same steps as Hong, but with slot 2, character number 2 and the
        // purchaseOlivia key.
        if (CenterChildObj.Equals(CenterObjectArray[2]))
        {
            if (scoreManagerScript.GetCoins() >= 7000 && PlayerPrefs.GetString("purchaseOlivia").Equals(string.Empty))
            {
                int num = scoreManagerScript.GetCoins() - 7000;
                scoreManagerScript.SetCoins(num);
                scoreManagerScript.SetCharacter(2);
                TotalCoinLabel.text = string.Empty + num;
                OliviaSelectedImage.spriteName = "box-with-arrow";
                JosphSelectedImage.spriteName = "blank";
                HongSelectedImage.spriteName = "blank";
                OliviaCoinImg.SetActive(false);
                OliviaCoinLabel.text = " ";
                OliviaBuyButton.GetComponentInChildren<UISlicedSprite>().spriteName = "Select_button";
                PlayerPrefs.SetString("purchaseOlivia", "purchased");
            }
            else if (PlayerPrefs.GetString("purchaseOlivia").Equals("purchased"))
            {
                scoreManagerScript.SetCharacter(2);
                OliviaSelectedImage.spriteName = "box-with-arrow";
                JosphSelectedImage.spriteName = "blank";
                HongSelectedImage.spriteName = "blank";
            }
        }
    }
}
