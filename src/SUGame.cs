/*
 * Keeps one persistent instance that holds a serialized set of units, initialises each of them,
 * and hands them out by type through the static Get.
 */
using UnityEngine;

public class SUGame : MonoBehaviour {
	private static SUGame instance;

	[SerializeField]
	private BaseSUUnit[] units;

	public static SUGame Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<SUGame> ();
				instance.Init ();
				DontDestroyOnLoad (instance.gameObject);
			}

			return instance;
		}
	}

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			instance.Init ();
			DontDestroyOnLoad (gameObject);
		}
		else if (instance != this)
		{
			Destroy (gameObject);
		}
	
	}

	private void Init()
	{		
		foreach (var unit in units) {
			unit.Init();
		}	
	}

	private T _Get<T>() where T: BaseSUUnit {	
		// Only an exact runtime type match is returned, so a subclass of T is not found; the
		// result is null when nothing matches.
		foreach (var unit in units) {
			if (typeof(T).Equals (unit.GetType ())) {				
				return unit as T;
			}
		}
		return null;
	}

	public static T Get<T>() where T: BaseSUUnit {
		return Instance._Get<T>();
	}
}
