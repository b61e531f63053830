using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the recorded positions and rotations of a pin
/// </summary>
[System.Serializable]
public class PinTransform {
	/// <summary>
	/// Each entry is one recorded sample, and the position and rotation lists are read at the same
	/// index.
	/// </summary>
	public List<Vector3> pinPosition = new List<Vector3> ();
	public List<Vector3> pinRotation = new List<Vector3> ();
}
