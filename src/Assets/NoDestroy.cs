using UnityEngine;

public class NoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
}
