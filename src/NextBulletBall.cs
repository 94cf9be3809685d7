using UnityEngine;

/*
 * The ball waiting beside the bullet, which becomes the next bullet; it starts as a colour.
 */
public class NextBulletBall : MonoBehaviour
{
	private SpriteRenderer render;

	private BallSpriteDefine.BallSpriteType _type;
	public BallSpriteDefine.BallSpriteType type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
			if (render == null)
			{
				render = GetComponent<SpriteRenderer>();
			}
			render.sprite = BallSpriteDefine.ballSpriteDic[_type];
		}
	}

	void Start()
	{
		type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 6);
	}
}
