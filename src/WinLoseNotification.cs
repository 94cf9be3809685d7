using System.Collections;
using UnityEngine;

/*
 * Tells the player the level is won or lost, then opens LevelControl's WinLosePopup. LevelControl
 * activates it and then sets isWinner, which starts the notice. It runs in unscaled time, as a
 * lost game may have stopped time.
 */
public class WinLoseNotification : MonoBehaviour
{
	public GameObject win, lose;

	private bool _isWinner;
	public bool isWinner
	{
		get
		{
			return _isWinner;
		}
		set
		{
			_isWinner = value;
			StartCoroutine(ShowCoroutine());
		}
	}

	IEnumerator ShowCoroutine()
	{
		win.SetActive(_isWinner);
		lose.SetActive(!_isWinner);
		SoundManager.instance.PlaySound(_isWinner ? SoundManager.AudioClipType.AC_WIN : SoundManager.AudioClipType.AC_LOSE);
		yield return new WaitForSecondsRealtime(2);
		LevelControl.instance.winLosePopup.Show(_isWinner);
		gameObject.SetActive(false);
	}
}
