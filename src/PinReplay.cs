/*
 * Plays back recorded pin motion on this object's first ten children and destroys itself once the
 * step counter reaches the replay's ball-position count.
 */
using UnityEngine;

public class PinReplay : MonoBehaviour {
	private InputControl minputcontrol;
	private int counter = 0;
	private float switchtime = 0;
	private Transform[] _pin  = new Transform[10];
	
	void Start()
	{
		minputcontrol = InputControl.GetInstance();
		for (int i=0; i<10; i ++) {
			_pin[i] = transform.GetChild(i);
		}
	}
	
	void Update()
	{
		if(counter < minputcontrol._Replay.mvBallPos.Count)
		{
			if(switchtime >=1)
			{
				for (int i=0; i<10; i ++) {

					_pin[i].position = minputcontrol._Replay._Pin[i].pinPosition[counter];
					_pin[i].eulerAngles = minputcontrol._Replay._Pin[i].pinRotation[counter];
				}
				counter ++;
				switchtime = 0;	
			}
			// Rises by 30 per second, so a step runs about 30 times a second: at 60 fps, every
			// second frame.
			switchtime = switchtime +(Time.deltaTime *30);	
		}
		else
		{
			Destroy(this.gameObject);
			if(minputcontrol._Replay.mvBallPos.Count > 0)
			{
			}
		}
	}
}
