/*
 * After a half-second wait, key 1 or a touch on the left half stores character 1 under "charId",
 * and key 2 or a right-half touch stores 2; either then plays a clip and loads scene 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CharSelect : MonoBehaviour {
	public AudioClip audioItem;
	float delayTime = 0.5f;

	
	void Update () {

		delayTime -= Time.deltaTime;
		// Input is ignored until 0.5 seconds of frames have passed.
		if (delayTime > 0f)
			return;

		if(Input.GetKeyDown(KeyCode.Alpha1))
		{	
			PlayerPrefs.SetInt("charId", 1);
			
			GetComponent<AudioSource>().PlayOneShot(audioItem);
			SceneManager.LoadScene(3);
			Destroy(this);
			
		}

		if(Input.GetKeyDown(KeyCode.Alpha2))
		{	
			PlayerPrefs.SetInt("charId", 2);
			
			GetComponent<AudioSource>().PlayOneShot(audioItem);
			SceneManager.LoadScene(3);
			Destroy(this);
		}

		if (Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began){
				
				// A touch exactly at the midpoint counts as the left half, character 1.
				if(Input.GetTouch(0).position.x > Screen.width/2){
					PlayerPrefs.SetInt("charId", 2);
					
					GetComponent<AudioSource>().PlayOneShot(audioItem);
					SceneManager.LoadScene(3);
					Destroy(this);
				}
				else
				{
					PlayerPrefs.SetInt("charId", 1);
					
					GetComponent<AudioSource>().PlayOneShot(audioItem);
					SceneManager.LoadScene(3);
					Destroy(this);
				}
			}
		}
	}
}
