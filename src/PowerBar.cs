/*
 * Spawns a ball at the world point under this UI element and lets the arrow keys set a power value
 * from 0 to 100, shown as the bar's fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerBar : MonoBehaviour
{
	public Image powerBar;
	float power;
	float powerMax;
	public Vector3 position;

	RectTransform rectTrans;
	public GameObject ballPrefaps;

	void Awake()
	{
		rectTrans = GetComponent<RectTransform> ();
		// Adding half the screen size treats anchoredPosition as a pixel offset from the centre of
		// the screen.
		float y = rectTrans.anchoredPosition.y + Camera.main.pixelHeight / 2;
		float x = rectTrans.anchoredPosition.x + Camera.main.pixelWidth / 2;
		position = Camera.main.ScreenToWorldPoint (new Vector2 (x, y));
		GameObject ball = Instantiate (ballPrefaps, position, Quaternion.Euler (0, 0, 0));
		ball.name = "aaaaaaaa";
		powerMax = 100;
		power = 0;
		powerBar.fillAmount = power / powerMax;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKey(KeyCode.RightArrow))
		{
			// Moves one unit per frame while a key is held, so a full bar takes 100 frames; for
			// example, power 25 shows a 0.25 fill.
			power = Mathf.Min(power + 1, powerMax);
			powerBar.fillAmount = power / powerMax;
		}
		if (Input.GetKey(KeyCode.LeftArrow))
		{
			power = Mathf.Max(power - 1, 0);
			powerBar.fillAmount = power / powerMax;
		}

	}
}
