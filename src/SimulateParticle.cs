/*
 * While time is nearly frozen, advances every child particle system by the unscaled frame time so
 * the effects keep animating during a pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimulateParticle : MonoBehaviour
{
	private ParticleSystem[] parts;
	void Start()
	{
		parts = GetComponentsInChildren<ParticleSystem>();
	}

	void Update()
	{
		if (Time.timeScale <= 0.01f)
		{
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i].Simulate(Time.unscaledDeltaTime, false, false);
			}

		}
	}
}
