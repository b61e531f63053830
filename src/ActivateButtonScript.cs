using UnityEngine;

/// <summary>
/// Has no behaviour of its own; only attaching it to an object has any effect.
/// </summary>
public class ActivateButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
}
