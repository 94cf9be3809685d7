/*
 * Shows a non-negative integer as up to four digit sprites, then raises and fades the group and
 * destroys it. Setting number, which OnValidate also does in the editor, swaps the sprites and
 * repositions the group; Start runs the rise-and-fade coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumberSprites : MonoBehaviour
{
	public GameObject[] numbers;
	public Sprite[] sprNumber;
	SpriteRenderer spr;

	[SerializeField]
	int _number;

	public int number
	{
		get { return _number; }
		set { 
			_number = value;
			TextInit();
		}
	}

	public Vector3 startPosition;

	private void OnValidate()
	{
		number = _number;
	}

	void Start()
	{
		StartCoroutine(MoveUp ());
	}
		
	public void TextInit()
	{
		gameObject.name = "number_" + number.ToString();
		char[] numbersArr = Mathf.Abs(number).ToString ().ToCharArray ();
		// Digits fill the slots from left to right and unused slots are hidden, so 42 shows only
		// slots 0 and 1.
		for (int i = 0; i < 4; i++) {
			if(i < numbersArr.Length)
			{
				if(numbers[i].activeInHierarchy == false)
				{
					numbers[i].SetActive (true);
				}
				numbers [i].GetComponent<SpriteRenderer> ().sprite = sprNumber [int.Parse (numbersArr [i].ToString ())];
			}
			else
			{
				numbers[i].SetActive (false);
			}
		}
		// The group shifts left by (digits − 1) × charDistance; for example, three digits at 0.15
		// sit 0.3 left of startPosition.
		transform.position = startPosition + new Vector3(-(numbersArr.Length-1) * charDistance, 0, 0);
		if(number < 0)
		{
			gameObject.SetActive(false);
		}
	}

	SpriteRenderer[] numberRender;
	Color[] numberColors;
	public float charDistance = 0.15f;

	IEnumerator MoveUp()
	{
		Vector3 startPos = transform.position;
		Vector3 endPos = transform.position + new Vector3(0, 1, 0);

		numberRender = new SpriteRenderer[4];
		numberColors = new Color[4];
		for (int i = 0; i < numbers.Length; i++)
		{
			numberRender[i] = numbers[i].GetComponent<SpriteRenderer>();
			numberColors[i] = numberRender[i].color;
		}

		// The loop runs for about one second of scaled time while the group rises one unit. Each
		// frame, alpha is the starting alpha minus elapsed time, so fully opaque digits reach zero
		// as the loop ends.
		for (float t = 0; t < 1; t += Time.deltaTime)
		{
			transform.position = Vector3.Lerp(startPos, endPos, t);

			for (int i = 0; i < numbers.Length; i++)
			{
				float alpha = numberColors[i].a - t;
				Color color = new Color(
					numberColors[i].r,
					numberColors[i].g,
					numberColors[i].b,
					alpha
				);
				numberRender[i].color = color;
			}

			yield return null;
		}
		Destroy(gameObject);
	}
}
