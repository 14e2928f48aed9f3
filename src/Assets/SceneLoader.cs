/*
 * With auto set, it loads sceneId one second after start. Otherwise, after a half-second wait,
 * Space or a touch loads it, but a new touch landing on a 2D collider quits the application
 * instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {

	public int sceneId;
	public AudioClip audioItem;
	public bool auto;
	float delayTime = 0.5f;

	void Start()
	{
		if(auto)
		{
			Invoke("NextScene",1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		delayTime -= Time.deltaTime;
		if (delayTime > 0f || auto)
			return;

		if(Input.touchCount > 0 || Input.GetKeyDown(KeyCode.Space))
		{
			if(audioItem)
				GetComponent<AudioSource>().PlayOneShot(audioItem);

			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began) {
					// A zero direction makes the ray a point test at the touch's world position.
					RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint ( Input.GetTouch(i).position) , Vector2.zero);
					if(hit){
						print("SALGO");
						Application.Quit();
						return;
					}
				}
			}


			SceneManager.LoadScene(sceneId);
			Destroy(this);
		}
	}

	void NextScene()
	{
		SceneManager.LoadScene(sceneId);
		Destroy(this);
	}
}
