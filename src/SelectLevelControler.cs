using UnityEngine;

/*
 * Holds what the level map's buttons share: the digit, star and button sprites, the avatar and
 * light ring that mark the chosen level, and the popup that starts it.
 */
public class SelectLevelControler : MonoBehaviour
{
    public static SelectLevelControler instance;

    public Sprite[] sprNumber;
    public Sprite star0, star;
    public Sprite[] sprBtn;
    public GameObject selectLevelPopup;
    public SelectLevelPopup selectLevelPopupScript;
    public GameObject avata, lightRing;

    void Awake()
    {
        instance = this;
    }
}
