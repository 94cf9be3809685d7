/*
 * Ball is one cell of a hex-like bubble board whose serialized type picks its sprite and
 * behaviour, and setting that type through the property re-runs Init to show or hide the cell and
 * start type-specific animations. GetSatelliteBalls must run before CheckMatch, AddToNoDropList,
 * the bomb effect or ClearCoroutine, because each of them walks the cached neighbour list. Drop,
 * Clear and ActiveSpecialEffect share the GameplayControl lists, timers and score, and Clear
 * funnels every removal through a coroutine that ends by setting the type to b_0. Special types
 * chain into each other by calling ActiveSpecialEffect on neighbours or on whole rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{
    public bool isActivatedSpecialEffect;
    /// <summary>
    /// Guards Drop so that a ball already falling is not dropped twice; ClearCoroutine resets it
    /// once the cell is emptied.
    /// </summary>
    private bool isDroping;
    private bool haveFourStar;
    /// <summary>
    /// Child object spawned by Init for type b_i; Clear destroys it before the clear coroutine
    /// runs.
    /// </summary>
    private GameObject dragon;
    public float ballRadius = 0.25f;
    public GameObject bombPrefap;
    public GameObject electricPrefap;
    public GameObject iceClearEffectPrefap;
    public GameObject scoreEffectNumberPrefap;
    public GameObject dragonPrefap;
    public GameObject fourStarPrefaps;
    public GameObject ballClearEffect;
    public GameObject ballDropEffectPrefap;
    public bool isNoDrop;

    /// <summary>
    /// Every Ball assigns itself here in Awake, so the static ends up referring to whichever Ball
    /// woke last.
    /// </summary>
    public static Ball instance;

    /// <summary>
    /// Grid indices; y is compared as the row in Start, Drop-by-lightning, GetSatelliteBalls
    /// sorting and the b_e row window.
    /// </summary>
    public int x;
    public int y;

    public GameObject sprite;
    private SpriteRenderer render;
    public CircleCollider2D c_collider;

    [SerializeField]
    private BallSpriteDefine.BallSpriteType _type;
    /// <summary>
    /// Setting the type always re-runs Init, so assigning b_0 hides the cell, and assigning a
    /// special type starts its animations or spawns its child.
    /// </summary>
    public BallSpriteDefine.BallSpriteType type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            Init();
        }
    }

    public GameObject targetFourStarPrefap;
    public GameObject targetDragonPrefap;
    public GameObject targetEggBallPrefap;

    /// <summary>
    /// Neighbours within 0.6 units, filled by GetSatelliteBalls and sorted by descending y; the
    /// match, flood and bomb logic all read this cache.
    /// </summary>
    public List<Ball> satelliteBalls;

    public bool isEmpty;

    private void OnValidate()
    {
        // Init indexes ballSpriteDic, so editor validation is skipped until that dictionary has
        // been filled.
        if (BallSpriteDefine.ballSpriteDic != null && BallSpriteDefine.ballSpriteDic.Count > 0)
        {
            Init();
        }
    }

    // Use this for initialization
    void Awake()
    {
        instance = this;
        // Init depends on both the collider and the child sprite renderer being cached here, so it
        // cannot run before Awake.
        c_collider = GetComponent<CircleCollider2D>();
        render = sprite.GetComponent<SpriteRenderer>();
    }

    public void Init()
    {
        // b_0 marks the cell empty: it leaves the enabled list, stops rendering and stops
        // colliding.
        if (_type == BallSpriteDefine.BallSpriteType.b_0)
        {
            if (GameplayControl.instance.listEnabledBalls.Contains(this))
            {
                GameplayControl.instance.listEnabledBalls.Remove(this);
            }
            render.enabled = false;
            c_collider.enabled = false;
            isEmpty = true;
        }
        else
        {
            // Re-enabling only when hidden means a ball that changes between two non-empty types
            // keeps its collider and isEmpty state untouched.
            if (render.enabled == false)
            {
                render.enabled = true;
                c_collider.enabled = true;
                isEmpty = false;
            }
            if (_type == BallSpriteDefine.BallSpriteType.b_i)
            {
                Vector3 spawnPos = new Vector3(transform.position.x, transform.position.y + 0.225f, 0);
                // Each assignment of b_i spawns a new child; the 0.225 offset lifts it above the
                // ball centre.
                dragon = Instantiate(dragonPrefap, spawnPos, Quaternion.Euler(0, 0, 0));
                dragon.transform.parent = transform;
            }
            if (type == BallSpriteDefine.BallSpriteType.b_k)
            {
                // Rotate keeps spinning only while the type stays b_k, so it ends by itself when
                // the type changes.
                StartCoroutine(Rotate());
            }
            if (type >= BallSpriteDefine.BallSpriteType.b_bt && type <= BallSpriteDefine.BallSpriteType.b_bm)
            {
                // BirdEffect first fires after 1 second and then every 3 seconds until Clear
                // cancels it.
                InvokeRepeating("BirdEffect", 1, 3);
                StartCoroutine(BirdAnimation());
            }
            isActivatedSpecialEffect = false;
            render.sprite = BallSpriteDefine.ballSpriteDic[_type];
        }
    }
    // Use this for initialization
    void Start()
    {
        // Only row 0 in mission 1 carries a four-star child; haveFourStar makes ClearCoroutine
        // spawn the target effect when this ball is removed.
        if (y == 0 && LevelControl.instance.missionId == 1)
        {
            GameObject fourStar = Instantiate(fourStarPrefaps, transform.position, Quaternion.Euler(0, 0, 0));
            fourStar.transform.parent = transform;
            haveFourStar = true;
        }
    }

    public void Drop()
    {
        // Empty cells and balls already falling are ignored.
        if (!isDroping && type != BallSpriteDefine.BallSpriteType.b_0)
        {
            isDroping = true;
            // The mission-specific branches form one else-if chain, so the b_g and b_h shortcut
            // applies only when the mission is neither 2 nor 4.
            if (LevelControl.instance.missionId == 2)
            {
                if (type >= BallSpriteDefine.BallSpriteType.b_bt && type <= BallSpriteDefine.BallSpriteType.b_bm)
                {
                    // In mission 2 a bird-range ball becomes a target effect carrying its type
                    // instead of a normal drop effect.
                    GameObject target = Instantiate(targetEggBallPrefap, transform.position, Quaternion.Euler(0, 0, 0));
                    target.GetComponent<TargetEffect>().type = type;
                    Clear(0, false);
                    return;
                }
            }
            else if (LevelControl.instance.missionId == 4)
            {
                if (type == BallSpriteDefine.BallSpriteType.b_i)
                {
                    SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_DRAGON_RESCURE);
                    Vector3 spawnPos = new Vector3(transform.position.x, transform.position.y + 0.225f, 0);
                    Instantiate(targetDragonPrefap, spawnPos, Quaternion.Euler(0, 0, 0));
                    Clear(0, false);
                    return;
                }
            }
            else if (type == BallSpriteDefine.BallSpriteType.b_g || type == BallSpriteDefine.BallSpriteType.b_h)
            {
                Clear(0, false);
                return;
            }
            // Default path: a drop effect is spawned with the ball's type, and the cell itself is
            // cleared at once with no score.
            Vector3 dropPos = transform.position;
            GameObject dropBallEffect = Instantiate(ballDropEffectPrefap, dropPos, Quaternion.Euler(0, 0, 0));
            dropBallEffect.GetComponent<DropBallEffect>().type = type;
            Clear(0, false);
        }
    }

    public void Clear(float time, bool haveEffect)
    {
        // Setting these GameplayControl timers gives the board a delay before it moves again after
        // a removal.
        GameplayControl.instance.moveBoardTimer = 0.3f;
        CancelInvoke("BirdEffect");
        if (dragon != null)
        {
            Destroy(dragon);
        }
        // StartCoroutine runs ClearCoroutine only up to its first wait, so callers iterating
        // listEnabledBalls are not changed by this call; the removal happens when the coroutine
        // resumes.
        StartCoroutine(ClearCoroutine(time, haveEffect));
    }

    IEnumerator ClearCoroutine(float time, bool haveEffect)
    {
        yield return new WaitForSeconds(time);

        // Neighbours in the b_6 to b_m range take one hit whenever an adjacent ball is cleared,
        // stepping down through ActiveSpecialEffect.
        foreach (Ball satelliteBall in satelliteBalls)
        {
            if (satelliteBall._type >= BallSpriteDefine.BallSpriteType.b_6 && satelliteBall._type <= BallSpriteDefine.BallSpriteType.b_m)
            {
                satelliteBall.ActiveSpecialEffect();
            }
        }
        if (haveFourStar)
        {
            Instantiate(targetFourStarPrefap, transform.position, Quaternion.Euler(0, 0, 0));
        }
        if (haveEffect)
        {
            SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_BREAK);
            // The number effect is spawned at localPosition and then given the world position
            // through startPosition.
            GameObject scoreEffect = Instantiate(scoreEffectNumberPrefap, transform.localPosition, Quaternion.Euler(0, 0, 0));
            NumberSprites scoreScript = scoreEffect.GetComponent<NumberSprites>();
            scoreScript.startPosition = transform.position;
            // Score grows with the combo: combo 0 gives 5 points, combo 2 gives (1 + 2) * 5 = 15,
            // added to both level score and power.
            int score = (1 + GameplayControl.instance.combo) * 5;
            scoreScript.number = score;
            LevelControl.instance.score += score;
            GameplayControl.instance.power += score;
            GameObject ef = Instantiate(ballClearEffect, transform.position, Quaternion.Euler(0, 0, 0));
            Destroy(ef, 1);
        }
        // Going through the property runs Init, which hides the sprite, disables the collider and
        // already removes the ball from listEnabledBalls.
        type = BallSpriteDefine.BallSpriteType.b_0;
        GameplayControl.instance.listEnabledBalls.Remove(this);
        isDroping = false;
        if (haveFourStar)
        {
            haveFourStar = false;
        }
    }

    public void CheckMatch()
    {
        // Restarting this timer on every recursive call gives the flood fill a short window in
        // which further matches can join.
        GameplayControl.instance.clearAllMatchedTimer = 0.1f;
        // Depth-first flood fill: each same-type neighbour not yet in listMatchingBalls is added
        // before recursing, so the shared list keeps any ball from being visited twice.
        for (int i = 0; i < satelliteBalls.Count; i++)
        {
            if (satelliteBalls[i].type == type && !GameplayControl.instance.listMatchingBalls.Contains(satelliteBalls[i]))
            {
                GameplayControl.instance.listMatchingBalls.Add(satelliteBalls[i]);
                satelliteBalls[i].CheckMatch();
            }
        }
        // A second pass re-visits any same-type neighbour that is still not listed after the first
        // pass.
        for (int i = 0; i < satelliteBalls.Count; i++)
        {
            if (satelliteBalls[i].type == type && !GameplayControl.instance.listMatchingBalls.Contains(satelliteBalls[i]))
            {
                satelliteBalls[i].CheckMatch();
            }
        }
    }

    public void AddToNoDropList()
    {
        // Flood fill from this ball over every non-empty neighbour, collecting the connected group
        // in listNoDropBalls; recursion depth grows with the length of the connected chain.
        for (int i = 0; i < satelliteBalls.Count; i++)
        {
            if (satelliteBalls[i].type != BallSpriteDefine.BallSpriteType.b_0 && !GameplayControl.instance.listNoDropBalls.Contains(satelliteBalls[i]))
            {
                GameplayControl.instance.listNoDropBalls.Add(satelliteBalls[i]);
                // In test-drop mode every reached ball is retyped to b_9 so the connected group
                // can be seen.
                if (GameplayControl.instance.isTestDrop)
                {
                    satelliteBalls[i].type = BallSpriteDefine.BallSpriteType.b_9;
                }
                satelliteBalls[i].AddToNoDropList();
            }
        }
    }

    public void GetSatelliteBalls()
    {
        // Rebuilds the cache by scanning every cell of listAllBalls and measuring distance to this
        // ball.
        satelliteBalls = new List<Ball>();
        int count = 0;
        for (int i = 0; i < GameplayControl.instance.listAllBalls.Count; i++)
        {
            // Each row is read as 11 columns; a shorter row throws, and the catch only logs the
            // row index and row count.
            for (int j = 0; j < 11; j++)
            {
                try
                {
                    Ball ball = GameplayControl.instance.listAllBalls[i][j];
                    if (ball != null)
                    {
                        float distance = Vector2.Distance(ball.gameObject.transform.position, transform.position);
                        // A distance greater than 0 skips this ball itself; 0.6 accepts direct
                        // neighbours only.
                        if (distance < 0.6f && distance > 0)
                        {
                            satelliteBalls.Add(ball);
                            count++;
                            if (count == 6)
                            {
                                // The break leaves only the inner column loop.
                                break;
                            }
                        }
                    }
                }
                catch
                {
                    Debug.Log("y : " + i + " total : " + GameplayControl.instance.listAllBalls.Count);
                }
            }
        }

        // Descending y puts the highest-row neighbours first in the list.
        satelliteBalls.Sort((a, b) => b.y.CompareTo(a.y));
    }

    public void Vibrate(Ball _ball)
    {
        StartCoroutine(VibrateCoroutine(_ball));
    }

    IEnumerator VibrateCoroutine(Ball _ball)
    {
        // Hitting b_i, b_g or b_h plays its sound, and ice-range balls lose one layer, before the
        // shake starts.
        if (type == BallSpriteDefine.BallSpriteType.b_i || type == BallSpriteDefine.BallSpriteType.b_g || type == BallSpriteDefine.BallSpriteType.b_h)
        {
            SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_SHOOT_DRAGON);
        }
        if (type >= BallSpriteDefine.BallSpriteType.b_6 && type <= BallSpriteDefine.BallSpriteType.b_m)
        {
            ActiveSpecialEffect();
        }
        Vector3 startPos = render.transform.localPosition;
        // Pushes the sprite away from the ball that struck it by a tenth of the distance; a hit
        // from 0.5 units to the left moves the sprite 0.05 units to the right.
        Vector3 direction = transform.position - _ball.transform.position;
        direction /= 10;
        float t = 0;

        while (t < 1)
        {
            // At rate 8 each half of the shake takes about 0.125 seconds; t may overshoot 1, so
            // the last line snaps the sprite back exactly.
            t += Time.deltaTime * 8;
            render.transform.localPosition = Vector3.Lerp(startPos, direction, t);
            yield return 0;
        }

        while (t > 0)
        {
            t -= Time.deltaTime * 8;
            render.transform.localPosition = Vector3.Lerp(startPos, direction, t);
            yield return 0;
        }

        render.transform.localPosition = startPos;
    }

    IEnumerator Rotate()
    {
        float t = 0;
        while (type == BallSpriteDefine.BallSpriteType.b_k)
        {
            // Decrements the angle by 5 degrees every frame, a steady clockwise spin until the
            // type is no longer b_k.
            transform.localRotation = Quaternion.Euler(0, 0, t -= 5);
            yield return 0;
        }
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void ActiveSpecialEffect()
    {
        // Ice-range types play the break sound and effect here before the switch steps them down.
        if (type >= BallSpriteDefine.BallSpriteType.b_6 && type <= BallSpriteDefine.BallSpriteType.b_m)
        {
            SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_ICE_BREAK);
            GameObject effect = Instantiate(iceClearEffectPrefap, transform.position, Quaternion.Euler(0, 0, 0));
            Destroy(effect, 1);
        }

        switch (type)
        {
            case BallSpriteDefine.BallSpriteType.b_p:
                isActivatedSpecialEffect = true;
                SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_LIGHTING_1);
                // The electric effect is centred at x = 0 on this ball's row, so it spans the
                // board horizontally.
                Vector3 spawnPos = new Vector3(0, transform.position.y, 0);
                GameObject electricEffect = Instantiate(electricPrefap, spawnPos, Quaternion.Euler(0, 0, 0));
                Destroy(electricEffect, 0.4f);
                Clear(0, false);
                // Every enabled ball on this row or above is dropped; a b_n on the same row is set
                // off first, and the row just below only takes one hit.
                foreach (Ball ball in GameplayControl.instance.listEnabledBalls)
                {
                    if (ball.y >= y)
                    {
                        if (ball.y == y && ball != this && ball.type == BallSpriteDefine.BallSpriteType.b_n && !ball.isActivatedSpecialEffect)
                        {
                            ball.ActiveSpecialEffect();
                        }
                        ball.Drop();
                    }
                    else if (ball.y == y - 1)
                    {
                        ball.ActiveSpecialEffect();
                    }
                }
                break;
            case BallSpriteDefine.BallSpriteType.b_n:
                isActivatedSpecialEffect = true;
                SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_BOMB);
                GameObject bombEffect = Instantiate(bombPrefap, transform.position, Quaternion.Euler(0, 0, 0));
                Destroy(bombEffect, 1);
                // balls collects every neighbour and every neighbour's neighbour, giving two
                // rings; actriveBalls keeps the b_j neighbours.
                List<Ball> balls = new List<Ball>();
                List<Ball> actriveBalls = new List<Ball>();

                foreach (Ball ball in satelliteBalls)
                {
                    foreach (Ball subBall in ball.satelliteBalls)
                    {
                        // The bomb itself appears among its neighbours' neighbours, which is why
                        // the later ball != this check stops it setting itself off again.
                        if (!balls.Contains(subBall))
                        {
                            balls.Add(subBall);
                        }
                    }

                    if (!balls.Contains(ball))
                    {
                        balls.Add(ball);
                    }

                    if (ball.type == BallSpriteDefine.BallSpriteType.b_j)
                    {
                        actriveBalls.Add(ball);
                    }
                }

                // For each b_j neighbour, its non-empty neighbours that are not adjacent to the
                // bomb are taken back out, limiting the second ring around b_j.
                foreach (Ball actriveBall in actriveBalls)
                {
                    foreach (Ball ball in actriveBall.satelliteBalls)
                    {
                        if (ball.type != BallSpriteDefine.BallSpriteType.b_0 && CheckIsSatelliteWithBall(ball, this) == false)
                        {
                            balls.Remove(ball);
                        }
                    }
                }

                foreach (Ball ball in balls)
                {
                    // b_0, b_i, b_g, b_h and the bird range survive the blast; everything else
                    // clears with score.
                    if (ball.type != BallSpriteDefine.BallSpriteType.b_0 &&
                        ball.type != BallSpriteDefine.BallSpriteType.b_i &&
                        ball.type != BallSpriteDefine.BallSpriteType.b_g &&
                        ball.type != BallSpriteDefine.BallSpriteType.b_h &&
                        (ball.type < BallSpriteDefine.BallSpriteType.b_bt || ball.type > BallSpriteDefine.BallSpriteType.b_bm))
                    {
                        // Other lightning or bomb balls in the blast chain their own effect, and
                        // the isActivatedSpecialEffect flag stops one from firing twice.
                        if (ball.type == BallSpriteDefine.BallSpriteType.b_p || ball.type == BallSpriteDefine.BallSpriteType.b_n)
                        {
                            if (ball != this && !ball.isActivatedSpecialEffect)
                            {
                                ball.ActiveSpecialEffect();
                            }
                        }
                        ball.Clear(0, true);
                    }
                }
                Clear(0, false);
                break;
            case BallSpriteDefine.BallSpriteType.b_d:
                // b_d needs two hits: the first turns it into b_d1, the second clears it.
                type = BallSpriteDefine.BallSpriteType.b_d1;
                break;
            case BallSpriteDefine.BallSpriteType.b_d1:
                Clear(0, false);
                break;
            // Each ice type steps down to its plain counterpart and keeps its place on the board.
            case BallSpriteDefine.BallSpriteType.b_6:
                type = BallSpriteDefine.BallSpriteType.b_1;
                break;
            case BallSpriteDefine.BallSpriteType.b_7:
                type = BallSpriteDefine.BallSpriteType.b_2;
                break;
            case BallSpriteDefine.BallSpriteType.b_8:
                type = BallSpriteDefine.BallSpriteType.b_3;
                break;
            case BallSpriteDefine.BallSpriteType.b_9:
                type = BallSpriteDefine.BallSpriteType.b_4;
                break;
            case BallSpriteDefine.BallSpriteType.b_m:
                type = BallSpriteDefine.BallSpriteType.b_5;
                break;
            case BallSpriteDefine.BallSpriteType.b_e:
                // Clears every enabled ball of this same type within the 8 rows ending at GetMaxY;
                // with maxY 20 that is rows 13 to 20, this ball included.
                int maxY = GameplayControl.instance.GetMaxY();
                foreach (Ball ball in GameplayControl.instance.listEnabledBalls)
                {
                    if (ball.y <= maxY && ball.y > maxY - 8 && ball.type == type)
                    {
                        ball.Clear(0, true);
                    }
                }
                break;
        }

    }

    /// <summary>
    /// Linear scan of the first ball's cached neighbours; it only looks in one direction.
    /// </summary>
    bool CheckIsSatelliteWithBall(Ball _ball1, Ball _ball2)
    {
        foreach (Ball ball in _ball1.satelliteBalls)
        {
            if (ball == _ball2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Called by name from InvokeRepeating, which can only start methods with no parameters, so it
    /// wraps the coroutine.
    /// </summary>
    void BirdEffect()
    {
        StartCoroutine(BirdEffectCoroutine());
    }
    IEnumerator BirdEffectCoroutine()
    {
        // Raising the sorting order by 15 draws the bird above its neighbours during the animation
        // and is undone at the end.
        render.sortingOrder += 15;
        Debug.Log("Efffect");
        Vector3 startScale = new Vector3(1, 1, 1);
        Vector3 endScale = new Vector3(1.2f, 1.2f, 1);
        float t = 0;
        // Each of the four phases runs at rate 5, about 0.2 seconds: grow to 1.2, tilt to 30
        // degrees, swing to -30, then return while shrinking.
        while (t < 1)
        {
            t += Time.deltaTime * 5;
            sprite.transform.localScale = Vector3.Lerp(startScale, endScale, t);
            yield return 0;
        }

        Quaternion startRotate = Quaternion.Euler(0, 0, 0);
        Quaternion endRotate = Quaternion.Euler(0, 0, 30);
        t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 5;
            sprite.transform.localRotation = Quaternion.Lerp(startRotate, endRotate, t);
            yield return 0;
        }

        startRotate = Quaternion.Euler(0, 0, 30);
        endRotate = Quaternion.Euler(0, 0, -30);
        t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 5;
            sprite.transform.localRotation = Quaternion.Lerp(startRotate, endRotate, t);
            yield return 0;
        }

        startRotate = Quaternion.Euler(0, 0, -30);
        endRotate = Quaternion.Euler(0, 0, 0);
        startScale = new Vector3(1.2f, 1.2f, 1);
        endScale = new Vector3(1, 1, 1);
        t = 0;
        while (t < 1)
        {
            t += Time.deltaTime * 5;
            sprite.transform.localRotation = Quaternion.Lerp(startRotate, endRotate, t);
            sprite.transform.localScale = Vector3.Lerp(startScale, endScale, t);
            yield return 0;
        }
        render.sortingOrder -= 15;
    }

    IEnumerator BirdAnimation()
    {
        // The sprite on this object's own renderer is set here, while the animation frames go to
        // the child renderer.
        GetComponent<SpriteRenderer>().sprite = BallSpriteDefine.ballSpriteDic[BallSpriteDefine.BallSpriteType.b_a];
        WaitForSeconds wfs = new WaitForSeconds(0.2f);
        // Steps through the enum values from b_bt to b_bm every 0.2 seconds, wrapping back to
        // b_bt, for as long as the type stays in that range.
        int i = (int)BallSpriteDefine.BallSpriteType.b_bt;
        while (type >= BallSpriteDefine.BallSpriteType.b_bt && type <= BallSpriteDefine.BallSpriteType.b_bm)
        {
            if (i < (int)BallSpriteDefine.BallSpriteType.b_bm)
            {
                i++;
            }
            else
            {
                i = (int)BallSpriteDefine.BallSpriteType.b_bt;
            }
            render.sprite = BallSpriteDefine.ballSpriteDic[(BallSpriteDefine.BallSpriteType)i];
            yield return wfs;
        }
        // Once the type leaves the bird range, this object's own renderer gets the b_0 sprite.
        GetComponent<SpriteRenderer>().sprite = BallSpriteDefine.ballSpriteDic[BallSpriteDefine.BallSpriteType.b_0];
    }
}
