/*
 * Aiming dot that shows the current bullet ball's sprite and runs an animator, enabled at once or
 * after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DirectDot : MonoBehaviour
{
	public Animator ani;
	public bool isHitingOnBall;

	private BallSpriteDefine.BallSpriteType _type;
	private SpriteRenderer render;
	/// <summary>
	/// Setting type immediately swaps the sprite to match.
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

	void Init()
	{
		if(render == null)
		{
			render = GetComponent<SpriteRenderer>();
		}
		render.sprite = BallSpriteDefine.ballSpriteDic[type];
	}

	/// <summary>
	/// Each time the dot is reactivated it takes the bullet's type and restarts animating.
	/// </summary>
	void OnEnable()
	{
		if(GameplayControl.instance.currentBulletBall != null)
		{
			type = GameplayControl.instance.currentBulletBall.type;
		}
		ani.enabled = true;
	}

	void Awake()
	{
		ani = GetComponent<Animator>();
		render = GetComponent<SpriteRenderer>();
	}

    public void StartAnimation(float time)
    {
        StartCoroutine(StartAnimationCoroutine(time));
    }

    /// <summary>
    /// Waits the given seconds before enabling the animator.
    /// </summary>
    IEnumerator StartAnimationCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
		ani.enabled = true;
    }
}
