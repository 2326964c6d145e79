using UnityEngine;

/// <summary>
/// Spins the object about world-down y at 25 degrees per second.
/// </summary>
public class TitleSpin : MonoBehaviour {

	private Transform myTransform;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;	
	
	}
	
	// Update is called once per frame
	void Update () {
		myTransform.Rotate(-Vector3.up * 25f * Time.deltaTime);
	}
}
