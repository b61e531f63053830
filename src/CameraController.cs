/*
 * Moves the camera in one of two modes chosen through Init. In the first, it orbits a fixed centre
 * while looking toward a fixed point. In the second, it glides to a given position and rotation.
 * Start caches the transform before calling Init, which uses it. Update advances whichever mode is
 * stored; the target-based mode ends by disabling the component and loading the ball selection
 * screen.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	
	CameraMovementType camMovementType;

	Transform myTransform;

	Vector3 startposition,ellipseCenter,targetDir;
	float startAngle,ellipticalA,ellipticalB;
	int a,b;

	float camSpeed=7;

	Vector3 dir;
	Vector3 targetPos;
	Quaternion targetRot;


	void Start()
	{
		Application.targetFrameRate = 50;

		a=5;
		b=6;

		camSpeed=7;


		myTransform = transform;

		startposition=new Vector3(5f, 0.7f,-3f);
		targetDir=new Vector3(0f, 0.2f, 10f);
		ellipseCenter = new Vector3(0f, 0.7f, 0f);
		
		// With startAngle still at its default 0, ellipticalA is 6 and ellipticalB is 0, so the
		// orbit distance (a*b)/(|ellipticalA|+|ellipticalB|) is 30/6 = 5; Update never recomputes
		// these, so the distance stays fixed until Init recomputes it.
		ellipticalA =b*Mathf.Cos(Mathf.Deg2Rad*startAngle);
		ellipticalB =a*Mathf.Sin(Mathf.Deg2Rad*startAngle);


		Init(CameraMovementType.elliptical);


	}
	
	// Update is called once per frame
	void Update () {
	switch(camMovementType)
	{
	case CameraMovementType.elliptical:
		// At 7 degrees per second one lap takes about 51 seconds; the angle resets to 0 once it
		// passes 360.
		startAngle+=camSpeed*Time.deltaTime;
		if(startAngle>360)
		{
			startAngle=0;
		}

		// Turning Vector3.right about the Y axis gives the horizontal orbit direction; at 0
		// degrees the camera sits at (5, 0.7, 0).
		dir = Quaternion.Euler(0f, startAngle, 0f) * Vector3.right;
		myTransform.position = ellipseCenter + dir * ((a*b)/(Mathf.Sqrt(ellipticalA*ellipticalA)+Mathf.Sqrt(ellipticalB*ellipticalB)));
		myTransform.rotation = Quaternion.LookRotation(targetDir - myTransform.position);
		break;

	case CameraMovementType.targetbased:

		myTransform.position=Vector3.MoveTowards(myTransform.position,targetPos,3*Time.deltaTime);
		// Slerp with a per-frame fraction only approaches targetRot, so the threshold check below
		// is what ends the glide.
		myTransform.rotation=Quaternion.Slerp(myTransform.rotation,targetRot,3*Time.deltaTime);

		if(Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.Joystick1Button14))
		{
			myTransform.position=targetPos;
			myTransform.rotation=targetRot;
		}
		
		if((myTransform.position-targetPos).magnitude<0.01f
		   &&  Quaternion.Angle(myTransform.rotation,targetRot)<0.01f)
		{
			myTransform.position=targetPos;
			myTransform.rotation=targetRot;

			// Disabling stops Update, so the screen load below runs once per glide.
			this.enabled=false;
			
			GameManager.instance.screenManager.LoadScreen("SelectBallScreen");

		}
		break;
	}
	}


	public void Init(CameraMovementType moveType)
	{
		GetComponent<Camera>().fieldOfView=60;

		camMovementType=moveType;
		
		switch(camMovementType)
		{
		case CameraMovementType.elliptical:
			
			startposition=new Vector3(5f, 0.7f,-3f);
			targetDir=new Vector3(0f, 0.2f, 10f);
			ellipseCenter = new Vector3(0f, 0.7f, 0f);
			
			// Recomputed from the current startAngle, so entering at 90 degrees gives about 0 and
			// 5 and an orbit distance of 30/5 = 6.
			ellipticalA =b*Mathf.Cos(Mathf.Deg2Rad*startAngle);
			ellipticalB =a*Mathf.Sin(Mathf.Deg2Rad*startAngle);

			myTransform.position=startposition;

			dir = Quaternion.Euler(0f, startAngle, 0f) * Vector3.right;
			myTransform.position = ellipseCenter + dir * ((a*b)/(Mathf.Sqrt(ellipticalA*ellipticalA)+Mathf.Sqrt(ellipticalB*ellipticalB)));
			myTransform.rotation = Quaternion.LookRotation(targetDir - myTransform.position);

			break;
		case CameraMovementType.targetbased:

			break;
		default:

			break;
		}

		this.enabled=true;
	}


	public void Init(CameraMovementType moveType,Vector3 pos,Quaternion rot,bool isSmoothRequired)
	{
		GetComponent<Camera>().fieldOfView=60;

		camMovementType=moveType;

		switch(camMovementType)
		{
		// Reuses the stored orbit values; only the target-based branch sets enabled here.
		case CameraMovementType.elliptical:
			
			myTransform.position=startposition;

			dir = Quaternion.Euler(0f, startAngle, 0f) * Vector3.right;
			myTransform.position = ellipseCenter + dir * ((a*b)/(Mathf.Sqrt(ellipticalA*ellipticalA)+Mathf.Sqrt(ellipticalB*ellipticalB)));
			myTransform.rotation = Quaternion.LookRotation(targetDir - myTransform.position);
			break;
		case CameraMovementType.targetbased:

			// When smooth, Update glides to pos and rot, then opens ball selection. Otherwise the
			// camera is placed at once and Update opens ball selection on its next frame.
			if(isSmoothRequired)
			{
				targetPos=pos;
				targetRot=rot;
			}
			else
			{
				myTransform.position=pos;
				myTransform.rotation=rot;
				targetPos=pos;
				targetRot=rot;
			}
			this.enabled=true;
			break;
		}
		
	}

}
