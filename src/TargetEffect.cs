/*
 * Animates a collected target: it pops in place and flies along a dipping arc to LevelControl's
 * target icon. It then adds one to targetValue, except in mission 5, and leaves a half-second
 * particle. Setting type picks the sprite and, for types in the bird range b_bt to b_bm, starts a
 * frame-cycling animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetEffect : MonoBehaviour {

	public GameObject targetParticlePrefap;
	private SpriteRenderer render;

	private BallSpriteDefine.BallSpriteType _type;
	public int missionId;

	public BallSpriteDefine.BallSpriteType type {
		get { return _type;}
		// Every assignment runs Init again, so setting a bird type twice starts a second
		// BirdAnimation.
		set {
			_type = value;
			Init();
		}
	}


	void Init() {
		// The renderer is also fetched here, so Init works whether Awake or the type setter runs
		// first.
		if (render == null)
		{
			render = GetComponent<SpriteRenderer>();
		}
		render.sprite = BallSpriteDefine.ballSpriteDic[type];
		if (type >= BallSpriteDefine.BallSpriteType.b_bt && type <= BallSpriteDefine.BallSpriteType.b_bm)
		{
			StartCoroutine(BirdAnimation());
		}
	}
	void Awake() {
		render = GetComponent<SpriteRenderer>();

	}
	void Start () {
		MoveToTarget();
	}

	public void MoveToTarget() {
		StartCoroutine(GrowUp());
	}

	/// <summary>
	/// Grows to 2x in about 0.2 s, shrinks to 1.7x in 0.1 s and returns to 2x in 0.1 s, then starts
	/// the flight.
	/// </summary>
	IEnumerator GrowUp() {
		float t = 0;
		Vector3 startScale = new Vector3(1, 1, 1);
		Vector3 endScale = new Vector3(2, 2, 1);
		Vector3 endScale2 = new Vector3(1.7f, 1.7f, 1);
		while(t < 1) {
			t += Time.deltaTime * 5;
			transform.localScale = Vector3.Lerp(startScale, endScale, t);
			yield return null;
		}
		t = 0;
		while(t < 1) {
			t += Time.deltaTime * 10;
			transform.localScale = Vector3.Lerp(endScale, endScale2, t);
			yield return null;
		}
		t = 0;
		while(t < 1) {
			t += Time.deltaTime * 10;
			transform.localScale = Vector3.Lerp(endScale2, endScale, t);
			yield return null;
		}	
		StartCoroutine(MoveToTargetCoroutine());
	}

	IEnumerator MoveToTargetCoroutine() {
		float t = 0;
		Vector3 startPos = transform.position;
		Vector3 endPos = LevelControl.instance.targetImage.rectTransform.position;
		float Height = Random.Range(1f, 2f);
		// The step is chosen once from the current frame's deltaTime, so flight length is counted
		// in frames: at 60 fps, a step of 0.017 to 0.033 gives 30 to 60 frames.
		float tPlus = Time.deltaTime;

		// Missions 2 and 4 use a smaller step, so their targets can fly up to twice as long.
		switch (missionId)
		{
			case 1:
				tPlus = Random.Range(Time.deltaTime, Time.deltaTime * 2);
				break;
			case 2:
				tPlus = Random.Range(Time.deltaTime * .5f, Time.deltaTime);
				break;
			case 4:
				tPlus = Random.Range(Time.deltaTime * .5f, Time.deltaTime);
				break;
			default:
				tPlus = Random.Range(Time.deltaTime, Time.deltaTime * 2);
				break;
		}

		Vector3 startScale = new Vector3(1, 1, 1);
		Vector3 endScale = new Vector3(2, 2, 1);
		while(t < 1) {
			t += tPlus;
			Vector3 pos = Vector3.Lerp(startPos, endPos, t);
			// Subtracting the sine makes the target dip 1 to 2 units below the straight path at
			// mid-flight.
			pos.y = pos.y - Height * Mathf.Sin(Mathf.Clamp01(t) * Mathf.PI);
			transform.position = pos;
			transform.localScale = Vector3.Lerp(endScale, startScale, t);
			yield return null;
		}

		if (missionId != 5)
		{
			// This increment can trigger Win through the targetValue setter.
			LevelControl.instance.targetValue++;
		}

		GameObject particle = Instantiate(targetParticlePrefap, transform.position, Quaternion.Euler(0,0,0));
		Destroy(particle, 0.5f);

		Destroy(gameObject);
	}

	IEnumerator BirdAnimation() {
		WaitForSeconds wfs = new WaitForSeconds(0.1f);
		// Cycles through the bird frames every 0.1 s, wrapping from b_bm back to b_bt, and stops
		// once type leaves that range.
		int t = (int) BallSpriteDefine.BallSpriteType.b_bt;
		while(type >= BallSpriteDefine.BallSpriteType.b_bt && type <= BallSpriteDefine.BallSpriteType.b_bm)
			{
				if (t < (int) BallSpriteDefine.BallSpriteType.b_bm)
				{
					t++;
				}
				else
				{
					t = (int) BallSpriteDefine.BallSpriteType.b_bt;
				}
				render.sprite = BallSpriteDefine.ballSpriteDic[(BallSpriteDefine.BallSpriteType) t];

				yield return wfs;
			}
	}
}
