/*
 * Destroys its GameObject Destoytimer seconds after Start, calling Destroyerr by name through
 * Invoke.
 */
using UnityEngine;

public class SelfDestructor : MonoBehaviour {
	public float Destoytimer=1f;

	void Start () {
		Invoke("Destroyerr",Destoytimer);
	}
	
	void Destroyerr(){
		Destroy(gameObject);
	}
}
