/*
 * Moves a creature over ground on layer 8 and drops it with a tumble when nothing lies 2 units
 * below. It turns for a random time in a random direction, then walks forward while ground lies
 * 0.6 units ahead. At an edge it pauses briefly and then picks a new turn. Below y -20 it destroys
 * itself.
 */
using UnityEngine;

public class Scarab : MonoBehaviour {
	
	private Transform myTransform;
	private LayerMask layerMask;
	private int dir;
	private float wait;
	private float turnWait;
	
		void Start () {
		myTransform = transform;
		layerMask = 1 << 8;
		
		ChangeDirection();		
		
	}
	
	// Update is called once per frame
	void Update () {
		if (!Physics.Raycast(myTransform.position, -Vector3.up, 2f, layerMask)){
			myTransform.Rotate(-Vector3.left * Time.deltaTime * 50f);
			myTransform.Translate(-Vector3.up * Time.deltaTime * 5f, Space.World);
		}
		else if (turnWait > 0f){
			turnWait -= Time.deltaTime;
			myTransform.Rotate(Vector3.up * 100f * Time.deltaTime * dir);
		}
		else if (Physics.Raycast(myTransform.position + myTransform.forward * .6f, -Vector3.up, 2f, layerMask)){
			myTransform.Translate(Vector3.forward * Time.deltaTime);
		}
		else if (wait > 0f){
			wait -= Time.deltaTime;
		}
		else {
			ChangeDirection();
		}
		
		if (myTransform.position.y <= -20)
			Destroy(gameObject);
	}
	
	void ChangeDirection(){
		turnWait = Random.Range(.5f, 1f);
		wait = Random.Range(.1f, .2f);
		// The integer overload returns 0 or 1, and 0 is then mapped to -1, so dir is always ±1.
		dir = Random.Range(0, 2);
		if (dir == 0)
			dir = -1;
	}
}
