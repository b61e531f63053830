using UnityEngine;

/// <summary>
/// Added to the game ball by InputControl for its flight and destroyed when the shot ends.
/// A pin within reach of the ball is a ball/pin collision: it is marked once per shot in its
/// PinManager entry (GameManager.ResetCollisionArray clears the marks) and sounds the hit.
/// </summary>
public class BallController : MonoBehaviour {

	#region Private Variables
	// Ball radius plus pin radius: a pin centre nearer than this touches the ball.
	float mfContactDistance = 0.17f;
	#endregion

	#region Unity API
	void Update () {
		int miNewCollisions = 0;
		foreach (PinManager pin in GameManager.instance.pinManager) {
			if (!pin.isCollisionHappened && (pin.pin.transform.position - transform.position).magnitude <= mfContactDistance) {
				pin.isCollisionHappened = true;
				miNewCollisions++;
			}
		}
		// One pin hit in a frame sounds the single hit, more pins at once the multi hit.
		if (miNewCollisions == 1) {
			SoundManager.instance.BallAndPinSingleCollisionSound ();
		}
		else if (miNewCollisions > 1) {
			SoundManager.instance.BallAndPinMultiCollisionSound ();
		}
	}
	#endregion
}
