using UnityEngine;

public class MapManager : MonoBehaviour {

	public bool is2PlayerMode;

	public GameObject pipeSet; // todos los tubos que componen el nivel
	public TextureSwapper[] backGrounds;

	public float xSpace = 10f;			// ancho que ocupa cada tubo o "carril" que va desplegando la pipeset
	public int maxSets = 100;			// numero de tubos o "carriles" que componen el nivel
	public Vector2 yMargins = new Vector2(-38f, 3f);
	public float maxYOffset = 1f;
	
	// Use this for initialization
	void Start () 
	{
		//Instanciamos las tuberias del nivel
		float x, y;
		x = pipeSet.transform.position.x;
		y = pipeSet.transform.position.y;

		for (int i = 0; i < maxSets; i++) 
		{
			// Each set sits xSpace further right. With the default 10, the first copy is at the
			// prefab's x + 10 and the hundredth at x + 1000.
			x += xSpace; //La "x" es la variable que marca cuantos metros serán entre las diferentes instanciaciones de tuberias
			GameObject newPipeSet = Instantiate(pipeSet);
			Vector3 newPos = newPipeSet.transform.position;
			newPos.x = x;
			// The random height is clamped to within maxYOffset of the previous set, so
			// neighbouring sets differ by at most 1 unit by default.
			y = Mathf.Clamp(Random.Range(yMargins.x,yMargins.y),y-maxYOffset, y+maxYOffset);
			newPos.y = y;
			newPipeSet.transform.position = newPos;
		}

		// The integer upper bound is exclusive, giving 0, 1 or 2, so every TextureSwapper needs at
		// least three textures.
		int texture = Random.Range(0,3);
		for (int i = 0; i < backGrounds.Length; i++) 
		{
			backGrounds[i].SetTexture(texture);
		}

		// Sets the mode and resets GameManager state for this round.
		GameManager.StartGame(is2PlayerMode);
	}
	
	// Update is called once per frame
	void Update () {}
}
