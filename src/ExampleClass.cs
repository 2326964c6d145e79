/*
 * Its one method loads the scene named Legnd when called.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {
	void Example() {
		Application.LoadLevel("Legnd");
	}
}
