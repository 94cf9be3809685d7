/*
 * One row of the free-coins list; setting coin also writes the amount onto the button label. Only
 * the row named WatchVideo does work each frame: while the shared GameManager.showWatchVideoTimer
 * is positive it hides the button and shows the remaining time, otherwise it shows the reward text
 * and brings the button back.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetFreeCoinsItem : MonoBehaviour
{
    public Image itemIcon;
    public Text itemName;
    public Text itemDescription;
    public Button bGet;
    public Text bGetText;

    private int _coin;
    public int coin
    {
        set
        {
            _coin = value;
            bGetText.text = _coin.ToString();
        }
        get { return _coin; }
    }

    public string appUrl;
    public string pakageName;

    void Update()
    {
        if (gameObject.name == "WatchVideo")
        {
            if (GameManager.showWatchVideoTimer > 0)
            {
                if(bGet.gameObject.activeInHierarchy)
                {
                    bGet.gameObject.SetActive(false);
                }    
                // Formats seconds as h:m:s without zero padding, for example 3725 gives 1:2:5.
                itemDescription.text = "Next Video in " + GameManager.showWatchVideoTimer / 3600 + ":" + (GameManager.showWatchVideoTimer / 60 % 60) + ":" + (GameManager.showWatchVideoTimer % 60);
            }
            else
            {
                itemDescription.text = "Get " + coin + " coins";
                if (bGet.gameObject.activeInHierarchy==false)
                {
                    bGet.gameObject.SetActive(true);
                }
            }
        }
    }
}
