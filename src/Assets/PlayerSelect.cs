/*
 * After a half-second wait, key 1 or a touch on the left half loads scene 2, and key 2 or a touch
 * on the right half loads scene 4. Both play a clip first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSelect : MonoBehaviour {
	public AudioClip audioItem;
	float delayTime = 0.5f;



	// Update is called once per frame
	void Update () {

		delayTime -= Time.deltaTime;
		if (delayTime > 0f)
			return;

		if(Input.GetKeyDown(KeyCode.Alpha1))
		{	
			GetComponent<AudioSource>().PlayOneShot(audioItem);
			SceneManager.LoadScene(2);
			Destroy(this);
			
		}

		if(Input.GetKeyDown(KeyCode.Alpha2))
		{	
			GetComponent<AudioSource>().PlayOneShot(audioItem);
			SceneManager.LoadScene(4);
			Destroy(this);
		}
		// touch
		if (Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			
			if (touch.phase == TouchPhase.Began){
				
				// A touch exactly at the midpoint counts as the left half and loads scene 2.
				if(Input.GetTouch(0).position.x > Screen.width/2){
					GetComponent<AudioSource>().PlayOneShot(audioItem);
					SceneManager.LoadScene(4);
					Destroy(this);
				}
				else
				{
					GetComponent<AudioSource>().PlayOneShot(audioItem);
					SceneManager.LoadScene(2);
					Destroy(this);
				}
			}
		}

	}
}
