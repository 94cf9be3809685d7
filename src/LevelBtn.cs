/*
 * World-space level button drawn with SpriteRenderers: it shows the level number as up to four
 * digit sprites, picks a button sprite by comparing level with the saved levelMax, and shows one
 * star per earned star, all using sprites held by SelectLevelControler.instance. Start also
 * centers the camera on the last played level. Mouse down and up darken and restore the tint, and
 * a release on an unlocked level opens the level popup and saves the choice. OnValidate reruns the
 * same setup in the editor.
 */
using UnityEngine;

public class LevelBtn : MonoBehaviour
{
    public int level;
    private SpriteRenderer spr;

    public GameObject number;
    public GameObject[] numbers;
    public GameObject starGroup;
    public GameObject[] stars;

    void OnValidate()
    {
        // Any exception from the setup, such as when save data or the controller instance is not
        // available, is discarded.
        try
        {
            TextInit();
            StarInit();
        }
        catch (System.Exception)
        {
        }
    }

    void Start()
    {
        if (level == GameManager.dataSave.lastLevel)
        {
            // The camera moves only for buttons at y >= 7; lower ones leave it in place but still
            // get UpdateCamera.
            if (transform.position.y >= 7)
            {
                Camera.main.GetComponent<WorldCameraBehaviour>().targetPosition = new Vector3(0, transform.position.y, -10);
                Camera.main.transform.position = new Vector3(0, transform.position.y, -10);
            }
            Camera.main.GetComponent<WorldCameraBehaviour>().UpdateCamera();

        }
        spr = GetComponent<SpriteRenderer>();
        TextInit();
        StarInit();
    }

    void TextInit()
    {
        gameObject.name = "level_" + level;
        // Each digit character indexes sprNumber; level 42 enables numbers[0] and numbers[1] and
        // hides numbers[2] and numbers[3], and only the first four digits of a longer number are
        // shown.
        char[] number = level.ToString().ToCharArray();
        for (int i = 0; i < 4; i++)
        {
            if (i < number.Length)
            {
                numbers[i].SetActive(true);
                numbers[i].GetComponent<SpriteRenderer>().sprite = SelectLevelControler.instance.sprNumber[int.Parse(number[i].ToString())];
            }
            else
            {
                numbers[i].SetActive(false);
            }
        }
        // Shifts the digit group left by 0.15 per extra digit to keep it centered: one digit sits
        // at x 0, two at -0.15, three at -0.30, all at y -0.58.
        this.number.transform.localPosition = new Vector3(0, -0.58f, 0) - new Vector3((number.Length - 1) * 0.15f, 0, 0);
        // sprBtn index 2 is used for locked, 1 for the current level and 0 for passed levels; the
        // number is hidden only on locked buttons.
        if (level > GameManager.dataSave.levelMax)
        {
            SetSprite(2);
            this.number.SetActive(false);
        }
        else if (level == GameManager.dataSave.levelMax)
        {
            SetSprite(1);
            this.number.SetActive(true);
        }
        else
        {
            SetSprite(0);
            this.number.SetActive(true);
        }
    }

    void StarInit()
    {
        // Resets all three slots to the empty background on the parent and the filled star on the
        // child, then activates as many filled stars as were earned; counts outside 1 to 3 show
        // none.
        for (int i = 0; i < 3; i++)
        {
            stars[i].transform.parent.GetComponent<SpriteRenderer>().sprite = SelectLevelControler.instance.star0;
            stars[i].GetComponent<SpriteRenderer>().sprite = SelectLevelControler.instance.star;
        }
        int star = GameManager.dataSave.stageDatas[level].star;
        if (star == 3)
        {
            stars[0].SetActive(true);
            stars[1].SetActive(true);
            stars[2].SetActive(true);
        }
        else if (star == 2)
        {
            stars[0].SetActive(true);
            stars[1].SetActive(true);
            stars[2].SetActive(false);
        }
        else if (star == 1)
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
    }

    private void SetSprite(int number)
    {
        // Fetches the renderer on each call so it works from OnValidate, before Start has cached
        // spr.
        spr = GetComponent<SpriteRenderer>();
        spr.sprite = SelectLevelControler.instance.sprBtn[number];
    }

    public void OnMouseDown()
    {
        // Only RGB is changed, so alpha is kept; spr must already be set by Start or SetSprite.
        Color color = spr.color;
        color.r = 0.8f;
        color.g = 0.8f;
        color.b = 0.8f;
        spr.color = color;
    }

    public void OnMouseUp()
    {
        Color color = spr.color;
        color.r = 1;
        color.g = 1;
        color.b = 1;
        spr.color = color;
        // Time.timeScale > 0 blocks selection while a pausing panel such as free coins is open;
        // the avatar goes one unit above the button and the light ring on it.
        if (Time.timeScale > 0 && !SelectLevelControler.instance.selectLevelPopup.activeInHierarchy && level <= GameManager.dataSave.levelMax)
        {
            GameManager.dataSave.lastLevel = level;
            SelectLevelControler.instance.avata.transform.position = transform.position + new Vector3(0, 1, 0);
            SelectLevelControler.instance.selectLevelPopupScript.level = level;
            SelectLevelControler.instance.selectLevelPopup.SetActive(true);
            SelectLevelControler.instance.lightRing.transform.position = transform.position;
            GameManager.SaveData();
        }
    }
}
