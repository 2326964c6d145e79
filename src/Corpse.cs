/*
 * Randomly rolls the object, then parents it to any layer-8 collider within 2 units below so that
 * it moves along with it.
 */
using UnityEngine;

public class Corpse : MonoBehaviour {
	private LayerMask layerMask;

	private Transform myTransform;
	
	private RaycastHit hit;
	
	void Start() {
		myTransform = transform;
		layerMask = 1 << 8;
		
		myTransform.Rotate(Vector3.forward*Random.Range(0, 360));
		
		if(Physics.Raycast(myTransform.position, -Vector3.up, out hit, 2f, layerMask))
			myTransform.parent = hit.transform;
	}
}
