/*
 * Fetches cross-promotion data from a server and shows it in a popup of one big and several small
 * items. Init records first launch in PlayerPrefs, puts the items into their loading state and
 * starts the request coroutine. The response is parsed as CrossPromoJSON; when at least three
 * products have both url and image the items load them, the more-games button appears and the
 * static loaded flag lets ShowPopup open the popup. The response also sets the minimum level for
 * the rate prompt, and a failed request is retried.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

[System.Serializable]
public class CrossPromoJSON
{
	[System.Serializable]
	public class Product
	{
		public string url;
		public string image;
		public bool isLoaded() {
			// A product counts only when both url and image are non-empty.
			return !string.IsNullOrEmpty (url) && !string.IsNullOrEmpty (image);
		}
	}
	[System.Serializable]
	public class ProductGroup
	{
		public Product big_ad;
		public Product[] small_ad;
	}
	[System.Serializable]
	public class NumberLevelPassRate
	{
		public int rate_condition;
	}
	public ProductGroup smart_more_app;
	public NumberLevelPassRate number_level_passed_to_rate;
}

public class SUCrossPromotion : BaseSUUnit
{
	[System.Serializable]
	public class Configuration
	{
		public int minLevelShowRate;
		public void SetMinLevelShowRate(int level) {
			minLevelShowRate = level;
		}
	}
	public int loadAdCount;
	public bool returnUser = false;
	/// <summary>
	/// Static, so the flag is shared by every instance and outlives scene changes.
	/// </summary>
	static bool isCrossPromotionLoaded = false;
	public static bool IsCrossPromotionLoaded{get{return isCrossPromotionLoaded;}}

	[SerializeField]
	private CrossPromotionItem bigAd;

	[SerializeField]
	private CrossPromotionItem[] smallAd;

	[SerializeField]
	private Configuration config;

	public Configuration Config{ get{ return config; } }

	public int android_id;
	public int iOS_id;
	/// <summary>
	/// id always returns the Android id, iOS included; it is the appId sent to the server.
	/// </summary>
	public int id{get{ return android_id; }}

	[SerializeField]
	private string crossPromotionURL = "http://203.0.113.10/product/index.php/Global_advertise/get_android_ad";

	[SerializeField]
	private GameObject adObj;

	[SerializeField]
	private GameObject moreGameButton;

	[SerializeField]
	private GameObject crossObj;

	[SerializeField]
	private GameObject loadingObj;

	[SerializeField]
	private float waitingTime;

	#region API Part

	/// <summary>
	/// Shows the popup. in Game Click More App
	/// </summary>
	public void ShowPopup()
	{
		// The click is logged before the loaded check, so it is counted even when no popup opens.
		SUGame.Get<SUAnalytics>().LogEvent("MoreApps","Click","MoreApps",1);
		if(!isCrossPromotionLoaded)
			return;
		if(!adObj.activeInHierarchy)
			adObj.SetActive(true);
		
	}

	public void HidePopup()
	{
		if(!isCrossPromotionLoaded)
			return;
		if(adObj.activeInHierarchy)
			adObj.SetActive(false);
	}

	public void ShowOnUI (bool show)
	{
		crossObj.SetActive(show);
	}

	#endregion

	public void Close()
	{
		adObj.SetActive (false);
	}

	#region implemented abstract members of BaseSUUnit

	string key_userOpened = "__OPENED_ONCE__";
	public override void Init()
	{
		int v = PlayerPrefs.GetInt (key_userOpened, 0);
		// A returning user is one whose key was written by an earlier launch; the first launch
		// writes 1 and saves at once.
		returnUser = (v == 1);
		Debug.Log ("Return user? " + returnUser);
		if (!returnUser) {
			PlayerPrefs.SetInt (key_userOpened, 1);
			PlayerPrefs.Save ();
		}
		
		bigAd.Init ();
		foreach (var item in smallAd) {
			item.Init();
		}

		StartCoroutine (LoadCrossPromotion ());
		StartCoroutine (Loading ());

		if (moreGameButton != null) {
			moreGameButton.SetActive (false);
		}
	}

	IEnumerator Loading()
	{
		yield return new WaitForSeconds (waitingTime);
	}

	IEnumerator LoadCrossPromotion()
	{
		bool reload = false;
		// Cleared on each attempt, retries included, so the popup stays closed until a full
		// success.
		isCrossPromotionLoaded = false;
		WWWForm form = new WWWForm ();
		form.AddField ("appId", id);
		
		using (WWW w = new WWW(crossPromotionURL, form.data)) {
			yield return w;
			
			if (string.IsNullOrEmpty (w.error)) {
				string stringResult = w.text;
				Debug.Log (stringResult);
				
				int loadedPopupCount = 0;
				CrossPromoJSON crossPromo = JsonUtility.FromJson<CrossPromoJSON> (stringResult);
				if (crossPromo.smart_more_app.big_ad.isLoaded ()) {
					loadedPopupCount ++;
				}
				foreach (var item in crossPromo.smart_more_app.small_ad) {
					if (item.isLoaded ()) {
						loadedPopupCount++;
					}
				}

				// Example: a valid big ad plus two valid small ads gives 3, enough to load; a
				// valid big ad plus one valid small ad gives 2, so the popup is turned off.
				if (loadedPopupCount >= 3) {
					loadedPopupCount = 0;
					bigAd.LoadItem (crossPromo.smart_more_app.big_ad);
					// Small products fill the slots in order, invalid ones included; slots beyond
					// the product count keep their loading state and products beyond the slot
					// count are dropped.
					foreach (var item in smallAd) {
						if (loadedPopupCount >= crossPromo.smart_more_app.small_ad.Length) {
							break;
						}
						item.LoadItem (crossPromo.smart_more_app.small_ad [loadedPopupCount++]);
					}
					
					if (moreGameButton != null) {
						moreGameButton.SetActive (true);
					}
					isCrossPromotionLoaded = true;
				}
				else {
					if (moreGameButton != null) {
						moreGameButton.gameObject.SetActive(false);
					}
					adObj.SetActive (false);
				}

				// Applied on every successful response, even when fewer than three products are
				// valid.
				config.SetMinLevelShowRate(crossPromo.number_level_passed_to_rate.rate_condition);
				
			}
			else {
				reload = true;
			}
		}
		// A failed request runs this coroutine again at once and without limit, after the WWW has
		// been disposed.
		if (reload) {
			yield return LoadCrossPromotion();
		}
	}

	#endregion
}
