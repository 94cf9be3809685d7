/*
 * Persistent audio service reached through the static instance: Awake keeps it across scene loads
 * and maps each AudioClipType to a clip from ListAudio. Music and effects play on separate
 * AudioSources, and the toggles mute by setting volume while returning the sprite for the new
 * state. It also runs the rewarded-video cooldown: Start rebuilds GameManager.showWatchVideoTimer
 * from the saved last show time and a coroutine counts it down once per real second, so Start
 * needs dataSave already loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    private Fading fading;

    public enum AudioClipType
    {
        AC_BOMB = 0,
        AC_BREAK = 1,
        AC_CLICK = 2,
        AC_CLOUD_BREAK = 3,
        AC_COIN = 4,
        AC_DRAGON_RESCURE = 5,
        AC_DROP = 6,
        AC_GET_STAR = 7,
        AC_ICE_BREAK = 8,
        AC_LIGHTING_1 = 9,
        AC_LOSE = 10,
        AC_MAIN_MUSIC = 11,
        AC_POWER_FULL = 12,
        AC_POWER_SHOT = 13,
        AC_SAME_SOUND = 14,
        AC_SHOOT_DRAGON = 15,
        AC_STAR_GIVE_1 = 16,
        AC_STAR_GIVE_2 = 17,
        AC_STAR_GIVE_3 = 18,
        AC_SWAP_BALL = 19,
        AC_TOUCH_BALL = 20,
        AC_USE_ITEM = 21,
        AC_WIN = 22
    };
    public static SoundManager instance;
    public AudioSource AS_MUSIC;
    public AudioSource AS_SOUND;
    public AudioSource AS_SOUND_VOLUME;

    public Sprite[] soundSprites;
    public Sprite[] musicSprites;    

    public bool isSoundOn;


    public bool isMusicOn;

    public AudioStruct[] ListAudio;


    private Dictionary<AudioClipType, AudioClip> AudioDic;

    // Use this for initialization
    void Awake()
    {
        fading = GetComponent<Fading>();

        DontDestroyOnLoad(gameObject);
        // instance points at the SoundManager whose Awake ran most recently.
        instance = this;
        this.AudioDic = new Dictionary<AudioClipType, AudioClip>();
        foreach (AudioStruct _struct in ListAudio)
        {
            if (!this.AudioDic.ContainsKey(_struct.type))
            {
                this.AudioDic.Add(_struct.type, _struct.clip);
            }
        }

        // Both flags start on for every launch rather than coming from the save.
        isSoundOn = true;
        isMusicOn = true;

    }
    //--------------------------
    ///   Play sound 
    /// -------------------------
    public void PlaySound(AudioClipType type)
    {

        // There is no isSoundOn check here; muting relies on AS_SOUND.volume being 0 after
        // ChangeSoundStatus, and a type missing from ListAudio throws at the lookup.
        AS_SOUND.PlayOneShot(AudioDic[type]);
    }

    public void PlaySoundVolume(AudioClipType type, float volume)
    {
        // AS_SOUND_VOLUME is not touched by ChangeSoundStatus, so this flag check is what silences
        // it.
        if (isSoundOn)
        {
            AS_SOUND_VOLUME.volume = volume;
            AS_SOUND_VOLUME.PlayOneShot(AudioDic[type]);
        }
    }


    public void PlayMusic(AudioClipType type)
    {
        AS_MUSIC.clip = AudioDic[type];
        AS_MUSIC.Play();

    }

    public Sprite ChangeSoundStatus()
    {
        // Index 0 is the muted sprite and 1 the active one, the same mapping GetSoundStatus uses.
        if (isSoundOn)
        {
            isSoundOn = false;
            AS_SOUND.volume = 0;
            return soundSprites[0];
        }
        else
        {
            isSoundOn = true;
            AS_SOUND.volume = 1;
            return soundSprites[1];
        }
    }

    public Sprite ChangeMusicStatus()
    {
        if (isMusicOn)
        {
            isMusicOn = false;
            AS_MUSIC.volume = 0;
            return musicSprites[0];
        }
        else
        {
            isMusicOn = true;
            AS_MUSIC.volume = 1;
            return musicSprites[1];
        }
    }

    public void EnableWatchVideo()
    {
        StartCoroutine(EnableWatchVideCoroutine());
    }

    IEnumerator EnableWatchVideCoroutine()
    {
        // Real-time wait, so the 7200 seconds keep running while panels hold timeScale at 0.
        yield return new WaitForSecondsRealtime(7200);
        GameManager.isShowWatchVideo = true;
    }


    public void NextVideoCountDown()
    {
        StartCoroutine(NextVideoCountDownCoroutine());
    }

    IEnumerator NextVideoCountDownCoroutine()
    {
        // Counts down once per real second; GetFreeCoinsItem reads the same static to show the
        // remaining time.
        while (GameManager.showWatchVideoTimer > 0)
        {
            GameManager.showWatchVideoTimer--;
            yield return new WaitForSecondsRealtime(1);
        }
    }

    //--------------------------------
    ///   Get Sound Status
    /// -------------------------------
    public Sprite GetSoundStatus()
    {
        if (isSoundOn)
        {
            return soundSprites[1];
        }
        else
        {
            return soundSprites[0];
        }
    }

    public Sprite GetMusicStatus()
    {
        if (isMusicOn)
        {
            return musicSprites[1];
        }
        else
        {
            return musicSprites[0];
        }
    }

    void Start()
    {
        Debug.Log(" freeVideoTimer : " + GameManager.dataSave.freeVideoTimer + " lasttimeShowVideo : " + GameManager.dataSave.lastTimeShowVideo);
        // lastTimeShowVideo holds DateTime ticks; 0 leaves the timer untouched and starts no
        // countdown.
        if (GameManager.dataSave.lastTimeShowVideo > 0)
        {
            DateTime lastTime = new DateTime(GameManager.dataSave.lastTimeShowVideo);
            DateTime curretnTime = DateTime.Now;
            
            // Shown 1800 seconds ago gives a timer of 7200 - 1800 = 5400; more than 7200 seconds
            // ago gives 0, and the int cast drops fractional seconds.
            int timePass = (int)(curretnTime - lastTime).TotalSeconds;

            if (timePass > GameManager.maxTimeShowVideo)
            {
                GameManager.showWatchVideoTimer = 0;
            }
            else
            {
                GameManager.showWatchVideoTimer = GameManager.maxTimeShowVideo - timePass;
            }
            NextVideoCountDown();
        }
    }

    /// <summary>
    /// Inspector entry pairing a clip type with its clip; when a type repeats, Awake keeps the
    /// first.
    /// </summary>
    [System.Serializable]
    public struct AudioStruct
    {
        public AudioClipType type;
        public AudioClip clip;

    }
}
