using UnityEngine;

public class Marker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Scores when the player leaves the trigger, so each pass adds one point.
	/// </summary>
	void OnTriggerExit2D(Collider2D other)
	{
		if(other.tag == "Player")
		{
			other.SendMessage("AddPoint");
		}
	}
}
