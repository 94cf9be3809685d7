using UnityEngine;

/*
 * A ball falling from the board, tagged "DropBall": a Jar that it falls into scores it, and it
 * goes away once it is below the screen.
 */
public class DropBallEffect : MonoBehaviour
{
	public Rigidbody2D rig;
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
			render.sprite = BallSpriteDefine.ballSpriteDic[_type];
		}
	}

	void Awake()
	{
		rig = GetComponent<Rigidbody2D>();
		render = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize - 1)
		{
			Destroy(gameObject);
		}
	}
}
