using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Final : MonoBehaviour {

	public Text text1, text2,text3, text4;

	public GameObject cuadro;

	public GameObject jarron;

	public int objetivePoints1P = 40;

	public int objetivePoints2P = 80;

	public int objetivePointsTotal = 2016;

	// Use this for initialization
	void Start () {

		//Conseguimos los datos de los records
		int maxPoints1P = PlayerPrefs.GetInt("maxPointsP1");
		int maxPoints2P = PlayerPrefs.GetInt("maxPointsP2");
		int maxPointsTotal = PlayerPrefs.GetInt("maxPoints");

		//Conseguimos los puntos actuales
		int pointsP1 = PlayerPrefs.GetInt("pointsP1");
		int pointsP2 = PlayerPrefs.GetInt("pointsP2");
		int pointsTotal = PlayerPrefs.GetInt("pointsTotal");

		// Missing PlayerPrefs keys read as 0, so a first run starts with no records.
		if(GameManager.TwoPlayerMode)
		{	
			// The running total across rounds gains this round's points and is saved before the
			// goal check, even when the round wins.
			pointsTotal += (pointsP1 + pointsP2);
			PlayerPrefs.SetInt("pointsTotal",pointsTotal);
			//Comprobamos si se ha cumplido el objetivo de los dos jugadores
			if (pointsTotal >= objetivePointsTotal || pointsP1 + pointsP2 > objetivePoints2P)
			{
				// A win clears the texts and returns early, so no record is saved, the jarron
				// stays active and no cuadros spawn.
				Ganar();
				return;
			}

			//Si no se ha llegado al objetivo cambiamos los textos de puntos y muestras el record
			text1.text = "Habeis hecho " + (pointsP1 + pointsP2) + " puntos ";
			text4.text = (pointsTotal) + " / " + objetivePointsTotal;
			text3.text = "Haced " + objetivePoints2P + " entre los dos para ver el premio";
			// The two-player record compares the pair's sum with the stored sum, and both
			// per-player records are overwritten together.
			if(pointsP1 + pointsP2 > maxPoints1P + maxPoints2P)
			{
				text2.text = "NUEVO RECORD!";
				PlayerPrefs.SetInt("maxPointsP1",pointsP1);
				PlayerPrefs.SetInt("maxPointsP2",pointsP2);
			}
			else
			{
				text2.text = "El record es de " + (maxPoints1P + maxPoints2P);
			}

		}
		else
		{
			// Round points must exceed the goal strictly: 40 against a goal of 40 does not win, 41
			// does. The total only needs to reach its goal.
			pointsTotal += (pointsP1);
			PlayerPrefs.SetInt("pointsTotal",pointsTotal);

			//Comprobamos si se ha cumplido el objetivo de un jugadores
			if (pointsTotal >= objetivePointsTotal || pointsP1 > objetivePoints1P)
			{
				Ganar();
				return;
			}

			//Si no se ha llegado al objetivo cambiamos los textos de puntos y muestras el record
			text1.text = "Has hecho " + pointsP1 + " puntos ";
			text3.text = "Necesitas " +  objetivePoints1P + " para ver el premio";
			text4.text = (pointsTotal) + " / " + objetivePointsTotal;
			// The one-player record uses maxPoints, separate from the two-player keys.
			if(pointsP1 > maxPointsTotal)
			{
				text2.text = "NUEVO RECORD!";
				PlayerPrefs.SetInt("maxPoints",pointsP1);
			}
			else
			{
				text2.text = "El record es de " + (maxPointsTotal);
			}
		}

		jarron.SetActive(false);
		// From one second in, spawns a cuadro every second for as long as this scene runs.
		InvokeRepeating("CrearCuadro",1f,1f);
	}

	void CrearCuadro()
	{
		Instantiate(cuadro);
	}

	//Funcion que vacia los componenetes de texto cuando se gana para centrar la pintura
	void Ganar()
	{
		text1.text = string.Empty;
		text2.text = string.Empty;
		text3.text = string.Empty;
		text4.text = string.Empty;
	}
}
