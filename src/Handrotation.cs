/*
 * Rocks a UI element through a four-state cycle on its z rotation. It turns toward 50 degrees at
 * one degree per frame, returns to 0, swings the other way, then turns back. Each step checks the
 * read-back angle to switch state. Those angles read in the 0 to 360 range, so negative turns
 * appear as values near 360.
 */
using UnityEngine;

public class Handrotation : MonoBehaviour {

	Vector3 mvright;
	public direct _direction;
	
	void Start () {
		mvright=new Vector3(0,0,50);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(_direction==direct.back) {
			mvright=new Vector3(0,0,50);
			GoBack();
		}
		else if(_direction==direct.comeback){
			mvright=new Vector3(0,0,0);
			Comeback();
		}
		else if(_direction==direct.fro){
			mvright=new Vector3(0,0,-50);
			GoFro();
		}
		else if(_direction==direct.comedown){
			mvright=new Vector3(0,0,0);
			Comedown();
		}
	}
	
	void GoBack(){
		GetComponent<RectTransform>().eulerAngles=Vector3.MoveTowards(GetComponent<RectTransform>().eulerAngles, mvright, 1);
		// Starting at 0 in steps of 1, the state switches when z reaches 49.
		if(GetComponent<RectTransform>().eulerAngles.z>48)
		{
			_direction=direct.comeback;
		}
	}
	
	void Comeback(){
		GetComponent<RectTransform>().eulerAngles=Vector3.MoveTowards(GetComponent<RectTransform>().eulerAngles, mvright,3f);
		if(GetComponent<RectTransform>().eulerAngles.z==0){
			_direction=direct.fro;
		}
	}
	void GoFro ()
	{
		GetComponent<RectTransform>().eulerAngles=Vector3.MoveTowards(GetComponent<RectTransform>().eulerAngles, mvright, 3f);
		// Moving toward -50 from 0 reads back as 357, then 354, and so on down, until it drops
		// below 300.
		if(GetComponent<RectTransform>().eulerAngles.z<300)
		{
			_direction=direct.comedown;
		}
	}
	void Comedown ()
	{
		// A negative step moves away from the 0 target, so the angle climbs back up from below
		// 300.
		GetComponent<RectTransform>().eulerAngles=Vector3.MoveTowards(GetComponent<RectTransform>().eulerAngles, mvright, -3f);
		if(GetComponent<RectTransform>().eulerAngles.z>0){
			if(GetComponent<RectTransform>().eulerAngles.z<300){
				_direction=direct.back;
			}
		}
	}
}
