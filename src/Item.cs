/*
 * A tap-to-use power-up button for one special ball type, with its count kept in
 * GameManager.dataSave and shown through the num property. A tap swaps the current bullet to this
 * type and spends one, or opens the shop when none are left. In both cases the label is refreshed
 * and the data saved.
 */
using UnityEngine;
using UnityEngine.UI;

public class Item : MonoBehaviour {
	public Text tNumValue;
    public static Item instance;
	private SpriteRenderer render;
	public BallSpriteDefine.BallSpriteType type;

	private int _num;

	public int num {
		get {return _num;} 
		set {
			_num = value;
			// A count of zero or less shows "+" in a larger font, matching the tap that opens the
			// shop.
			if (value > 0)
			{
				tNumValue.text = value.ToString();
				tNumValue.fontSize = 32;
			}
			else
			{
				tNumValue.text = "+";
				tNumValue.fontSize = 46;
			}
		}
	}

	public GameObject shopPanel;
    private void Awake()
    {
        instance = this;
    }
    void Start () {
		render = GetComponent<SpriteRenderer>();
		render.sprite = BallSpriteDefine.ballSpriteDic[type];
		SetNum();
	}
	
	void OnMouseDown() {
		// The timescale check ignores taps while the game is paused or frozen by a popup.
		if (Time.timeScale == 1)
		{
			if (num > 0) {
				// A bullet that already carries one of these special types is not replaced, so two
				// items are never spent on one shot.
				if (GameplayControl.instance.currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_n
					&& GameplayControl.instance.currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_p
					&& GameplayControl.instance.currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_e
					&& GameplayControl.instance.currentBulletBall.type != BallSpriteDefine.BallSpriteType.b_power) 
				{
					SoundManager.instance.PlaySound(SoundManager.AudioClipType.AC_USE_ITEM);
					GameplayControl.instance.currentBulletBall.type = type;

					// Only these three types change a saved count; any other type swaps the bullet
					// without changing a count.
					switch (type)
					{
						case BallSpriteDefine.BallSpriteType.b_n:
							GameManager.dataSave.numItemBomb--;
							break;
						case BallSpriteDefine.BallSpriteType.b_p:
							GameManager.dataSave.numItemElectric--;
							break;
						case BallSpriteDefine.BallSpriteType.b_e:
							GameManager.dataSave.numItemColor--;
							break;
					}
				}
			} else {
				shopPanel.SetActive(true);
			}
			SetNum();
			GameManager.SaveData();
		}
	}

	/// <summary>
	/// Reads the saved count for this type; for any other type num keeps its last value.
	/// </summary>
	public void SetNum() {
		switch (type)
					{
						case BallSpriteDefine.BallSpriteType.b_n:
							num = GameManager.dataSave.numItemBomb;
							break;
						case BallSpriteDefine.BallSpriteType.b_p:
							num = GameManager.dataSave.numItemElectric;
							break;
						case BallSpriteDefine.BallSpriteType.b_e:
							num = GameManager.dataSave.numItemColor;
							break;
					}
	}
}
