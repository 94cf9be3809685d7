/*
 * Floating ball that launches diagonally upward to a random side, picks a random sprite type on
 * start, and bounces horizontally off walls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndlessDragon : MonoBehaviour
{
	public Rigidbody2D rig2d;
	public GameObject ball;
	[SerializeField]
	private BallSpriteDefine.BallSpriteType _type;
	public Rigidbody2D rig;
	private SpriteRenderer render;

	void Awake()
	{
		rig2d = GetComponent<Rigidbody2D>();
		render = ball.GetComponent<SpriteRenderer>();
	}

	/// <summary>
	/// Assigning type redraws the sprite on the ball object via Init.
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

	void Start()
	{
		// Range(0, 100) gives 0..99, so 51..99 sends it up-left and 0..50 up-right.
		int rand = Random.Range(0, 100);
		if (rand > 50)
		{
			rig2d.velocity = new Vector2(-2f, 2f);
		}
		else
		{
			rig2d.velocity = new Vector2(2f, 2f);
		}

		rand = Random.Range(0, 100);
		// About 2 in 100 get types 1..4; the rest get 6..27, with 12..16 and 21..23 rerolled to
		// 17..19, e.g. 14 becomes 17, 18 or 19.
		if (rand < 2)
		{
			type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 5);
		}
		else
		{
			type = (BallSpriteDefine.BallSpriteType)Random.Range(6, 28);
			if ((BallSpriteDefine.BallSpriteType)11 < type && type < (BallSpriteDefine.BallSpriteType)17)
			{
				type = (BallSpriteDefine.BallSpriteType)Random.Range(17, 20);
			}
			if ((BallSpriteDefine.BallSpriteType)20 < type && type < (BallSpriteDefine.BallSpriteType)24)
			{
				type = (BallSpriteDefine.BallSpriteType)Random.Range(17, 20);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Wall")
		{
			// Mirrors only the horizontal speed, so the ball keeps rising.
			rig2d.velocity = new Vector3(-rig2d.velocity.x, rig2d.velocity.y, 0);
		}
	}
}
