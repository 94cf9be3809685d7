/*
 * Destroys the whole game object carrying it when Clear is called.
 */
using UnityEngine;

public class ClearBallEffect : MonoBehaviour
{
	public void Clear()
	{
		Destroy(gameObject);
	}
}
