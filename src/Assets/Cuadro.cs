/*
 * Shows a random sprite and puts its parent at a random x at height 7. Each frame it moves the
 * parent down by a fixed random step, and destroys it once y reaches -10.
 */
using UnityEngine;

public class Cuadro : MonoBehaviour {

	public Sprite[] sprites;
	Vector2 xMargins = new Vector2(-1.8f,13.7f);
	float y = 7;
	Vector2 speedMargins = new Vector2(0.025f,0.05f);


	float speed;

	// Use this for initialization
	void Start () {
		GetComponent<SpriteRenderer>().sprite = sprites[Random.Range(0,sprites.Length)];

		speed = Random.Range(speedMargins.x,speedMargins.y);
		transform.parent.position = new Vector3(Random.Range(xMargins.x,xMargins.y),y,0);

	}
	
	// Update is called once per frame
	void Update () {
		
		transform.parent.position += Vector3.down * speed;

		if(transform.parent.position.y <= -10)
			Destroy(transform.parent.gameObject);
	}
}
