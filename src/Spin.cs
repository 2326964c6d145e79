using UnityEngine;

/// <summary>
/// Rolls the object about its local z axis at 25 degrees per second.
/// </summary>
public class Spin : MonoBehaviour {
	
	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;	
	
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.Rotate(Vector3.forward * 25f * Time.deltaTime);
	}
}
