/*
 * Loops a UI hint animation. In swipe mode the x position ping-pongs between maxvalue and minvalue
 * at one unit per frame. In tap mode the scale swings between its start value and a target,
 * swapping the two ends each time the target is reached.
 */
using UnityEngine;

public class ControlIndicator : MonoBehaviour
{

	public IndicationType _IndicationType;
	public directiontype _directiontype;
	public float maxvalue=50;
	public float minvalue=-50;

	Vector3 mvinitialValue;
	Vector3 mvTargetVector;

	void Start ()
	{
		if(_IndicationType==IndicationType.Swipe){
			mvinitialValue=GetComponent<RectTransform>().localPosition;
		}
		else{
			mvinitialValue=GetComponent<RectTransform>().localScale;
			// The tap target keeps the original z scale and uses minvalue for x and y, which is
			// -50 by default.
			mvTargetVector=new Vector3(minvalue,minvalue,mvinitialValue.z);
		}
	}
	void Update ()
	{
		if(_IndicationType==IndicationType.Swipe){
			if(_directiontype==directiontype.right){
				mvTargetVector=new Vector3(maxvalue, mvinitialValue.y, mvinitialValue.z);
				SwipeMovement();
				// Exact float equality works because MoveTowards returns the target itself once it
				// is within one step.
				if(GetComponent<RectTransform>().localPosition.x==mvTargetVector.x){
					_directiontype=directiontype.left;
				}
			}
			else{
				mvTargetVector=new Vector3(minvalue, mvinitialValue.y, mvinitialValue.z);
				SwipeMovement();
				if(GetComponent<RectTransform>().localPosition.x==mvTargetVector.x){
					_directiontype=directiontype.right;
				}
			}
		}
		else{
			TapMovement();
			// Swapping the two ends makes the next target the old start scale, so the scale swings
			// back and forth indefinitely.
			if(GetComponent<RectTransform>().localScale==mvTargetVector){
				mvTargetVector=mvinitialValue;
				mvinitialValue=GetComponent<RectTransform>().localScale;
			}
		}
	}
	 void TapMovement(){
		GetComponent<RectTransform>().localScale=Vector3.MoveTowards(GetComponent<RectTransform>().localScale, mvTargetVector, Time.deltaTime * 0.5f);
	}
	void SwipeMovement ()
	{
		GetComponent<RectTransform>().localPosition=Vector3.MoveTowards(GetComponent<RectTransform>().localPosition, mvTargetVector, 1f);
	}

}
