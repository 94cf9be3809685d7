/*
 * Runs the shooting board for a bubble-matching level. CreateTable lays out a 50-row grid of Ball
 * objects from level text. Each frame, Update aims and fires the current BulletBall, scrolls the
 * board in endless mode, and acts on two countdowns that other code arms: clearAllMatchedTimer
 * leads to clearing matches, the drop check and the win/lose check, and moveBoardTimer leads to
 * moving the board. listAllBalls, listEnabledBalls and listMatchingBalls are shared with Ball and
 * other scripts through the static instance. Awake must run before anything reads instance, and
 * CreateTable must run before Update reaches the board code.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using UnityEngine.UI;

public class GameplayControl : MonoBehaviour
{
    public bool isTestDrop;

    public int maxLine = 50;

    /// <summary>
    /// Both start values are replaced in Start: minBoardYPos comes from the minBoardPos marker, and
    /// maxYPos is set 3.45 below it, or to 1.75 for mission 3. maxYPos is the world y that the
    /// lowest ball is moved to.
    /// </summary>
    float maxYPos = .75f;
    float minBoardYPos = 4.2f;

    /// <summary>
    /// Counts rows scrolled in endless mode. Integer division raises the scroll step by 0.001 for
    /// every 40 rows: a count of 39 gives 0.001, and a count of 80 gives 0.003.
    /// </summary>
    int EndlessModeUpdateBoardCount = 0;

    public Sprite[] backgrounds;
    public Image iBackground;

    /// <summary>
    /// Set when endless mode is lost; Update then stops scrolling the board.
    /// </summary>
    public bool endGame;

    public bool canShot = true;

    /// <summary>
    /// True while a CheckDropBall run is waiting out its delay, so Update does not start a second
    /// one.
    /// </summary>
    bool isCheckingDrop;

    /// <summary>
    /// Assigned in Awake, so other scripts can reach it from Start onwards.
    /// </summary>
    static public GameplayControl instance;


    public GameObject minBoardPos;

    public GameObject minJarPos;

    public GameObject jarGroup;
    public GameObject shotGroup;

    public GameObject ballPrefap;
    public GameObject ballDropEffectPrefap;

    public GameObject endlessDragonPrefap;

    public GameObject lastPosEndlessMode;

    public GameObject changeBallButton;

    public Animator pandaAnimator;

    /// <summary>
    /// Indexed [row][column]. Every row has 11 entries, and odd rows hold null at column 10. The
    /// endless-mode row rotation keeps each list index equal to the ball's y.
    /// </summary>
    public List<List<Ball>> listAllBalls;
    /// <summary>
    /// Balls with a non-empty type. Aiming hit tests, GetMaxY, GetMaxYBall, the colour checks and
    /// both end conditions read this list.
    /// </summary>
    public List<Ball> listEnabledBalls;
    /// <summary>
    /// Filled elsewhere; Update consumes it and empties it when clearAllMatchedTimer runs out.
    /// </summary>
    public List<Ball> listMatchingBalls;
    /// <summary>
    /// Filled by Ball.AddToNoDropList, starting from row 0; CheckDropBall drops every enabled ball
    /// that does not end up in it.
    /// </summary>
    public List<Ball> listNoDropBalls;

    public BulletBall currentBulletBall;

    public NextBulletBall nextBulletBallscr;

    public GameObject bulletBallPrefap;
    public GameObject moveBulletBallEffectPrefap;

    public Image powerBar;

    public Transform bulletBall;
    public Transform nextBulletBall;

    /// <summary>
    /// Spawn points for the current and next shot, captured once in Start.
    /// </summary>
    Vector3 bulletBallPos;
    Vector3 nextBulletBallPos;

    public GameObject directDotPrefap;

    /// <summary>
    /// A pool of 16 aiming dots, created hidden in Awake and reused while aiming.
    /// </summary>
    List<DirectDot> directDotList;

    /// <summary>
    /// Armed by other code; when it reaches within two frame-times of zero, Update resolves the
    /// matches.
    /// </summary>
    public float clearAllMatchedTimer;

    /// <summary>
    /// Armed by other code and by Start (0.1 s); on expiry Update calls MoveBoard.
    /// </summary>
    public float moveBoardTimer;

    public GameObject Board;

    /// <summary>
    /// Reference y for endless scrolling, taken from the board on the first frame while it is still
    /// 0. It drops by 0.45 for each row shift.
    /// </summary>
    float currentBoardY;

    /// <summary>
    /// True while MoveBoardCoroutine is animating. Firing is blocked until it clears, and a later
    /// MoveBoardCoroutine waits for it.
    /// </summary>
    public bool isMovingBoard;

    /// <summary>
    /// Set only while aiming inside the valid band; a release fires only if it is still true.
    /// </summary>
    bool isPressed;

    public int combo;


    int _power;
    /// <summary>
    /// The setter handles overflow and underflow. A value above 1000 plays the full sound, resets
    /// to 0 and turns the next ready shot into a power ball; exactly 1000 does not trigger it.
    /// Negatives clamp to 0. The bar shows _power / 1000, so 450 fills 0.45.
    /// </summary>
    public int power
    {
        get
        {
            return _power;
        }
        set
        {
            _power = value;
            if (_power > 1000)
            {
                SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_POWER_FULL);
                _power = 0;
                StartCoroutine(ChangeBulletBallToPower());
            }
            if (_power < 0)
            {
                _power = 0;
            }
            powerBar.fillAmount = _power / 1000f;
        }
    }

    /// <summary>
    /// Waits at least one frame, then until a current shot exists and is active. New shot balls are
    /// instantiated inactive, and the type must land on the ball the player will fire.
    /// </summary>
    IEnumerator ChangeBulletBallToPower()
    {
        yield return null;
        while (currentBulletBall == null || !currentBulletBall.gameObject.activeInHierarchy)
        {
            yield return null;
        }
        currentBulletBall.type = BallSpriteDefine.BallSpriteType.b_power;
    }


    /// <summary>
    /// Builds all 50 rows of 11 columns, whatever the data length. Even rows place 11 balls at x =
    /// 0.5 * column - 2.5, which spans -2.5 to 2.5. Odd rows place 10 balls shifted by 0.25. Rows
    /// step 0.45 downwards. Each data line must supply 11 chars for even rows and 10 for odd rows.
    /// Rows past the data are empty (b_0).
    /// </summary>
    public void CreateTable(List<char[]> _listLines)
    {
        // Ball positions are set in world space before parenting, and parenting keeps world
        // position. So with the board at y 0.3, a row 2 ball gets local y -0.9 - 0.3 = -1.2.
        // Resetting first keeps those local offsets the same on every call.
        Board.transform.position = new Vector3(0f, .3f, 0f);
        listAllBalls = new List<List<Ball>>();
        listEnabledBalls = new List<Ball>();
        for (int y = 0; y < 50; y++)
        {
            var newRow = new List<Ball>();
            for (int x = 0; x < 11; x++)
            {
                if (y % 2 == 0)
                {
                    GameObject newBall = Instantiate(ballPrefap, new Vector3(.5f * x - 2.5f, -0.45f * y, 0f), Quaternion.Euler(0f, 0f, 0f));

                    newBall.transform.parent = Board.transform;


                    Ball newBallScr = newBall.GetComponent<Ball>();
                    newRow.Add(newBallScr);
                    newBallScr.x = x;
                    newBallScr.y = y;

                    if (y < _listLines.Count)
                    {
                        newBallScr.type = BallSpriteDefine.instance.ConvertDataCharToType(_listLines[y][x]);
                        // Only non-empty balls join listEnabledBalls, and the Contains check keeps
                        // each ball in it once.
                        if (newBallScr.type != BallSpriteDefine.BallSpriteType.b_0 && !listEnabledBalls.Contains(newBallScr))
                        {
                            listEnabledBalls.Add(newBallScr);
                        }
                    }
                    else
                    {
                        newBallScr.type = BallSpriteDefine.BallSpriteType.b_0;
                    }
                }
                else
                {
                    if (x < 10)
                    {
                        GameObject newBall = Instantiate(ballPrefap, new Vector3(0.25f + .5f * x - 2.5f, -0.45f * y, 0f), Quaternion.Euler(0f, 0f, 0f));

                        newBall.transform.parent = Board.transform;

                        Ball newBallScr = newBall.GetComponent<Ball>();
                        newRow.Add(newBallScr);

                        newBallScr.x = x;
                        newBallScr.y = y;

                        if (y < _listLines.Count)
                        {
                            newBallScr.type = BallSpriteDefine.instance.ConvertDataCharToType(_listLines[y][x]);
                            if (newBallScr.type != BallSpriteDefine.BallSpriteType.b_0 && !listEnabledBalls.Contains(newBallScr))
                            {
                                listEnabledBalls.Add(newBallScr);
                            }
                        }
                        else
                        {
                            newBallScr.type = BallSpriteDefine.BallSpriteType.b_0;
                        }
                    }
                    else
                    {
                        // The null placeholder keeps every row at 11 entries, so [y][x] indexing
                        // stays valid for all x.
                        newRow.Add(null);
                    }

                }
            }
            listAllBalls.Add(newRow);
        }

        // Neighbours are linked only after the whole grid exists, because GetSatelliteBalls needs
        // the surrounding balls to be present.
        for (int i = 0; i < listAllBalls.Count; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                if (listAllBalls[i][j] != null)
                    listAllBalls[i][j].GetSatelliteBalls();
            }
        }
        // Classic mode raises the board in proportion to the deepest filled row: maxY 10 gives y
        // 4.75. Other modes use the fixed height 8.55.
        int maxY = GetMaxY();
        if (GameManager.gameMode == GameManager.GameModeType.CLASSIC)
        {
            Board.transform.position = new Vector3(0f, maxY * .475f, 0f);
        }
        else
        {
            Board.transform.position = new Vector3(0f, 8.55f, 0f);
        }
    }

    /// <summary>
    /// Sizes the camera first, registers the singleton, and pools 16 hidden aiming dots.
    /// </summary>
    void Awake()
    {
        CalcCameraSize();
        nextBulletBallscr = nextBulletBall.GetComponent<NextBulletBall>();
        combo = 0;
        powerBar.fillAmount = 0f;
        listMatchingBalls = new List<Ball>();
        instance = this;
        directDotList = new List<DirectDot>();
        for (int i = 0; i < 16; i++)
        {
            GameObject newDot = Instantiate(directDotPrefap, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
            DirectDot newDotScr = newDot.GetComponent<DirectDot>();
            directDotList.Add(newDotScr);
            newDot.SetActive(false);
        }
    }


    /// <summary>
    /// Runs in this order each frame: aim and fire, endless scrolling (skipped while paused or
    /// after endGame), match resolution, then board movement.
    /// </summary>
    void Update()
    {
        ShotBall();
        if (!endGame && GameManager.gameMode == GameManager.GameModeType.ENDLESS)
        {
            if (Time.timeScale > 0)
                MoveBoardEndlessMode();
        }
        if (clearAllMatchedTimer > 0f)
        {
            clearAllMatchedTimer -= Time.deltaTime;
            // The timer fires once it is within two frame-times of zero. With 0.03 left and a
            // delta of 0.016, it drops to 0.014, which is at most 0.032, so it fires this frame.
            if (clearAllMatchedTimer <= Time.deltaTime * 2f)
            {
                clearAllMatchedTimer = 0f;

                // Three or more matched balls raise combo and clear with a 0.02 s stagger per
                // ball. A smaller group resets combo and costs 100 power, which the setter clamps
                // at 0.
                if (listMatchingBalls.Count >= 3)
                {
                    combo++;
                    for (int i = 0; i < listMatchingBalls.Count; i++)
                    {
                        listMatchingBalls[i].Clear(i * .02f, true);
                    }
                }
                else
                {
                    combo = 0;
                    power -= 100;
                }
                listMatchingBalls.Clear();
                // The drop check runs after every resolution, whether or not balls were cleared.
                if (!isCheckingDrop)
                {
                    StartCoroutine(CheckDropBall());
                }
            }
        }
        if (moveBoardTimer > 0f)
        {
            moveBoardTimer -= Time.deltaTime;

            if (moveBoardTimer <= Time.deltaTime * 2f)
            {
                moveBoardTimer = 0f;
                MoveBoard();
            }
        }
        // Turns the change-ball button one degree per rendered frame.
        changeBallButton.transform.localEulerAngles = new Vector3(0f, 0f, Time.frameCount);
    }

    /// <summary>
    /// Logs the screen, picks a background, queues the first shot, and derives the board limits
    /// from the scene markers. Mission 3 switches to the scrolling setup.
    /// </summary>
    void Start()
    {
        SUGame.Get<SUAnalytics>().LogScreen("Gameplay" + " + Level " + GameManager.curretnLevel);
        SUGame.Get<SUCrossPromotion>().gameObject.SetActive(false);

        GameManager.gameplayCount++;
        SetBackground();
        StartCoroutine(CreateNewShotBall());
        jarGroup.transform.position = new Vector3(0f, minJarPos.transform.position.y, 0f);
        Debug.Log(jarGroup.transform.position.y);

        minBoardYPos = minBoardPos.transform.position.y;
        // The lowest ball is aimed 3.45 units below the board's minimum y.
        maxYPos = minBoardYPos - (3.45f);
        moveBoardTimer = 0.1f;
        bulletBallPos = bulletBall.transform.position;
        // z is flattened to 0 so spawned shots and effects share the 2D plane.
        bulletBallPos = new Vector3(bulletBallPos.x, bulletBallPos.y, 0f);
        Debug.Log("bulletballpos : " + bulletBallPos.z);
        nextBulletBallPos = nextBulletBall.transform.position;

        LevelControl.instance.tNumBall.rectTransform.position = LevelControl.instance.bChangeBall.transform.position;
        powerBar.rectTransform.parent.position = new Vector3(bulletBallPos.x, bulletBallPos.y - .217f, 0f);
        powerBar.rectTransform.parent.gameObject.SetActive(true);

        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
        foreach (GameObject otherItem in items)
        {
            Item itemScr = otherItem.GetComponent<Item>();

            itemScr.tNumValue.transform.position = new Vector3(itemScr.transform.position.x - .1f, itemScr.transform.position.y - .2f);
        }

        // Mission 3 hides the board sprite, shows the loss line, targets y 1.75, and spawns a
        // dragon every 15 s after a 1 s delay.
        if (LevelControl.instance.missionId == 3)
        {
            Board.GetComponent<SpriteRenderer>().enabled = false;
            lastPosEndlessMode.SetActive(true);
            maxYPos = 1.75f;
            InvokeRepeating("CreateEndlessDragon", 1f, 15f);
        }

        Application.targetFrameRate = 120;
    }

    /// <summary>
    /// Holding the button inside the band between y -2.4 and minBoardYPos lays out the guide. Dots
    /// sit 0.5 units apart along the aim, are mirrored once off the walls at ±2.5352, and stop at
    /// the first dot within 0.4 of an enabled ball. Releasing fires the shot if it is at rest and
    /// the board is still.
    /// </summary>
    void ShotBall()
    {
        if (Input.GetMouseButton(0) && LevelControl.instance.numBall > 0 && Time.timeScale > 0f && canShot && currentBulletBall != null && currentBulletBall.isActiveAndEnabled)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mousePos = new Vector3(mousePos.x, mousePos.y, 0f);

            if (mousePos.y < minBoardYPos && mousePos.y > -2.4f)
            {
                mousePos = new Vector3(mousePos.x, mousePos.y, currentBulletBall.transform.position.z);
                Vector3 direct = mousePos - currentBulletBall.transform.position;
                direct.Normalize();

                isPressed = true;

                // 15 means "no reflection" and "no hit" respectively. minX records the first
                // reflected dot, and minY the first dot that touches a ball.
                int minX = 15;
                int minY = 15;

                for (int i = 0; i < directDotList.Count; i++)
                {
                    DirectDot dot = directDotList[i];
                    Vector3 dotPos = currentBulletBall.transform.position + (direct * i) / 2f;
                    // Mirrors across the wall: x becomes 5.0704 - x, so 2.8 becomes 2.2704. Only
                    // one bounce is modelled.
                    if (dotPos.x > 2.5352f)
                    {
                        dotPos = new Vector3(2.5352f - (-2.5352f + dotPos.x), dotPos.y, dotPos.z);
                        if (i < minX)
                        {
                            minX = i;
                        }
                    }
                    dot.transform.position = dotPos;
                    if (dotPos.x < -2.5352f)
                    {
                        // Mirror across the left wall: -2.8 becomes -2.2704.
                        dotPos = new Vector3(-2.5352f + ((-2.5352f) - dotPos.x), dotPos.y, dotPos.z);
                        if (i < minX)
                        {
                            minX = i;
                        }
                    }
                    dot.transform.position = dotPos;

                    dot.isHitingOnBall = false;

                    for (int j = listEnabledBalls.Count - 1; j >= 0; j--)
                    {
                        Ball otherBall = listEnabledBalls[j];
                        float dist = Vector3.Distance(dotPos, otherBall.transform.position);
                        if (dist <= .4f)
                        {
                            dot.isHitingOnBall = true;
                            minY = i;
                            break;
                        }
                    }

                    // After the first hit, the remaining dots are not repositioned.
                    if (minY < 15)
                    {
                        break;
                    }
                }
                for (int i = 0; i < 15; i++)
                {
                    DirectDot dot = directDotList[i];
                    // Dots are shown up to the hit and at most three past the first bounce. A
                    // bounce at dot 5 shows dots 0 to 8. A dot that overlaps a ball stays hidden.
                    if (i < minY && i < minX + 4)
                    {
                        if (dot.isHitingOnBall)
                        {
                            dot.gameObject.SetActive(false);
                        }
                        else
                        {
                            dot.gameObject.SetActive(true);
                            // GetMouseButtonDown is true only on the press frame, so the staggered
                            // 0.08 s dot animation starts once per press.
                            if (Input.GetMouseButtonDown(0))
                            {
                                dot.StartAnimation(i * .08f);
                            }
                        }	
                    }
                    else
                    {
                        dot.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                // Leaving the band cancels the aim, so releasing there does not fire.
                isPressed = false;
                for (int i = 0; i < directDotList.Count; i++)
                {
                    directDotList[i].ani.enabled = false;
                    directDotList[i].gameObject.SetActive(false);
                }
            }
        }
        if (Input.GetMouseButtonUp(0) && isPressed && canShot && currentBulletBall != null)
        {
            // Fires only if the shot is at rest, is active, and the board is not moving.
            if (currentBulletBall.rig2D.velocity.magnitude == 0f && 
                currentBulletBall != null && currentBulletBall.isActiveAndEnabled && !isMovingBoard)
            {
                Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos = new Vector3(mousePos.x, mousePos.y, currentBulletBall.transform.position.z);
                Vector3 direct = mousePos - currentBulletBall.transform.position;
                direct.Normalize();

                // The shot travels at 15 units per second along the aim direction.
                currentBulletBall.rig2D.velocity = direct * 15f;

                float wallY = 0f;
                // wallGoalY is the y where the straight path meets the wall at x = ±2.7852; the
                // side is picked by which half of the screen was pressed. From (0, -2) with
                // direction (0.6, 0.8): 2.7852 * 0.8 / 0.6 - 2 ≈ 1.71.
                if (mousePos.x > 0)
                {
                    wallY = ((2.7852f - currentBulletBall.transform.position.x) * direct.y) / direct.x + currentBulletBall.transform.position.y;
                }
                else
                {
                    wallY = ((-2.7852f - currentBulletBall.transform.position.x) * direct.y) / direct.x + currentBulletBall.transform.position.y;
                }

                currentBulletBall.wallGoalY = wallY;
                pandaAnimator.Play(0);
                // The coroutine's numBall > 1 check runs at once, before the decrement below. With
                // 2 shots left a new ball is made, with 1 left none is.
                StartCoroutine(CreateNewShotBall());

                LevelControl.instance.numBall--;
            }
        }
        // Any release hides the guide, even one that did not fire.
        if (Input.GetMouseButtonUp(0))
        {
            for (int i = 0; i < directDotList.Count; i++)
            {
                directDotList[i].ani.enabled = false;
                directDotList[i].gameObject.SetActive(false);
            }
            isPressed = false;
        }
    }

    /// <summary>
    /// After a 0.5 s delay, marks every ball connected to row 0 as held, then drops every enabled
    /// ball that is not held. The flags are reset before marking so earlier results do not carry
    /// over. It then starts the win/lose check.
    /// </summary>
    IEnumerator CheckDropBall()
    {
        isCheckingDrop = true;
        listNoDropBalls.Clear();
        yield return new WaitForSeconds(.5f);
        for (int j = 0; j < 11; j++)
        {
            Ball tempBall = listAllBalls[0][j];
            if (tempBall != null && tempBall.type != BallSpriteDefine.BallSpriteType.b_0)
            {
                tempBall.AddToNoDropList();
            }
        }

        foreach (Ball otherBall in listEnabledBalls)
        {
            if (otherBall != null)
            {
                otherBall.isNoDrop = false;
            }
        }

        foreach (Ball otherBall in listNoDropBalls)
        {
            otherBall.isNoDrop = true;
        }

        foreach (Ball otherBall in listEnabledBalls)
        {
            if (otherBall != null)
            {
                if (!otherBall.isNoDrop)
                {
                    otherBall.Drop();
                }
            }
        }
        isCheckingDrop = false;
        StartCoroutine(DropBall());
        StartCoroutine(CheckWinLose());
    }
    IEnumerator DropBall()
    {
        yield return null;
    }

    /// <summary>
    /// Waits until no TargetEffect objects remain, plus 0.2 s. It then rerolls the ready shots to
    /// colours still on the board. Win is mission 5 with a positive target and an empty board; lose
    /// is balls remaining with no shots left.
    /// </summary>
    IEnumerator CheckWinLose()
    {
        while (GameObject.FindGameObjectsWithTag("TargetEffect").Length > 0)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);

        // Power and the b_n, b_p and b_e special types keep their type; only ordinary colours are
        // rerolled.
        if (currentBulletBall != null &&
        currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_power &&
        currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_n &&
        currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_p &&
        currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_e)
        {
            int ti = 0;
            // Random.Range(1, 6) with ints yields types 1 to 5. CheckHaveColorInBoard is true on
            // an empty board, so no reroll happens then.
            while (!CheckHaveColorInBoard(currentBulletBall.type) && ti < 10)
            {
                ti++;
                currentBulletBall.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 6);
            }
            // After ten failed tries, one more unchecked random type is assigned.
            if (ti >= 10)
            {
                currentBulletBall.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 6);
            }
        }

        int tj = 0;
        // The next shot gets the same reroll, capped at ten tries, with no special-type exemption.
        while (!CheckHaveColorInBoard(nextBulletBallscr.type) && tj < 10)
        {
            tj++;
            nextBulletBallscr.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 6);
        }

        if (LevelControl.instance.missionId == 5 && LevelControl.instance.targetValue > 0 && listEnabledBalls.Count <= 0)
        {
            Debug.Log("WINnnnnnnnnnnnnnnnnnnnnn");
            LevelControl.instance.Win();
            yield break;
        }


        if (listEnabledBalls.Count > 0 && LevelControl.instance.numBall == 0)
        {
            LevelControl.instance.Lose();
            yield break;
        }
    }

    public void CreateNewBulletBall()
    {
        StartCoroutine(CreateNewShotBall());
    }

    /// <summary>
    /// Does nothing unless more than one shot remains. After 0.2 s it spawns the shot inactive at
    /// the shot point and makes it current at once. The move effect from the next-shot slot targets
    /// it, and ShotBall's isActiveAndEnabled check keeps it from firing while inactive.
    /// </summary>
    IEnumerator CreateNewShotBall()
    {
        if (LevelControl.instance.numBall > 1)
        {
            yield return new WaitForSeconds(.2f);
            GameObject newShotBall = Instantiate(bulletBallPrefap, bulletBallPos, Quaternion.Euler(0f, 0f, 0f));
            newShotBall.SetActive(false);
            currentBulletBall = newShotBall.GetComponent<BulletBall>();

            GameObject moveBulltBallEffect = Instantiate(moveBulletBallEffectPrefap, nextBulletBallPos, Quaternion.Euler(0f, 0f, 0f));
            BulletBallChangeEffect scr = moveBulltBallEffect.GetComponent<BulletBallChangeEffect>();
            scr.startObj = nextBulletBall.gameObject;
            scr.endObj = newShotBall;
            scr.Move();			
        }
    }

    /// <summary>
    /// Returns the deepest row index among enabled balls, or 0 for an empty list. Entries are read
    /// without a null check.
    /// </summary>
    public int GetMaxY()
    {
        int maxY = 0;

        for (int i = 0; i < listEnabledBalls.Count; i++)
        {
            Ball ball = listEnabledBalls[i];
            if (ball.y > maxY)
                maxY = ball.y;
        }

        return (maxY);
    }

    /// <summary>
    /// Returns the enabled ball with the largest y, skipping null entries. Because the comparison
    /// is strictly greater than 0, balls in row 0 are never returned: a board with only row 0 left
    /// yields null.
    /// </summary>
    public Ball GetMaxYBall()
    {
        int maxY = 0;
        Ball ret = null;

        for (int i = 0; i < listEnabledBalls.Count; i++)
        {
            Ball ball = listEnabledBalls[i];

            if (ball != null)
            {
                if (ball.y > maxY)
                {
                    maxY = ball.y;
                    ret = ball;
                }
            }
        }

        return (ret);
    }

    /// <summary>
    /// Mission 3 positions its board through the endless scroll instead.
    /// </summary>
    void MoveBoard()
    {
        if (LevelControl.instance.missionId != 3)
        {
            StartCoroutine(MoveBoardCoroutine());
        }
    }

    /// <summary>
    /// After a 1 s wait, lerps the board down one row (0.45). The step is one frame's deltaTime
    /// when the goal is lower than that, otherwise a tenth of it; at delta 0.016 the slow step
    /// takes about 625 frames. It then rotates the rows like MoveBoardEndlessMode and restarts
    /// itself. It declares a loss if the lowest ball is under the loss line.
    /// </summary>
    IEnumerator MoveBoardEndless()
    {
        yield return new WaitForSeconds(1);
        var startPos = Board.transform.position;
        var endPos = new Vector3(startPos.x, startPos.y - 0.45f, 0);

        Ball maxYBall = GetMaxYBall();

        var speed = Time.deltaTime / 10;

        if (maxYBall != null)
        {
            Vector3 goalPos = new Vector3(Board.transform.position.x, Board.transform.position.y + (maxYPos - maxYBall.transform.position.y), 0f);
            if (maxYBall.transform.position.y < lastPosEndlessMode.transform.position.y)
            {
                LevelControl.instance.Lose();
                yield break;
            }

            if(goalPos.y < endPos.y)
            {
                speed = Time.deltaTime;
            }
            else
            {
                speed = Time.deltaTime / 10;
            }
        }

        var t = 0f;

        while (t < 1)
        {
            t += speed;
            Board.transform.position = Vector3.Lerp(startPos, endPos, t);
            yield return null;
        }

        for (int i = 0; i < listAllBalls.Count; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                Ball ball = listAllBalls[i][j];
                if (ball != null)
                {
                    ball.y++;
                    if (ball.y == listAllBalls.Count)
                    {
                        ball.y = 0;
                        ball.gameObject.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + (listAllBalls.Count * .45f), 0f);
                        int rand = Random.Range(0, 100);
                        if (rand > 10)
                        {
                            ball.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 5);
                        }
                        else
                        {
                            var r = (BallSpriteDefine.BallSpriteType)Random.Range(6, 28);
                            if (r >= BallSpriteDefine.BallSpriteType.b_n && r <= BallSpriteDefine.BallSpriteType.b_6 || r >= BallSpriteDefine.BallSpriteType.b_n_1 && r <= BallSpriteDefine.BallSpriteType.b_n_2)
                            {
                                ball.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 5);
                            }
                            else
                            {
                                ball.type = r;
                            }
                        }
                        listEnabledBalls.Add(ball);
                    }
                }
            }
        }

        var tempListBall = listAllBalls[listAllBalls.Count - 1];
        listAllBalls.Insert(0, tempListBall);
        listAllBalls.RemoveAt(listAllBalls.Count - 1);




        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 11; j++)
            {
                Ball temp = listAllBalls[i][j];
                if (temp != null)
                {
                    if (temp.y == 0 || temp.y == 1)
                    {
                        temp.GetSatelliteBalls();
                    }
                }
            }
        }

        StartCoroutine(MoveBoardEndless());
    }

    /// <summary>
    /// Waits for any running move, then lerps the board so the lowest ball's world y reaches
    /// maxYPos. The step is deltaTime * 2 / distance, which moves about 2 units per second: a
    /// 1-unit move takes 0.5 s.
    /// </summary>
    IEnumerator MoveBoardCoroutine()
    {
        while (isMovingBoard)
        {
            yield return null;
        }

        Ball maxYBall = GetMaxYBall();

        if (maxYBall != null)
        {
            Vector3 startPos = Board.transform.position;
            Vector3 endPos = new Vector3(Board.transform.position.x, Board.transform.position.y + (maxYPos - maxYBall.transform.position.y), 0f);

            if (startPos.y != endPos.y)
            {

                // Mission 3 never moves the board upwards.
                if (LevelControl.instance.missionId == 3 && startPos.y < endPos.y)
                {
                    yield break;
                }
                isMovingBoard = true;

                float t = 0f;

                while (t < 1)
                {
                    yield return null;

                    t += Time.deltaTime * 2f / Mathf.Abs(startPos.y - endPos.y);
                    Board.transform.position = Vector3.Lerp(startPos, endPos, t);
                    // Outside mission 3 the board is never lowered below minBoardYPos; crossing it
                    // snaps the board there and ends the move.
                    if (Board.transform.position.y < minBoardYPos && LevelControl.instance.missionId != 3)
                    {
                        Board.transform.position = new Vector3(0f, minBoardYPos, 0f);
                        isMovingBoard = false;
                        yield break;
                    }
                }

                isMovingBoard = false;

            }
        }
        else
        {
            // With no ball below row 0, the board rests at minBoardYPos.
            Board.transform.position = new Vector3(0f, minBoardYPos, 0f);
            isMovingBoard = false;
        }
    }

    /// <summary>
    /// Allowed only at normal speed, for an ordinary colour (above 0 and below b_n), with more than
    /// one shot left. Two effects move between the current and next slots in opposite directions;
    /// no type is changed here.
    /// </summary>
    public void ChangeBallClick()
    {
        if (Time.timeScale == 1)
        {
            if (currentBulletBall != null && currentBulletBall.type < BallSpriteDefine.BallSpriteType.b_n && currentBulletBall.type > 0 && LevelControl.instance.numBall > 1)
            {

                SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_SWAP_BALL);

                GameObject moveBulltBallEffect_1 = Instantiate(moveBulletBallEffectPrefap, nextBulletBallPos, Quaternion.Euler(0f, 0f, 0f));
                BulletBallChangeEffect scr_1 = moveBulltBallEffect_1.GetComponent<BulletBallChangeEffect>();
                scr_1.startObj = nextBulletBall.gameObject;
                scr_1.endObj = currentBulletBall.gameObject;
                scr_1.Move();

                GameObject moveBulltBallEffect_2 = Instantiate(moveBulletBallEffectPrefap, bulletBallPos, Quaternion.Euler(0f, 0f, 0f));
                BulletBallChangeEffect scr_2 = moveBulltBallEffect_2.GetComponent<BulletBallChangeEffect>();
                scr_2.startObj = currentBulletBall.gameObject;
                scr_2.endObj = nextBulletBall.gameObject;
                scr_2.Move();
            }
        }
    }

    /// <summary>
    /// True for an empty board, and otherwise only if some non-null enabled ball has the given
    /// type.
    /// </summary>
    public bool CheckHaveColorInBoard(BallSpriteDefine.BallSpriteType _type)
    {
        if (listEnabledBalls.Count <= 0)
        {
            return true;
        }
        bool ret = false;
        for (int i = 0; i < listEnabledBalls.Count; i++)
        {
            Ball ball = listEnabledBalls[i];
            if (ball != null)
            {
                if (ball.type == _type)
                {
                    ret = true;
                    break;
                }
            }
        }
        return (ret);
    }


    /// <summary>
    /// Invoked every 15 s for mission 3, spawning a dragon at the jar group's position.
    /// </summary>
    private void CreateEndlessDragon()
    {
        var pos = jarGroup.transform.position;
        Instantiate(endlessDragonPrefap, pos, Quaternion.Euler(0f, 0f, 0f));
    }


    /// <summary>
    /// Scrolls the board down by a per-frame amount that is not scaled by deltaTime: 0.001 plus
    /// 0.001 per 40 rows scrolled, or 0.02 while the lowest ball is above maxYPos. The level is
    /// lost once the lowest ball passes below the loss marker.
    /// </summary>
    void MoveBoardEndlessMode()
    {
        if (currentBoardY == 0)
        {
            currentBoardY = Board.transform.position.y;
        }
        Ball maxYBall = GetMaxYBall();
        float moveBoardSpeed = 0.001f + EndlessModeUpdateBoardCount / 40 * 0.001f;
        if (maxYBall != null)
        {
            Vector3 goalPos = new Vector3(Board.transform.position.x, Board.transform.position.y + (maxYPos - maxYBall.transform.position.y), 0);
            if (maxYBall.transform.position.y < lastPosEndlessMode.transform.position.y)
            {
                endGame = true;
                LevelControl.instance.Lose();
                return;
            }
            if (maxYBall.transform.position.y > maxYPos)
            {
                moveBoardSpeed = 0.02f;
            }
        }
        Board.transform.position += new Vector3(0, -moveBoardSpeed, 0);

        // The while loop handles several 0.45 steps in one frame. Each step adds 1 to every ball's
        // y. The ball that reaches 50 wraps to row 0, moves up 50 * 0.45 = 22.5 units, and rejoins
        // listEnabledBalls with a new type.
        while (Board.transform.position.y <= currentBoardY - .45f)
        {
            EndlessModeUpdateBoardCount += 1;
            currentBoardY = currentBoardY - .45f;

            for (int i = 0; i < listAllBalls.Count; i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    Ball ball = listAllBalls[i][j];
                    if (ball != null)
                    {
                        ball.y++;
                        if (ball.y == listAllBalls.Count)
                        {
                            ball.y = 0;
                            ball.gameObject.transform.position = new Vector3(ball.transform.position.x, ball.transform.position.y + (listAllBalls.Count * .45f), 0f);
                            // Range(0, 100) gives 0 to 99, so 89 of 100 rolls pick colour 1 to 4.
                            // Otherwise a type from 6 to 27 is drawn, and the listed ranges are
                            // replaced with a colour 1 to 4.
                            int rand = Random.Range(0, 100);
                            if (rand > 10)
                            {
                                ball.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 5);
                            }
                            else
                            {
                                var r = (BallSpriteDefine.BallSpriteType)Random.Range(6, 28);
                                if (r >= BallSpriteDefine.BallSpriteType.b_n && r <= BallSpriteDefine.BallSpriteType.b_6 || r >= BallSpriteDefine.BallSpriteType.b_n_1 && r <= BallSpriteDefine.BallSpriteType.b_n_2)
                                {
                                    ball.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 5);
                                }
                                else
                                {
                                    ball.type = r;
                                }
                            }
                            listEnabledBalls.Add(ball);
                        }
                    }
                }
            }

            // The last row moves to index 0, so list indices again match the balls' y values.
            var tempListBall = listAllBalls[listAllBalls.Count - 1];
            listAllBalls.Insert(0, tempListBall);
            listAllBalls.RemoveAt(listAllBalls.Count - 1);




            // Only rows 0 and 1 relink their neighbours, because only they gained or lost an
            // adjacent row.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    Ball temp = listAllBalls[i][j];
                    if (temp != null)
                    {
                        if (temp.y == 0 || temp.y == 1)
                        {
                            temp.GetSatelliteBalls();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fixes the visible half-width at 2.925 world units, since the half-width equals the size
    /// times the aspect. A 1080x1920 screen (aspect 0.5625) gets size 5.2.
    /// </summary>
    void CalcCameraSize()
    {
        float minWidth = 2.9250f;
        var cameraRation = Camera.main.pixelWidth / (float)Camera.main.pixelHeight;
        Camera.main.orthographicSize = minWidth / cameraRation;
    }

    /// <summary>
    /// Picks a random sprite, so backgrounds needs at least one entry.
    /// </summary>
    void SetBackground()
    {
        var rand = UnityEngine.Random.Range(0, backgrounds.Length);
        iBackground.sprite = backgrounds[rand];
    }
}
