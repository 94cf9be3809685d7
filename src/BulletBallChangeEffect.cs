using System.Collections;
using UnityEngine;

/*
 * Carries a ball from startObj to endObj: the type startObj held when Move was called goes to
 * endObj, which is then shown. When endObj is a new bullet, the next ball draws a colour that is
 * still on the board.
 */
public class BulletBallChangeEffect : MonoBehaviour
{
	public GameObject startObj, endObj;

	private BallSpriteDefine.BallSpriteType type;

	public void Move()
	{
		BulletBall bulletBall = startObj.GetComponent<BulletBall>();
		type = bulletBall != null ? bulletBall.type : startObj.GetComponent<NextBulletBall>().type;
		GetComponent<SpriteRenderer>().sprite = BallSpriteDefine.ballSpriteDic[type];
		StartCoroutine(MoveCoroutine(!endObj.activeSelf));
	}

	IEnumerator MoveCoroutine(bool isNewBullet)
	{
		Vector3 startPos = startObj.transform.position;
		Vector3 endPos = endObj.transform.position;
		float t = 0;
		while (t < 1)
		{
			t += Time.deltaTime * 5;
			transform.position = Vector3.Lerp(startPos, endPos, t);
			yield return null;
		}
		if (endObj == null)
		{
			// The bullet it was to reach has been shot meanwhile.
			Destroy(gameObject);
			yield break;
		}

		BulletBall bulletBall = endObj.GetComponent<BulletBall>();
		if (bulletBall != null)
		{
			bulletBall.type = type;
		}
		else
		{
			endObj.GetComponent<NextBulletBall>().type = type;
		}
		endObj.SetActive(true);

		if (isNewBullet)
		{
			NextBulletBall nextBulletBall = GameplayControl.instance.nextBulletBallscr;
			int ti = 0;
			do
			{
				nextBulletBall.type = (BallSpriteDefine.BallSpriteType)Random.Range(1, 6);
			}
			while (!GameplayControl.instance.CheckHaveColorInBoard(nextBulletBall.type) && ++ti < 10);
		}
		Destroy(gameObject);
	}
}
