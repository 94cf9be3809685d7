using System.Collections.Generic;
using UnityEngine;

/*
 * The ball that is shot. GameplayControl gives it its velocity and the height at which it meets a
 * side wall (a shot straight up meets none); there it turns back, and the next wall lies a board's
 * width further up. When it comes as near a ball as the aim reckons (0.4), or passes the top row,
 * it stops in the nearest empty cell, which takes its type, and the bullet goes away. A power ball
 * instead clears every ball on its way up. Every shot ends in the drop check, through
 * clearAllMatchedTimer.
 */
public class BulletBall : MonoBehaviour
{
	const float WALL_X = 2.7852f;

	public Rigidbody2D rig2D;
	public float wallGoalY;
	public GameObject fanBallEffectPrefap;

	private SpriteRenderer render;
	private bool isPowerShot;
	private List<Ball> listPowerClearedBalls = new List<Ball>();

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
			Init();
		}
	}

	void Init()
	{
		if (render == null)
		{
			render = GetComponent<SpriteRenderer>();
		}
		render.sprite = BallSpriteDefine.ballSpriteDic[_type];
	}

	void Awake()
	{
		rig2D = GetComponent<Rigidbody2D>();
		render = GetComponent<SpriteRenderer>();
	}

	void Update()
	{
		Vector2 velocity = rig2D.velocity;
		if (velocity.magnitude == 0)
		{
			return;
		}
		Vector3 pos = transform.position;
		if (velocity.x != 0 && pos.y >= wallGoalY)
		{
			if (Mathf.Abs(pos.x) > WALL_X)
			{
				transform.position = pos = new Vector3(2 * Mathf.Sign(velocity.x) * WALL_X - pos.x, pos.y, pos.z);
			}
			rig2D.velocity = new Vector2(-velocity.x, velocity.y);
			wallGoalY += 2 * WALL_X * Mathf.Abs(velocity.y / velocity.x);
		}

		GameplayControl gameplay = GameplayControl.instance;
		bool isPassedTopRow = pos.y >= gameplay.listAllBalls[0][0].transform.position.y;
		if (_type == BallSpriteDefine.BallSpriteType.b_power)
		{
			PowerShot(pos, isPassedTopRow);
			return;
		}

		Ball touchedBall = null;
		foreach (Ball ball in gameplay.listEnabledBalls)
		{
			if (Vector3.Distance(pos, ball.transform.position) <= .4f)
			{
				touchedBall = ball;
				break;
			}
		}
		if (touchedBall == null && !isPassedTopRow)
		{
			return;
		}

		rig2D.velocity = Vector2.zero;
		Ball cell = Nearest(pos, true);
		if (touchedBall == null)
		{
			touchedBall = Nearest(cell.transform.position, false);
		}
		cell.type = _type == BallSpriteDefine.BallSpriteType.b_e && touchedBall != null ? touchedBall.type : _type;
		gameplay.listEnabledBalls.Add(cell);
		SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_TOUCH_BALL);
		foreach (Ball satelliteBall in cell.satelliteBalls)
		{
			if (satelliteBall.type != BallSpriteDefine.BallSpriteType.b_0)
			{
				satelliteBall.Vibrate(cell);
			}
		}

		gameplay.clearAllMatchedTimer = 0.1f;
		if (_type >= BallSpriteDefine.BallSpriteType.b_1 && _type <= BallSpriteDefine.BallSpriteType.b_5)
		{
			cell.CheckMatch();
		}
		else if (_type == BallSpriteDefine.BallSpriteType.b_n || _type == BallSpriteDefine.BallSpriteType.b_p)
		{
			cell.ActiveSpecialEffect();
		}
		else if (_type == BallSpriteDefine.BallSpriteType.b_e)
		{
			ClearColor(cell);
		}
		Destroy(gameObject);
	}

	void PowerShot(Vector3 pos, bool isPassedTopRow)
	{
		if (!isPowerShot)
		{
			isPowerShot = true;
			SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_POWER_SHOT);
		}
		foreach (Ball ball in GameplayControl.instance.listEnabledBalls)
		{
			if (!listPowerClearedBalls.Contains(ball) && Vector3.Distance(pos, ball.transform.position) <= .4f)
			{
				listPowerClearedBalls.Add(ball);
				ball.Clear(0, true);
			}
		}
		if (isPassedTopRow)
		{
			rig2D.velocity = Vector2.zero;
			GameplayControl.instance.clearAllMatchedTimer = 0.1f;
			Destroy(gameObject);
		}
	}

	// Clears the colour the cell took in the lowest 8 rows, each ball drawn in to the cell.
	void ClearColor(Ball cell)
	{
		int maxY = GameplayControl.instance.GetMaxY();
		foreach (Ball ball in GameplayControl.instance.listEnabledBalls)
		{
			if (ball.type == cell.type && ball.y <= maxY && ball.y > maxY - 8)
			{
				GameObject fan = Instantiate(fanBallEffectPrefap, ball.transform.position, Quaternion.Euler(0, 0, 0));
				FanBallEffect fanBallEffect = fan.GetComponent<FanBallEffect>();
				fanBallEffect.type = cell.type;
				fanBallEffect.targetPos = cell.transform.position;
				ball.Clear(0, true);
			}
		}
	}

	// The cell nearest pos that is empty, or that holds a ball.
	Ball Nearest(Vector3 pos, bool isEmpty)
	{
		Ball nearest = null;
		float minDistance = float.MaxValue;
		foreach (List<Ball> row in GameplayControl.instance.listAllBalls)
		{
			foreach (Ball ball in row)
			{
				float distance = ball == null ? float.MaxValue : Vector3.Distance(pos, ball.transform.position);
				if (distance < minDistance && (ball.type == BallSpriteDefine.BallSpriteType.b_0) == isEmpty)
				{
					minDistance = distance;
					nearest = ball;
				}
			}
		}
		return nearest;
	}
}
