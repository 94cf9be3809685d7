/*
 * Shows one cross-promotion entry: Init puts it into a loading state, LoadItem fetches the entry's
 * image through ImageCaching and keeps its link, and the image callback reveals the image and
 * buttons and raises a counter shared on SUCrossPromotion that can open the popup. A click opens
 * the stored link.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionItem : MonoBehaviour
{
	public bool loadBigImage;
	public Image img;
	public string url;
	public Button bigButton;
	public GameObject loadingObj;
	public GameObject downloadButton;

	public void Init() {
		bigButton.interactable = false;
		loadingObj.SetActive (true);
		downloadButton.SetActive (false);
		loaded = false;
	}

	public void LoadItem(CrossPromoJSON.Product item) {
		if (loadBigImage) {
			ImageCaching.LoadImage (item.image, new callback<Sprite> (OnImageLoaded));
		} else {
			ImageCaching.LoadImage (item.image, new callback<Sprite> (OnImageLoaded));
		}
		url = item.url;
	}

	void OnImageLoaded(Sprite sprite) {

		img.sprite = sprite;
		bigButton.interactable = true;
		downloadButton.SetActive (true);
		loadingObj.SetActive(false);

		SUGame.Get<SUCrossPromotion> ().loadAdCount++;
		// The counter is shared by all items, so with one big and two small items the third
		// finished image opens the popup for a returning user on scn_home, and every later image
		// opens it again.
		if (SUGame.Get<SUCrossPromotion> ().loadAdCount >= 3
			&& SUGame.Get<SUCrossPromotion> ().returnUser) {
			if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "scn_home") {
				SUGame.Get<SUCrossPromotion> ().ShowPopup ();
			}
		}
	}

	void Update() {
		if (loaded) {
			return;
		}
		// Turns the loading indicator clockwise at 60 degrees per second, independent of frame
		// rate through deltaTime.
		loadingObj.transform.Rotate(0, 0, -60 * Time.deltaTime);
	}

	bool loaded = false;
	public void OnClick() {
		Application.OpenURL(url);
	}
}
