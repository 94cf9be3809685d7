/*
 * Catches balls dropped at the end of a win. Each DropBall-tagged object entering the trigger adds
 * points to LevelControl's score and shows a floating number. It also flashes the effect for 0.2 s
 * and then destroys the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Jar : MonoBehaviour {
	public GameObject scoreEffectNumberPrefap, effect;
	private BoxCollider2D col;
	public BallSpriteDefine.BallSpriteType type;

	void Awake() {
		col = GetComponent<BoxCollider2D>();
	}
	/// <summary>
	/// The parameter hides the col field, so inside this method col is the ball's collider.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "DropBall") 
		{
			SoundManager.instance.PlaySoundVolume(SoundManager.AudioClipType.AC_DROP, 0.2f);
			effect.SetActive(true);
			GameObject effectScore = Instantiate(scoreEffectNumberPrefap, transform.localPosition, Quaternion.Euler(0, 0, 0));
			NumberSprites numberSprite = effectScore.GetComponent<NumberSprites>();
			numberSprite.startPosition = new Vector3(transform.position.x, transform.position.y + 0.5f, 0);
			int number = 500;
			// A ball whose type matches the jar's type doubles the award from 500 to 1000.
			if (type == col.gameObject.GetComponent<DropBallEffect>().type)
			{
				number = 1000;
			}
			numberSprite.number = number;
			LevelControl.instance.score += number;


			StartCoroutine(DisableEffect(0.2f));

			// Destroying the ball is what lets WinCoroutine's wait for DropBall objects finish.
			Destroy(col.gameObject);
		}
	}

	IEnumerator DisableEffect(float time) {
		yield return new WaitForSeconds(time);
		effect.SetActive(false);
	}
}
