/*
 * Abstract base for units that expose an Init hook and a serialized enable flag.
 */
using UnityEngine;


public abstract class BaseSUUnit : MonoBehaviour{

	public abstract void Init();

	[SerializeField]
	protected bool enableSU = true;

	public bool EnableSU{get{return enableSU;}}
}
