/*
 * Holds global game state in static fields and persists it: the whole DataSaveModule is serialized
 * to JSON under one PlayerPrefs key. LoadSavedData must run before anything reads dataSave; it
 * either creates a fresh save with starting items or loads the stored one and pads its per-stage
 * list so every index from 0 to numLevel exists. IsAppInstalled asks the Android package manager
 * whether a package can be launched.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum GameModeType
    {
        CLASSIC = 0,
        ENDLESS = 1
    }
    /// <summary>
    /// Sets how many StageData entries exist: indices 0 through numLevel, so 101 entries for 100.
    /// </summary>
    public static int numLevel = 100;
    public static int curretnLevel = 1;

    public static bool isMusicOn = true;
    public static bool isSoundOn = true;
    public static bool isShowWatchVideo = true;

    
    public static DataSaveModule dataSave;

    //Link dowload game
    public static string RateLinkAndroid = "https://play.google.com/store/apps/details?id=" + Application.identifier;
    public static string RateLinkIos = "https://itunes.apple.com/us/app/panda-bubble-pop-bubble-shooter-free-games/id1217717016?ls=1&mt=8";

    public static System.Collections.Generic.Dictionary<int, LevelDataModule> dataDic;
    public static int gameTimer;
    public static int showWatchVideoTimer;
    /// <summary>
    /// Cooldown between rewarded videos, compared in SoundManager against elapsed seconds; 7200 is
    /// two hours.
    /// </summary>
    public static int maxTimeShowVideo = 7200;
    public static int gameplayCount;
    public static bool firstShowCrossPromotion;

    public static GameModeType gameMode;

    public static void LoadSavedData()
    {
        string data = PlayerPrefs.GetString("Data");
        // PlayerPrefs returns an empty string for a missing key, so a first run lands here.
        if (data == string.Empty || data == null)
        {
            dataSave = new DataSaveModule();

            dataSave.levelMax = 1;
            dataSave.lastLevel = 1;
            dataSave.numItemBomb = 2;
            dataSave.numItemColor = 2;
            dataSave.numItemElectric = 2;
            dataSave.coin = 0;
            dataSave.bestScoreEndlessMode = 0;
            dataSave.stageDatas = new System.Collections.Generic.List<StageData>();
            dataSave.listPakagesInstalled = new System.Collections.Generic.List<string>();
            // The <= bound creates numLevel + 1 stages so a stage's index equals its level number.
            for (int i = 0; i <= numLevel; i++)
            {
                StageData stageData = new StageData();
                stageData.bestScore = 0;
                stageData.star = 0;
                dataSave.stageDatas.Add(stageData);
            }
            SaveData();
        }
        else
        {
            dataSave = JsonUtility.FromJson<DataSaveModule>(data);
            // Shorter saves are padded: with numLevel 100 and 80 stored stages, missing = 101 - 80
            // = 21 zero-star stages are added and the save is written back.
            if (dataSave.stageDatas.Count <= GameManager.numLevel)
            {
                int missing = GameManager.numLevel + 1 - dataSave.stageDatas.Count;
                for (int i = 0; i < missing; i++)
                {
                    StageData stageData = new StageData();
                    stageData.bestScore = 0;
                    stageData.star = 0;
                    dataSave.stageDatas.Add(stageData);
                }
                SaveData();
            }
            // The rewards screen calls Contains and Add on this list, so a null list from loaded
            // data is replaced with an empty one.
            if (dataSave.listPakagesInstalled == null)
                dataSave.listPakagesInstalled = new System.Collections.Generic.List<string>();
        }
    }

    public static void SaveData()
    {
        // Serializes the entire save every call; PlayerPrefs.Save flushes it to storage
        // immediately.
        string data = JsonUtility.ToJson(dataSave);

        PlayerPrefs.SetString("Data", data);
        PlayerPrefs.Save();
    }

    public static bool IsAppInstalled(string bundleID)
    {
        // Goes through JNI to the Android PackageManager; getLaunchIntentForPackage gives null
        // when the package has no launch intent, and a thrown exception is logged and also leaves
        // null, both giving false.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
            AndroidJavaObject launchIntent = null;
            try
            {
                launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
            }
            catch (System.Exception ex)
            {
                Debug.Log("loi" + ex.Message);
            }

            if (launchIntent == null)
            {
                return false;
            }

            return true;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iPhone every package is reported as installed; any other platform reports false.
            return true;
        }
        return false;
    }

    public static void Log(string str)
    {
        Debug.Log(str);
    }

}
