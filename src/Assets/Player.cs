/*
 * Moves one player right at a steady speed two seconds after start, letting it sink under gravity
 * and jump on its own input. Each AddPoint message adds a point and speeds up both the player and
 * the Tiled backgrounds. Leaving the height band ends its run and reports the score to
 * GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour {

	public Vector2 heightMargins = new Vector2(0, 0);

	public float forWardSpeed = 1f;
	public float gravity = 1f;
	public float impulse = 5f;
	public float accelerationPerc = 20f;
	public float acceleration = 0.5f;

	Vector3 tempPos;
	public bool gameStarted;
	float upWardSpeed;

	public int points;
	public Text text;

	float rotSpeed = -20f;

	public Tiled[] offseted;
	public Sprite[] sprites;
	public int playerId;

	SpriteRenderer rend;
	public AudioClip jumpSound;
	public AudioClip dieSound;
	AudioSource asource;
	
	//Indica si este jugador es el jugador 1 o el jugador 2
	public bool esPlayer1 = true;

	// Use this for initialization
	void Start () {

		asource = GetComponent<AudioSource>();

		rend = GetComponent<SpriteRenderer>();

		// In one-player mode, charId 2 picks sprite index 2 and any other value picks 0; in
		// two-player mode the inspector value is kept.
		if(!GameManager.TwoPlayerMode){
			if(PlayerPrefs.GetInt("charId") == 2)
			{
				playerId = 2;
			}
			else
				playerId = 0;
		}
		rend.sprite = sprites[playerId];

		tempPos = transform.position;

		Invoke("StartGame",2f);

		text.text = points.ToString("00");
	}
	
	// Update is called once per frame
	void Update () {
		if(gameStarted)
		{	
			//Usamos transform.rotate
			transform.Rotate(new Vector3(0,0,rotSpeed*Time.deltaTime));		
			CheckInput();

			if(upWardSpeed > 0)
			{	
				//Unidad de Aceleracion
				upWardSpeed -= gravity * Time.deltaTime;
				//Clamp es un algº que te encierra una variable en unos margines
				upWardSpeed = Mathf.Clamp(upWardSpeed,0,impulse);
			}

			//Aplicamos la velocidad a la posicion
			tempPos.x += forWardSpeed * Time.deltaTime;	
			// Net vertical speed is upWardSpeed minus gravity: with impulse 5 and gravity 1, a
			// jump starts at 4 upward and falls by 1 per second to a steady -1.
			tempPos.y += (upWardSpeed - gravity) * Time.deltaTime;

			
			transform.position = tempPos;

			// heightMargins.x is the floor and .y the ceiling, so the default (0,0) ends the run
			// at any y other than 0.
			if(tempPos.y < heightMargins.x || tempPos.y > heightMargins.y){
				Die();
			}
			
		}
	}

	void Die()
	{	
		asource.PlayOneShot(dieSound);
		gameStarted = false;
		Debug.Log(" MUERTO MATAU ");
		GameManager.KillPlayer(esPlayer1, points);
	}

	void AddPoint()
	{
		points++;
		text.text = points.ToString("00");
		forWardSpeed += acceleration;

		for (int i = 0; i < offseted.Length; i++) 
		{
			offseted[i].AddSpeed();
		}
	}

	void RestoreFace()
	{
		rend.sprite = sprites[playerId];
	}

	void StartGame()
	{
		gameStarted = true;

		for (int i = 0; i < offseted.Length; i++) 
		{
			offseted[i].AddSpeed();
		}
	}
	void CheckInput()
	{
		if(esPlayer1 && InputManager.GetInputP1())
		{
			asource.PlayOneShot(jumpSound);
			upWardSpeed = impulse;
			// Sprites come in pairs: playerId is the normal face and playerId+1 the jump face,
			// which RestoreFace undoes 0.3 s later.
			rend.sprite = sprites[playerId+1];
			Invoke("RestoreFace",0.3f);
		}

		if(!esPlayer1 && InputManager.GetInputP2())
		{
			asource.PlayOneShot(jumpSound);
			upWardSpeed = impulse;
			rend.sprite = sprites[playerId+1];
			Invoke("RestoreFace",0.3f);
		}


	}
}
