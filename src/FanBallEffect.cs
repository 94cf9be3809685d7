/*
 * Ball sprite effect that spirals into targetPos over about one second while shrinking to nothing,
 * then destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FanBallEffect : MonoBehaviour
{
	private BallSpriteDefine.BallSpriteType _type;
	public Vector3 targetPos;
	SpriteRenderer render;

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

	void Awake()
	{
		render = GetComponent<SpriteRenderer>();
	}

	void Start()
	{
		StartCoroutine(Rotate());
	}


	void Init()
	{
		render.sprite = BallSpriteDefine.ballSpriteDic[_type];
	}


	/// <summary>
	/// t grows by frame time, so the spin per frame rises toward 20 degrees, and each frame closes
	/// a twentieth of the remaining gap to the target.
	/// </summary>
	IEnumerator Rotate()
	{
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime;
			transform.RotateAround(targetPos, -Vector3.forward, 20 * t);
			transform.localScale = Vector3.Lerp(new Vector3(1, 1, 0), new Vector3(0, 0 , 0), t);
			transform.position += (targetPos - transform.position) / 20;
			yield return null;
		}
		Destroy(gameObject);
	}


}
