using UnityEngine;

public class Bouncer : MonoBehaviour {

	Vector3 scale;

	// Use this for initialization
	void Start () {
		scale = transform.localScale;		
	}
	
	// Update is called once per frame
	void Update () {
		// Factor swings between 0.5 and 1, so the object pulses from half to full starting scale.
		transform.localScale = scale * (0.5f + Mathf.Abs(Mathf.Sin(Time.time)/2));
	}
}
