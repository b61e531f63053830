/*
 * Slides this info bar left to _Staypos, holds it there while counting time, then after 2 seconds
 * slides it on toward _Endpos and destroys it once past 5 seconds.
 */
using UnityEngine;

public class BallInfoBar : MonoBehaviour {

	public float _mfspeed;
	public GUIText _Childtext;
	public Vector3 _Staypos;
	public Vector3 _Endpos;
	bool mbstayed;
	float mftime;
	Transform mytransform;
	void Start () {
		if(gameObject==null)
		{
			return;
		}

		// Scales the inspector font size by screen height over 320, so size 12 becomes 24 on a
		// 640-pixel screen.
		_Childtext.fontSize=(int)((Screen.height/320f)*_Childtext.fontSize);
		mytransform=transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject==null)
		{
			return;
		}

		if(mytransform.position.x>_Staypos.x)
		{
			// MoveTowards with a negative step moves away from the target, so the sign of _mfspeed
			// decides the direction.
			mytransform.position=Vector3.MoveTowards(mytransform.position,_Staypos,-_mfspeed);
		}
		else
		{
			mftime+=Time.deltaTime;
		}
	
		if(mytransform.position.x>_Endpos.x && mftime>2f)
		{
			mytransform.position=Vector3.MoveTowards(mytransform.position,_Endpos,-_mfspeed);
		}
		else if( mftime>5f)
		{
			Destroy(gameObject); 
		}
	}
}
