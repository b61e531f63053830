using UnityEngine;

/// <summary>
/// The ball shown over the menus. It starts up; moveBalldown sends it down to _DownPos at _Speed
/// units a second when a game mode is chosen, and it stays down.
/// </summary>
public class GUIBallMovement : MonoBehaviour
{
	public Vector3 _DownPos;
	public float _Speed = 10f;

	private bool mbIsUp = true;

	/// <summary>
	/// True while the ball is up.
	/// </summary>
	public bool getStatus()
	{
		return mbIsUp;
	}

	public void moveBalldown()
	{
		mbIsUp = false;
	}

	void Update()
	{
		if(!mbIsUp)
		{
			transform.position = Vector3.MoveTowards(transform.position, _DownPos, _Speed * Time.deltaTime);
		}
	}
}
