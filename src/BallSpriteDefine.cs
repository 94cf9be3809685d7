using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * Names every kind of ball and bullet and holds the sprite of each, gathered in Awake from the
 * serialized list into the static ballSpriteDic. The numbering is what the scripts test against:
 * 0 is an empty cell, 1-5 the colours, 6-10 the same colours frozen, 12-16 the frames of a bird,
 * and the bullet items b_n, b_p, b_e and b_power come after every type a board may hold.
 */
public class BallSpriteDefine : MonoBehaviour
{
	public enum BallSpriteType
	{
		b_0 = 0,
		b_1 = 1,
		b_2 = 2,
		b_3 = 3,
		b_4 = 4,
		b_5 = 5,
		b_6 = 6,
		b_7 = 7,
		b_8 = 8,
		b_9 = 9,
		b_m = 10,
		b_a = 11,
		b_bt = 12,
		b_b1 = 13,
		b_b2 = 14,
		b_b3 = 15,
		b_bm = 16,
		b_d = 17,
		b_d1 = 18,
		b_g = 19,
		b_h = 20,
		b_i = 21,
		b_j = 22,
		b_k = 23,
		b_n_1 = 24,
		b_n_2 = 25,
		b_c = 26,
		b_f = 27,
		b_n = 28,
		b_p = 29,
		b_e = 30,
		b_power = 31
	}

	[Serializable]
	public struct BallSpriteStruct
	{
		public BallSpriteType type;
		public Sprite sprite;
	}

	public static BallSpriteDefine instance;
	public static Dictionary<BallSpriteType, Sprite> ballSpriteDic;

	public BallSpriteStruct[] listSprites;

	void Awake()
	{
		instance = this;
		ballSpriteDic = new Dictionary<BallSpriteType, Sprite>();
		foreach (BallSpriteStruct _struct in listSprites)
		{
			if (!ballSpriteDic.ContainsKey(_struct.type))
			{
				ballSpriteDic.Add(_struct.type, _struct.sprite);
			}
		}
	}

	// A cell of the level file: 'b' is a bird, any other char c the type named b_c.
	public BallSpriteType ConvertDataCharToType(char c)
	{
		if (c == 'b')
		{
			return BallSpriteType.b_bt;
		}
		return (BallSpriteType)Enum.Parse(typeof(BallSpriteType), "b_" + c);
	}
}
