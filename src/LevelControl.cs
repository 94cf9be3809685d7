/*
 * Runs one round of play: it builds the board, from level data in classic mode or at random in
 * endless mode, then tracks balls, score, stars and the mission target and decides win or loss.
 * Other components reach it through the static instance: Jar adds score, TargetEffect raises
 * targetValue and GetStarEffect reads scoreStar. Most logic sits in property setters, where score
 * updates the bar and stars, targetValue can trigger Win and numBall toggles the low-ball warning.
 * Win and Lose share the _haveWinner latch, so only the first ending runs unless BuyMoreBall
 * reopens play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour
{
    public Text outOffBallCoinValue, outOffBallTitle;
    /// <summary>
    /// Set once extra balls or time have been bought; after that, Lose skips the offer.
    /// </summary>
    private bool isBoughtBall = false;
    public GameObject warning;

    public GameObject shopCoin, outOffBall, pausePopup;
    public GameObject bChangeBall;

    public GameObject dropBallPrefap;

    public WinLoseNotification winLoseNotification;

    public static LevelControl instance;

    public static LevelDataModule levelData;
    public WinLosePopup winLosePopup;

    public int missionId;

    /// <summary>
    /// Score for a full bar; it is zero in endless mode, which turns off bar and star updates.
    /// </summary>
    private int scoreMax;

    private int _numBall;
    public Text tNumBall;

    private bool _isWarning;

    /// <summary>
    /// Setting true starts WarningEffect; setting false lets its loop end after the current pulse.
    /// Callers set it only when the state changes, so repeated updates do not start extra
    /// coroutines.
    /// </summary>
    bool isWarning
    {
        get { return _isWarning; }
        set
        {
            _isWarning = value;
            if (value)
            {
                StartCoroutine(WarningEffect());
            }
            else
            {
            }
        }
    }
    public int numBall
    {
        get { return _numBall; }
        set
        {
            _numBall = value;
            // Counts of 100 or more hide the label (endless uses 9999, the timer mission 999), and
            // nothing here shows it again.
            if (numBall < 100)
            {
                tNumBall.text = value.ToString();
            }
            else
            {
                tNumBall.gameObject.SetActive(false);
            }
            // The warning starts at five balls or fewer, for example when going from 6 to 5, and a
            // refill to 10 stops it.
            if (_numBall <= 5 && !isWarning)
            {
                isWarning = true;
            }
            else if (isWarning && _numBall > 5)
            {
                isWarning = false;
            }
        }
    }

    private int _score;
    public int bestScore;
    public int score
    {
        get { return _score; }
        set
        {
            _score = value;
            tScore.text = value.ToString();
            // With scoreMax 5000, a score of 3000 fills 0.6 of the bar, and CalcStar then gives
            // two stars.
            if (scoreMax > 0)
            {
                scoreBar.fillAmount = (float)value / scoreMax;
                CalcStar();
            }
        }
    }

    /// <summary>
    /// Starts at -1, so the first assignment of 0 in Start is accepted without spawning an effect.
    /// </summary>
    private int _star = -1;
    public Text tScore;
    public int star
    {
        get { return _star; }
        set
        {
            if (_star != value)
            {

                // Only increases are kept; each new star above zero plays a sound and sends a
                // GetStarEffect to slot value - 1.
                if (_star < value)
                {
                    _star = value;
                    if (_star > 0)
                    {
                        SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_GET_STAR);
                        GameObject p = Instantiate(getStarEffectPrefap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
                        p.GetComponent<GetStarEffect>().MoveToTarget(value - 1);
                    }
                }
            }
        }
    }

    public GameObject getStarEffectPrefap;

    private int _targetValue;
    public Text tTargetValue;
    public Image targetImage, scoreBar;
    public int targetValue
    {
        get { return _targetValue; }
        set
        {
            _targetValue = value;

            // Mission 3 (endless) stores the value but shows nothing and never wins by target.
            if (missionId == 3)
            {
                return;
            }
            // Mission 5 treats the value as seconds left.
            if (missionId == 5)
            {
                tTargetValue.text = value.ToString();
            }
            else if (missionId != 5)
            {
                tTargetValue.text = value.ToString() + "/" + targetNeed.ToString();
                // isSetWin makes reaching the target call Win only once; for example, the sixth
                // target in mission 1 shows 6/6 and wins.
                if (value >= targetNeed && !isSetWin)
                {
                    isSetWin = true;
                    Win();
                }
            }


        }
    }
    bool isSetWin = false;

    public GameObject[] scoreStar;

    public int targetNeed;

    public List<Sprite> listMissionSprites;

    void Awake()
    {
        instance = this;
        // Static data is loaded only if no earlier scene loaded it, so later rounds reuse it.
        if (GameManager.dataDic == null)
        {
            LoadGameData loadGameData = new LoadGameData();
            loadGameData.LoadData();
        }

        if (GameManager.dataSave == null)
        {
            GameManager.LoadSavedData();
            Debug.Log(GameManager.dataSave.ToString());
        }
    }

    /// <summary>
    /// Returns a random '1' to '5' with a 40% chance (rdValue 0 to 3 out of 0 to 9) and otherwise
    /// returns the given neighbour, so endless rows form runs of equal cells.
    /// </summary>
    private char randomChar(char _c)
    {
        int rdValue = Random.Range(0, 10);
        if (rdValue < 4)
        {
            int rd = Random.Range(0, 5);
            switch (rd)
            {
                case 0:
                    return '1';
                case 1:
                    return '2';
                case 2:
                    return '3';
                case 3:
                    return '4';
                case 4:
                    return '5';
                default:
                    return '1';
            }
        }
        else
        {
            return _c;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Must run before SetStar so that all three slots start hidden.
        star = 0;
        SetStar();
        // missionId is set before InitMission because the targetValue setter branches on it.
        // scoreMax is set after it, so the score = 0 below is the first bar update.
        if (GameManager.gameMode == GameManager.GameModeType.CLASSIC)
        {
            levelData = GameManager.dataDic[GameManager.curretnLevel];
            GameplayControl.instance.CreateTable(levelData.listLines);
            missionId = levelData.missionId;
            numBall = levelData.numBubble;
            InitMission(levelData.missionId);
            scoreMax = levelData.maxScore;
        }
        else
        {
            // In endless mode, mission 3 with 9999 balls hides the counter, and scoreMax 0 hides
            // star progress.
            missionId = 3;
            numBall = 9999;
            InitMission(3);
            scoreMax = 0;

            List<char[]> listLines = new List<char[]>();
            // Builds 15 rows of 11 cells. Row 0 starts from '1', each later cell copies its left
            // neighbour, and the first cell of each later row copies the cell above; odd rows end
            // with a fixed '0' at index 10.
            for (int i = 0; i < 15; i++)
            {
                char[] chars = new char[11];
                for (int j = 0; j < 11; j++)
                {
                    if (i % 2 == 0)
                    {
                        if (i == 0 && j == 0)
                        {
                            chars[j] = randomChar('1');
                        }
                        else if (j > 0)
                        {
                            chars[j] = randomChar(chars[j - 1]);
                        }
                        else
                        {
                            chars[j] = randomChar(listLines[i - 1][j]);
                        }
                    }
                    else
                    {
                        if (j == 10)
                        {
                            chars[j] = '0';
                        }
                        else if (j > 0)
                        {
                            chars[j] = randomChar(chars[j - 1]);
                        }
                        else
                        {
                            chars[j] = randomChar(listLines[i - 1][j]);
                        }
                    }
                }
                listLines.Add(chars);
            }

            GameplayControl.instance.CreateTable(listLines);
        }

        score = 0;
        // Both modes read the best score for curretnLevel, so that index must exist in stageDatas.
        bestScore = GameManager.dataSave.stageDatas[GameManager.curretnLevel].bestScore;
    }

    /// <summary>
    /// targetNeed is set before targetValue, so the setter shows, for example, "0/6" and does not
    /// win on 0 &gt;= 6. Mission 4 reads numAnimal from levelData, so the classic data must already
    /// be assigned.
    /// </summary>
    void InitMission(int _missionId)
    {
        switch (_missionId)
        {
            case 1:
                targetNeed = 6;
                targetValue = 0;
                targetImage.sprite = listMissionSprites[0];
                break;
            case 2:
                targetNeed = 5;
                targetValue = 0;
                targetImage.sprite = listMissionSprites[1];
                break;
            case 3:
                targetNeed = 0;
                targetValue = 0;
                targetImage.gameObject.SetActive(false);
                break;
            case 4:
                targetNeed = levelData.numAnimal;
                targetValue = 0;
                targetImage.sprite = listMissionSprites[2];
                break;
            // Timer mission: targetValue holds the seconds left, 999 balls hide the counter, and
            // CountDown runs every second starting one second in.
            case 5:
                targetValue = levelData.timer;
                targetNeed = 0;
                targetImage.sprite = listMissionSprites[3];
                numBall = 999;
                InvokeRepeating("CountDown", 1, 1);
                break;
        }
    }

    /// <summary>
    /// At 5 s or fewer the warning starts. At 0 the repeat is cancelled and, after a one-second
    /// wait, any enabled balls left mean a loss; otherwise the round is won.
    /// </summary>
    public void CountDown()
    {
        targetValue--;

        if (targetValue <= 5 && !isWarning)
        {
            isWarning = true;
        }

        if (targetValue <= 0)
        {
            CancelInvoke("CountDown");
            targetValue = 0;
            StartCoroutine(CheckLoseTimer());
            return;
        }
    }

    IEnumerator CheckLoseTimer()
    {
        yield return new WaitForSeconds(1);

        if (GameplayControl.instance.listEnabledBalls.Count > 0)
        {
            Lose();
        }
        else
        {
            Win();
            Debug.Log("Winnnnnnnnnnn");
        }
    }

    void CalcStar()
    {
        // The checks run in rising order and the star setter ignores decreases, so a jump from 0.1
        // to 0.95 fill awards stars 1, 2 and 3 in one call, each with its own effect. A fill of
        // exactly 0.914 still gives two stars.
        float fill = scoreBar.fillAmount;
        if (fill < 0.266f)
            star = 0;
        if (fill >= 0.266f)
            star = 1;
        if (fill >= 0.583f)
            star = 2;
        if (fill > 0.914f)
            star = 3;
    }

    /// <summary>
    /// Shows the slots for the current star count; values outside 0 to 3 change nothing.
    /// </summary>
    public void SetStar()
    {
        switch (star)
        {
            case 0:
                scoreStar[0].SetActive(false);
                scoreStar[1].SetActive(false);
                scoreStar[2].SetActive(false);
                break;
            case 1:
                scoreStar[0].SetActive(true);
                scoreStar[1].SetActive(false);
                scoreStar[2].SetActive(false);
                break;
            case 2:
                scoreStar[0].SetActive(true);
                scoreStar[1].SetActive(true);
                scoreStar[2].SetActive(false);
                break;
            case 3:
                scoreStar[0].SetActive(true);
                scoreStar[1].SetActive(true);
                scoreStar[2].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// End-of-round latch shared by Win and Lose.
    /// </summary>
    bool _haveWinner = false;
    public void Win()
    {
        if (!_haveWinner)
        {
            _haveWinner = true;
            // Stops the timer so it cannot end the round a second time.
            CancelInvoke("CountDown");
            StartCoroutine(WinCoroutine());
        }
    }

    public void Lose()
    {
        if (!_haveWinner)
        {
            _haveWinner = true;
            // A second loss, or any loss in endless mode, shows the lose notification at once.
            // Otherwise time is frozen and an offer of balls or time for coins appears, titled by
            // mission.
            if (isBoughtBall || GameManager.gameMode == GameManager.GameModeType.ENDLESS)
            {
                StartCoroutine(LoseCoroutine());
            }
            else
            {
                if (missionId == 5)
                {
                    outOffBallTitle.text = "Out Of Time";
                }
                else
                {
                    outOffBallTitle.text = "Out Of Ball";
                }
                outOffBallCoinValue.text = GameManager.dataSave.coin.ToString();
                Time.timeScale = 0;
                Debug.Log("LOOOOOOSE");

                outOffBall.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Declining the offer ends the round as a loss, and _haveWinner stays true.
    /// </summary>
    public void CloseOutOffBall()
    {
        outOffBall.SetActive(false);
        StartCoroutine(LoseCoroutine());
    }

    public void BuyMoreBall()
    {
        // Costs 50 coins, so 120 becomes 70. Ball missions get 10 balls and a fresh bullet, and
        // the timer mission gets 20 s and a restarted countdown; mission 3 gets neither.
        if (GameManager.dataSave.coin >= 50)
        {
            GameManager.dataSave.coin -= 50;
            if (missionId != 5 && missionId != 3)
            {
                numBall = 10;
                GameplayControl.instance.CreateNewBulletBall();
                isWarning = false;
            }
            else if (missionId == 5)
            {
                targetValue = 20;
                InvokeRepeating("CountDown", 1, 1);
                isWarning = false;
            }

            outOffBallCoinValue.text = GameManager.dataSave.coin.ToString();

            outOffBall.SetActive(false);
            Time.timeScale = 1;

            isBoughtBall = true;
            GameManager.SaveData();
            // Reopens the round so a later Win or Lose can run; because isBoughtBall is now set,
            // that Lose is final.
            _haveWinner = false;
        }
        else
        {
            shopCoin.SetActive(true);
        }
    }

    IEnumerator LoseCoroutine()
    {
        // Waits one frame before showing the notification.
        yield return null;
        winLoseNotification.gameObject.SetActive(true);
        winLoseNotification.isWinner = false;
    }

    IEnumerator WinCoroutine()
    {
        // Stops shooting, then drops every ball left on the board.
        GameplayControl.instance.canShot = false;
        GameplayControl.instance.endGame = true;
        yield return null;
        foreach (var item in GameplayControl.instance.listEnabledBalls)
        {
            item.Drop();
        }
        // Large placeholder counts (999 or 9999) become 8 bonus shots.
        if (numBall > 99)
        {
            numBall = 8;
        }
        if (numBall > 0)
        {
            yield return new WaitForSeconds(1f);
        }

        float dirXMax = 2f;
        float dirXMin = -2f;

        float dirX = 2;
        float dir = -1;
        // Each remaining ball launches from the bullet's position as a DropBallEffect with random
        // upward velocity and spin, and a new bullet is then made. The loop yields only when no
        // active bullet exists.
        while (numBall > 0)
        {
            if (GameplayControl.instance.currentBulletBall != null && GameplayControl.instance.currentBulletBall.gameObject.activeInHierarchy)
            {
                if (dir == -1 && dirX > dirXMin)
                {
                    dirX -= .5f;
                }
                else if (dir == -1 && dirX <= dirXMin)
                {
                    dir = 1;
                }
                else if (dir == 1 && dirX < dirXMax)
                {
                    dirX += .5f;
                }
                else if (dir == 1 && dirX >= dirXMax)
                {
                    dir = -1;
                }
                Vector3 vectorRad = new Vector3(Random.Range(-2, 2), Random.Range(12, 16), Random.Range(50, 100));
                GameObject p = Instantiate(dropBallPrefap, GameplayControl.instance.currentBulletBall.transform.position, Quaternion.Euler(0, 0, 0));
                DropBallEffect dropBallEffect = p.GetComponent<DropBallEffect>();
                dropBallEffect.rig.velocity = vectorRad;
                dropBallEffect.rig.angularVelocity = Random.Range(240f, 360f);
                dropBallEffect.type = GameplayControl.instance.currentBulletBall.type;
                GameplayControl.instance.currentBulletBall.gameObject.SetActive(false);
                GameplayControl.instance.CreateNewBulletBall();
                numBall--;
            }
            else
            {
                yield return null;
            }
        }
        // Waits until every dropped ball has been destroyed, by a Jar or otherwise.
        while (GameObject.FindGameObjectsWithTag("DropBall").Length > 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(1f);
        winLoseNotification.gameObject.SetActive(true);
        winLoseNotification.isWinner = true;
    }

    /// <summary>
    /// Pulses the ball counter, or the timer icon in mission 5, between white at 1x and red at
    /// 1.5x, taking 0.5 s each way in scaled time. _isWarning is checked only after each full
    /// pulse.
    /// </summary>
    IEnumerator WarningEffect()
    {
        Color col1 = new Color(1, 1, 1, 1);
        Color col2 = new Color(1, 0, 0, 1);
        Vector3 startScale = new Vector3(1f, 1f, 1);
        Vector3 endScale = new Vector3(1.5f, 1.5f, 1.5f);
        while (_isWarning)
        {
            float t = 0;
            while (t < 1)
            {
                t += Time.deltaTime * 2;
                if (missionId != 5)
                {
                    tNumBall.transform.localScale = Vector3.Lerp(startScale, endScale, t);
                    tNumBall.color = Color.Lerp(col1, col2, t);
                }
                else
                {
                    targetImage.transform.localScale = Vector3.Lerp(startScale, endScale, t);
                    targetImage.color = Color.Lerp(col1, col2, t);
                }
                yield return null;
            }
            while (t > 0)
            {
                t -= Time.deltaTime * 2;
                if (missionId != 5)
                {
                    tNumBall.transform.localScale = Vector3.Lerp(startScale, endScale, t);
                    tNumBall.color = Color.Lerp(col1, col2, t);
                }
                else
                {
                    targetImage.transform.localScale = Vector3.Lerp(startScale, endScale, t);
                    targetImage.color = Color.Lerp(col1, col2, t);
                }
                yield return null;
            }
        }
        // Only the ball counter is reset when the pulsing ends.
        tNumBall.transform.localScale = new Vector3(1, 1, 1);
        tNumBall.color = Color.white;
    }

    /// <summary>
    /// Only shows the pause popup; timeScale is not changed here.
    /// </summary>
    public void Pause()
    {
        pausePopup.SetActive(true);
    }
}
