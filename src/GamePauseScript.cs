/*
 * Sets the pause menu's sound button sprite at start from the stored "sound" preference. "off"
 * shows the muted sprite, and any other value, including none saved, shows the sound-on sprite.
 */
using System;
using UnityEngine;

public class GamePauseScript:MonoBehaviour
{
    public GamePlayScript gamePlay;
    public GameObject SoundBtn;
    private UISlicedSprite bg;

    void Awake()
    {
    }

    void Start()
    {
        bg = SoundBtn.transform.FindChild("Background").gameObject.GetComponent<UISlicedSprite>();
        if (PlayerPrefs.GetString("sound").Equals("off"))
        {
            bg.spriteName = "soundoff_pause";
        }
        else
        {
            bg.spriteName = "sound_pause";
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Update()
    {
    }
}
