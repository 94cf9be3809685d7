/*
 * Drives a UI level-select button: it shows the level number, picks a locked, current or passed
 * sprite by comparing its level with the saved highest unlocked level, and turns on one star
 * object per earned star. Awake builds the sprite lookup and caches the Image and RectTransform
 * before Start reads the save data, so GameManager.dataSave must already be loaded. A click on an
 * unlocked level records it as the last level, moves the avatar to the button, opens the level
 * popup and writes the save.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Awake and Start also run in edit mode, so the sprite and stars are applied in the editor as well
/// as in play.
/// </summary>
[ExecuteInEditMode]
public class ButtonLevel : MonoBehaviour
{
    public enum SpriteType
    {
        LOCK = 0,
        PASS = 1,
        PRE_PLAY = 2,
    }
    public int level;

    public GameObject[] stars;

    [System.Serializable]
    public struct SpriteStruct
    {

        public SpriteType spriteType;

        public Sprite spr;

    }
    public SpriteStruct[] sprites;

    public Text tLevel;

    private Image image;

    /// <summary>
    /// Built from sprites; when two entries share a SpriteType only the first one is kept.
    /// </summary>
    private Dictionary<SpriteType, Sprite> SpriteDic;

    public RectTransform rect;

    /// <summary>
    /// Local Y of the button, captured at the end of Start.
    /// </summary>
    public float Y;

    public SpriteType spriteType;
    void Awake()
    {
        image = GetComponent<Image>();
        tLevel.text = level.ToString();

        this.SpriteDic = new Dictionary<SpriteType, Sprite>();
        for (int i = 0; i < sprites.Length; i++)
        {
            if (!this.SpriteDic.ContainsKey(sprites[i].spriteType))
            {
                this.SpriteDic.Add(sprites[i].spriteType, sprites[i].spr);
            }
        }

        rect = GetComponent<RectTransform>();
    }

    // Use this for initialization
    void Start()
    {
        gameObject.name = "Level_" + level;
        // levelMax is the highest unlocked level: above it the button is locked and unlabeled,
        // equal to it is the level to play next, below it is passed.
        if (level > GameManager.dataSave.levelMax)
        {
            SetSprite(SpriteType.LOCK);
            tLevel.gameObject.SetActive(false);
        }
        else if (level == GameManager.dataSave.levelMax)
        {
            SetSprite(SpriteType.PRE_PLAY);
            tLevel.text = level.ToString();
        }
        else
        {
            SetSprite(SpriteType.PASS);
            tLevel.text = level.ToString();
        }
        // stageDatas is indexed directly by level, so the list needs at least level + 1 entries,
        // which GameManager pads it to; a star count above 3 or below 1 clears all three stars.
        if (GameManager.dataSave.stageDatas[level].star == 3)
        {
            stars[0].SetActive(true);
            stars[1].SetActive(true);
            stars[2].SetActive(true);
        }
        else if (GameManager.dataSave.stageDatas[level].star == 2)
        {
            stars[0].SetActive(true);
            stars[1].SetActive(true);
            stars[2].SetActive(false);
        }
        else if (GameManager.dataSave.stageDatas[level].star == 1)
        {
            stars[0].SetActive(true);
            stars[1].SetActive(false);
            stars[2].SetActive(false);
        }
        else
        {
            stars[0].SetActive(false);
            stars[1].SetActive(false);
            stars[2].SetActive(false);
        }
        Y = this.rect.localPosition.y;

        // The label is hidden here for every level, after the branches above have set its text.
        tLevel.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        // Only unlocked levels respond, and only while the popup is closed, so a second click does
        // not reopen or retarget it.
        if (!SelectLevelControler.instance.selectLevelPopup.activeInHierarchy && level <= GameManager.dataSave.levelMax)
        {
            GameManager.dataSave.lastLevel = level;
            SelectLevelControler.instance.avata.transform.position = this.transform.position;
            SelectLevelControler.instance.selectLevelPopupScript.level = level;
            SelectLevelControler.instance.selectLevelPopup.SetActive(true);

            // Saved right away so the chosen lastLevel survives a restart.
            GameManager.SaveData();
        }
    }

    private void SetSprite(SpriteType sprType)
    {
        if (image == null)
        {
            image = GetComponent<Image>();
        }
        // Rebuilds the lookup the same way Awake does if it is still null, so SetSprite does not
        // depend on Awake having run first.
        if (SpriteDic == null)
        {
            this.SpriteDic = new Dictionary<SpriteType, Sprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                if (!this.SpriteDic.ContainsKey(sprites[i].spriteType))
                {
                    this.SpriteDic.Add(sprites[i].spriteType, sprites[i].spr);
                }
            }
        }
        // The dictionary indexer throws if sprites has no entry for sprType.
        image.sprite = SpriteDic[sprType];
    }
}
