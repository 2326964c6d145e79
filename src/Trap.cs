using UnityEngine;

/// <summary>
/// A trap point fired by a tile: Activate sets its Boulder or Dart going from where it stands.
/// </summary>
public class Trap : MonoBehaviour {
	public GameObject trapPrefab;
	
	public void Activate() {
		Instantiate(trapPrefab, transform.position, transform.rotation);
	}
}
