/*
 * Keeps the camera's x a fixed distance from the target, measured at start, while y and z keep
 * their starting values; nothing moves if the target is unassigned.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	public Transform objToFollow;
	float objOffset;
	Vector3 tempPos = Vector3.zero;

	// Use this for initialization
	void Start () {
		
		if(objToFollow == null)
			Debug.Log("ERROR OBJETO NO ASIGNADO A CAMARA");
		else
		{	
			objOffset = transform.position.x - objToFollow.position.x;
			tempPos = transform.position;
		}
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
		if(objToFollow)
		{
			tempPos.x = (objToFollow.position.x + objOffset);
			transform.position = tempPos;
		}
	}
}
