/*
 * Builds the free-coins panel: it fills a ListView with offers for a rewarded video, rating the
 * app, and installing each configured app, and adds rewards to the saved coin total. Opening
 * pauses the game with Time.timeScale 0, and Close restores 1 and hides the parent object. Claimed
 * offers are remembered in dataSave.listPakagesInstalled, which also receives the game's own
 * identifier once the rate offer is used, so each reward is granted once. Config values and ad
 * state come from SUGame services, and the no-data label shows whenever the list ends empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GetFreeCoinControl : MonoBehaviour
{

    #region Declare

    public Sprite WatchVideoSpr;
    public Sprite RateAppSpr;

    public Text tCoinValue;

    [System.Serializable]
    public struct Item
    {
        public Image itemIcon;
        public Text itemName;
        public Text itemDescription;
        public Button button;
        public Text buttonText;
        public string appUrl;
        public string pakageName;

    }

    public Item[] listItems;

    public Text tNoData;

    public ListView listView;

    #endregion

    void Start()
    {
        Time.timeScale = 0;
        SUAppInfo.Configuration config = SUGame.Get<SUAppInfo>().Config;
        // The video offer appears only with a positive configured reward and a video already
        // loaded; its Loading... text is replaced each frame by GetFreeCoinsItem with the
        // countdown or reward text.
        if (config.videoCoin > 0 && SUGame.Get<SUAdmob>().isVideoLoaded())
        {
            GameObject item_WatchVideo = listView.AddItem();
            // GetFreeCoinsItem.Update checks for exactly this name before running its countdown
            // logic.
            item_WatchVideo.name = "WatchVideo";
            GetFreeCoinsItem getCoinItem = item_WatchVideo.GetComponent<GetFreeCoinsItem>();
            getCoinItem.coin = config.videoCoin;
            getCoinItem.itemName.text = "Watch Video";
            getCoinItem.itemIcon.sprite = WatchVideoSpr;
            getCoinItem.itemDescription.text = "Loading...";

            getCoinItem.bGet.onClick.AddListener(delegate ()
            {
                // Clicks during the cooldown are ignored; this listener only requests the ad and
                // adds no coins itself.
                if (GameManager.showWatchVideoTimer <= 0)
                {
                    ShowVideo();
                }

            });
        }
        else if (!SUGame.Get<SUAdmob>().isVideoLoaded())
        {
            Debug.Log("Không thể load video ");
        }
        // The game's own identifier in the claimed list marks the rating reward as already taken,
        // so the offer is not rebuilt.
        if (!GameManager.dataSave.listPakagesInstalled.Contains(Application.identifier))
        {
            GameObject item_RateApp = listView.AddItem();
            item_RateApp.name = "RateApp";
            GetFreeCoinsItem rateAppObject = item_RateApp.GetComponent<GetFreeCoinsItem>();
            rateAppObject.itemName.text = "Rate App";
            rateAppObject.itemDescription.text = "Get free coins";
            rateAppObject.coin = config.ratingCoin;
            rateAppObject.itemIcon.sprite = RateAppSpr;

            rateAppObject.bGet.onClick.AddListener(delegate ()
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL(GameManager.RateLinkAndroid);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    Application.OpenURL(GameManager.RateLinkIos);
                }

                // The reward is credited on click, right after the store page is opened, and the
                // row is removed so it cannot be claimed twice.
                GameManager.dataSave.listPakagesInstalled.Add(Application.identifier);
                listView.RemoveItem(item_RateApp);
                if (listView.listItem.Count <= 0)
                    tNoData.gameObject.SetActive(true);
                GameManager.dataSave.coin += SUGame.Get<SUAppInfo>().Config.ratingCoin;
                GameManager.SaveData();

            });
        }

        // For each configured app: not installed and not yet claimed adds an install offer;
        // already installed and unclaimed on Android credits the reward at once without showing a
        // row.
        for (int i = 0; i < config.installApps.Length; i++)
        {
            if (!GameManager.IsAppInstalled(config.installApps[i].package))
            {
                if (!GameManager.dataSave.listPakagesInstalled.Contains(config.installApps[i].package))
                {
                    GameObject itemObj = listView.AddItem();

                    GetFreeCoinsItem item = itemObj.GetComponent<GetFreeCoinsItem>();
                    item.appUrl = config.installApps[i].url;
                    item.coin = config.installApps[i].coin;
                    item.pakageName = config.installApps[i].package;
                    item.itemName.text = config.installApps[i].name;
                    itemObj.name = item.itemName.text;
                    item.itemDescription.text = config.installApps[i].description;

                    // The icon downloads in a coroutine, so the row appears before its image does.
                    StartCoroutine(GetUrl(config.installApps[i].icon, item.itemIcon));

                    // A per-iteration copy, because a for loop variable is shared by every closure
                    // and would hold its final value when clicked.
                    int _i = i;

                    item.bGet.onClick.AddListener(delegate ()
                    {
                        // On iPhone the reward is granted when the link is clicked; elsewhere the
                        // click only opens the link, and an Android credit waits for a later Start
                        // where IsAppInstalled finds the package.
                        if ((Application.platform == RuntimePlatform.IPhonePlayer) && !GameManager.dataSave.listPakagesInstalled.Contains(config.installApps[_i].package))
                        {
                            GameManager.dataSave.listPakagesInstalled.Add(config.installApps[_i].package);
                            GameManager.dataSave.coin += SUGame.Get<SUAppInfo>().Config.installApps[_i].coin;
                            listView.RemoveItem(itemObj);
                            GameManager.SaveData();
                        }
                        OpenUrl(item.appUrl);
                    });
                }
            }
            else
            {
                if ((Application.platform == RuntimePlatform.Android) && !GameManager.dataSave.listPakagesInstalled.Contains(config.installApps[i].package))
                {
                    GameManager.dataSave.listPakagesInstalled.Add(config.installApps[i].package);
                    GameManager.dataSave.coin += SUGame.Get<SUAppInfo>().Config.installApps[i].coin;
                    GameManager.SaveData();
                }
            }
        }

        // Also covers the case where every offer was skipped or claimed.
        if (listView.listItem.Count <= 0)
            tNoData.gameObject.SetActive(true);
        else
            tNoData.gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // Pauses again each time the panel is re-enabled, since Start runs only once per object.
        Time.timeScale = 0;
    }
    
    void Update()
    {
        // Refreshed every frame so rewards granted elsewhere show up without extra calls.
        tCoinValue.text = GameManager.dataSave.coin.ToString();
        // When video offers are switched off, hides the parent of the first inspector-assigned
        // item's icon; listItems is separate from the rows in listView.
        if (GameManager.isShowWatchVideo == false)
        {
            if (listItems[0].itemIcon.transform.parent.gameObject.activeInHierarchy)
            {
                listItems[0].itemIcon.transform.parent.gameObject.SetActive(false);
            }
        }
    }    

    void ShowVideo()
    {
        SUGame.Get<SUAnalytics>().LogEvent("GetFreeCoins", "Click", "Watch Video", 1);
        SUGame.Get<SUAdmob>().ShowVideoReward();        
    }

    void OpenUrl(string url)
    {
        Application.OpenURL(url);
    }

    /// <summary>
    /// Waits for the download, wraps the whole texture in a sprite pivoted at its bottom-left
    /// corner, then forces the icon to 81 by 81.
    /// </summary>
    IEnumerator GetUrl(string url, Image img)
    {
        WWW www = new WWW(url);
        yield return www;
        img.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0, 0));
        img.rectTransform.sizeDelta = new Vector2(81f, 81f);
    }

    public void Close()
    {
        // Restores normal time before hiding the panel's parent, undoing the pause from Start and
        // OnEnable.
        Time.timeScale = 1;
        gameObject.transform.parent.gameObject.SetActive(false);
    }

}
