using UnityEngine;

public class Tiled : MonoBehaviour {

	Material mat;
	float speed;
	Vector2 offset;

	public float speedInc = 0.5f;

	// Use this for initialization
	void Start () 
	{
		
		mat = gameObject.GetComponent<Renderer>().material;
		offset = mat.GetTextureOffset("_MainTex");
	
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Speed starts at 0 and only grows through AddSpeed; the texture scrolls left.
		offset.x -= speed * Time.deltaTime;
		mat.SetTextureOffset("_MainTex",offset);
	
	}

	public void AddSpeed()
	{
		speed += speedInc;
	}
}
