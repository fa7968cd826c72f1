/*
 * Talks to a remote high-score service through form POSTs keyed by a per-install UUID, which Start
 * creates and keeps in PlayerPrefs. PostGlobalScore sends the player's name and score. The fetch
 * path first posts to the initial URL and, only on a "done" reply, requests the top list and fills
 * a set of labels row by row. Each row is a '$'-separated line of name, score, rank and uid, and
 * the row matching this install turns yellow once filling ends. Unsuffixed methods fill the first
 * label set, and methods ending in 1 fill the second.
 */
using System;
using System.Collections;
using UnityEngine;

public class GlobalHighScoreDataScript:MonoBehaviour
{
    public UILabel[] nameLabels;
    public UILabel[] rankLabels;
    public UILabel[] scoreLabels;
    public UILabel[] nameLabels1;
    public UILabel[] rankLabels1;
    public UILabel[] scoreLabels1;
    /// <summary>
    /// Must be set by Start before any post or fetch, since every request sends it as the uid
    /// field.
    /// </summary>
    private string UUID;
    public bool scoreIsPosted;
    public GameObject[] yellow_spriteGameOver;
    public GameObject loadingSprite;
    public GameObject loadingSpriteNew;
    private string PostScoreUrl = "http://scores.example/game/postScore.php";
    private string GetHighscoreUrl = "http://scores.example/game/getnewrecord.php";
    private string GetHighscoreUrlInitial = "http://scores.example/game/cronHighscores.php";

    void Awake()
    {
    }

    void Start()
    {
        // GetString returns an empty string for a missing key, so a GUID is generated only on the
        // first run and reused afterwards.
        if (PlayerPrefs.GetString("UUID").Equals(string.Empty))
        {
            UUID = System.Guid.NewGuid().ToString();
            PlayerPrefs.SetString("UUID", UUID);
        }
        else
        {
            UUID = PlayerPrefs.GetString("UUID");
        }
    }

    public void PostGlobalScore(int GOscore)
    {
        StartCoroutine(PostGlobalScoreData(UUID, GOscore));
    }

    /// <summary>
    /// The form is built before the 0.2 second wait. scoreIsPosted becomes true only when the reply
    /// text is exactly "done"; otherwise the error is printed and the flag keeps its value.
    /// </summary>
    public IEnumerator PostGlobalScoreData(string uid, int score)
    {
        string _username = PlayerPrefs.GetString("username");
        WWWForm form = new WWWForm();
        form.AddField("uid", UUID);
        form.AddField("score", score);
        form.AddField("name", _username);
        yield return new WaitForSeconds(0.2f);
        WWW www = new WWW(PostScoreUrl, form);
        yield return www;
        if (www.text == "done")
        {
            scoreIsPosted = true;
        }
        else
        {
            print("There was an error posting the high score: " + www.error);
        }
    }

    public void GetGlobalUserDataVal()
    {
        // The coroutine is started by name, so renaming GetScoreMainInitial would break this call.
        StartCoroutine("GetScoreMainInitial");
    }

    public void GetScoreMainNew()
    {
        StartCoroutine("GetScoreMain");
    }

    private IEnumerator GetScoreMainInitial()
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", UUID);
        WWW www = new WWW(GetHighscoreUrlInitial, form);
        yield return www;
        // Any reply other than "done", including a failed request, stops here, leaving the labels
        // unfilled and loadingSprite visible.
        if (www.text == "done")
        {
            GetScoreMainNew();
        }
    }

    private IEnumerator GetScoreMain()
    {
        int nameIndex = 0;
        int scoreIndex = 0;
        int rankIndex = 0;
        int uidIndex = 0;
        // Stays -1, and no row is highlighted, when the player's uid is not in the list.
        int currentuserIndex = -1;
        WWWForm form = new WWWForm();
        form.AddField("uid", UUID);
        WWW www = new WWW(GetHighscoreUrl, form);
        yield return www;
        // An empty reply skips parsing and label filling entirely.
        if (!(www.text == string.Empty))
        {
            string response = www.text;
            // Trimming first drops a trailing newline that would otherwise split into an empty
            // last line.
            response = response.Trim();
            // Each line holds name$score$rank$uid. For example, a first line "name$1200$3$uid"
            // fills slot 0 of each array, and sets currentuserIndex to 0 when that uid matches
            // this install.
            string[] lines = response.Split('\n');
            string[] rank = new string[5];
            string[] names = new string[5];
            string[] scores = new string[5];
            string[] uid = new string[5];
            string[] result = new string[4];
            foreach (string line in lines)
            {
                result = line.Split('$');
                names[nameIndex++] = result[0];
                scores[scoreIndex++] = result[1];
                rank[rankIndex++] = result[2];
                uid[uidIndex++] = result[3];
                if (result[3] == PlayerPrefs.GetString("UUID"))
                {
                    // uidIndex was already incremented, so subtracting 1 gives the slot just
                    // filled.
                    currentuserIndex = uidIndex - 1;
                }
            }
            loadingSprite.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                // With fewer than five lines, the later slots stay null, which ends the loop
                // there.
                if (names[i] == null)
                {
                    break;
                }

                // Names of 14 or more characters are cut to their first 14 plus "..". A
                // 20-character name shows 14 characters, and a name of exactly 14 characters also
                // gains "..".
                if (names[i].ToString().Length >= 14)
                {
                    nameLabels[i].text = names[i].ToString().Substring(0, 14) + "..";
                }
                else
                {
                    // Both branches write the same label; the player's own row gets its colour
                    // only after the loop.
                    if (i == currentuserIndex)
                    {
                        nameLabels[i].GetComponent<UILabel>().text = names[i];
                    }
                    else
                    {
                        nameLabels[i].text = names[i];
                    }
                }
                scoreLabels[i].text = scores[i];
                rankLabels[i].text = rank[i];
                // Rows appear one at a time, half a second apart, so five rows take about 2.5
                // seconds to fill.
                yield return new WaitForSeconds(0.5f);

            }
        }

        // Reached even after an empty reply, but then currentuserIndex is still -1 and nothing is
        // coloured.
        if (currentuserIndex >= 0)
        {
            nameLabels[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
            scoreLabels[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
            rankLabels[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
        }
    }

    /// <summary>
    /// Same flow as GetGlobalUserDataVal, but it fills nameLabels1, scoreLabels1 and rankLabels1
    /// and hides loadingSpriteNew.
    /// </summary>
    public void GetGlobalUserDataVal1()
    {
        StartCoroutine("GetScoreMainInitial1");
    }

    public void GetScoreMainNew1()
    {
        StartCoroutine("GetScoreMain1");
    }

    private IEnumerator GetScoreMainInitial1()
    {
        WWWForm form = new WWWForm();
        form.AddField("uid", UUID);
        WWW www = new WWW(GetHighscoreUrlInitial, form);
        yield return www;
        if (www.text == "done")
        {
            GetScoreMainNew1();
        }
    }

    private IEnumerator GetScoreMain1()
    {
        int nameIndex = 0;
        int scoreIndex = 0;
        int rankIndex = 0;
        int uidIndex = 0;
        int currentuserIndex = -1;
        WWWForm form = new WWWForm();
        form.AddField("uid", UUID);
        WWW www = new WWW(GetHighscoreUrl, form);
        yield return www;
        if (!(www.text == string.Empty))
        {
            string response = www.text;
            response = response.Trim();
            string[] lines = response.Split('\n');
            string[] rank = new string[5];
            string[] names = new string[5];
            string[] scores = new string[5];
            string[] uid = new string[5];
            string[] result = new string[4];
            foreach (string line in lines)
            {
                result = line.Split('$');
                names[nameIndex++] = result[0];
                scores[scoreIndex++] = result[1];
                rank[rankIndex++] = result[2];
                uid[uidIndex++] = result[3];
                if (result[3] == PlayerPrefs.GetString("UUID"))
                {
                    currentuserIndex = uidIndex - 1;
                }
            }
            loadingSpriteNew.SetActive(false);
            for (int i = 0; i < 5; i++)
            {
                if (names[i] == null)
                {
                    break;
                }

                if (names[i].ToString().Length >= 14)
                {
                    nameLabels1[i].text = names[i].ToString().Substring(0, 14) + "..";
                }
                else
                {
                    if (i == currentuserIndex)
                    {
                        nameLabels1[i].GetComponent<UILabel>().text = names[i];
                    }
                    else
                    {
                        nameLabels1[i].text = names[i];
                    }
                }
                scoreLabels1[i].text = scores[i];
                rankLabels1[i].text = rank[i];
                // The second label set fills faster, 0.1 seconds per row.
                yield return new WaitForSeconds(0.1f);

            }
        }

        if (currentuserIndex >= 0)
        {
            nameLabels1[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
            scoreLabels1[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
            rankLabels1[currentuserIndex].GetComponent<UILabel>().color = Color.yellow;
        }
    }
}
