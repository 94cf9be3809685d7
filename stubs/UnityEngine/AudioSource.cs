// Stand-in for Unity's AudioSource: the clip, volume and play state it would have; there is no audio device.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		[SerializeField]
		AudioClip m_Clip;
		[SerializeField]
		float m_Volume = 1;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
