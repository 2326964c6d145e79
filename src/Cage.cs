/*
 * Randomly raises the cage by -1 to 2 units and yaws it by a multiple of 90 degrees, then rocks it
 * with a sine of time.
 */
using UnityEngine;

public class Cage : MonoBehaviour {
	private Transform myTransform;
	
	void Start() {
		myTransform = transform;
		
		myTransform.Translate(Vector3.up*Random.Range(-1f, 2f), Space.World);
		myTransform.Rotate(Vector3.up*Random.Range(0, 4)*90, Space.World);
	}
	
	void Update() {
		myTransform.Rotate(Vector3.left*0.025f*Mathf.Sin(Time.time));
	}
}
