/*
 * Animates a score-star token from where it spawns to one of LevelControl's scoreStar slots, then
 * switches that slot on. LevelControl's star setter creates it and calls MoveToTarget with a
 * zero-based slot index, while Start plays a one-second spawn effect alongside. The tweens step
 * with unscaled time, so they keep running while Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GetStarEffect : MonoBehaviour {

	public GameObject targetParticlePrefap, instanceEffectPrefap;

	public void MoveToTarget(int starId) {
		StartCoroutine(MoveToTargetCoroutine(starId));
	}
	void Start () {
	 	GameObject p = Instantiate(instanceEffectPrefap, transform.position, Quaternion.Euler(0, 0, 0));
	 	Destroy(p, 1);
	}

	/// <summary>
	/// Each tween adds unscaledDeltaTime times a rate, so rate 5 lasts about 0.2 s and rate 8 about
	/// 0.125 s: the token pops to 2x, then settles to 1.7x.
	/// </summary>
	IEnumerator MoveToTargetCoroutine(int starId) {
		float t = 0;
		Vector3 startScale = new Vector3(0.1f, 0.1f, 0.1f);
		Vector3 endScale = new Vector3(2, 2, 2);
		Vector3 endScale1 = new Vector3(1.7f, 1.7f, 1.7f);
		Vector3 endScale2 = new Vector3(1, 1, 1);
		while(t < 1) {
			t += Time.unscaledDeltaTime * 5;
			transform.localScale = Vector3.Lerp(startScale, endScale, t);
			yield return null;
		}
		t = 0;
		while(t < 1) {
			t += Time.unscaledDeltaTime * 8;
			transform.localScale = Vector3.Lerp(endScale, endScale1, t);
			yield return null;
		}

		// Staggers tokens by slot, so starId 2 waits 0.6 s; unlike the tweens, this wait uses
		// scaled time.
		yield return new WaitForSeconds((starId + 1) * 0.2f);

		t = 0;
		Vector3 startPos = transform.position;
		Vector3 endPos = LevelControl.instance.scoreStar[starId].transform.position;
		// Sets the sideways arc depth: starId 0 bends 1 unit left at mid-flight and starId 2 bends
		// 2; Sin of Clamp01(t) brings the offset back to zero at both ends.
		float Height = ((float)starId + 2) / 2;
		while(t < 1) {
			t += Time.unscaledDeltaTime;
			transform.localEulerAngles = new Vector3(0, 0, Time.frameCount * 20);
			Vector3 pos = Vector3.Lerp(startPos, endPos, t);
			pos.x = pos.x - Height * Mathf.Sin(Mathf.Clamp01(t) * Mathf.PI);
			transform.position = pos;
			transform.localScale = Vector3.Lerp(endScale1, endScale2, t);

			yield return null;
		}

		GameObject particle = Instantiate(targetParticlePrefap, endPos, Quaternion.Euler(0,0,0));
		Destroy(particle, 0.5f);

		t = 0;
		while(t < 1) {
			t += Time.unscaledDeltaTime * 8;
			transform.localScale = Vector3.Lerp(endScale2, endScale1, t);
			yield return null;
		}
		t = 0;
		while(t < 1) {
			t += Time.unscaledDeltaTime * 8;
			transform.localScale = Vector3.Lerp(endScale1, endScale2, t);
			yield return null;
		}

		// The slot is shown only after the landing bounce, so the token arrives before the star
		// appears.
		LevelControl.instance.scoreStar[starId].SetActive(true);

		SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_GET_STAR);

		Destroy(gameObject);
	}
}
