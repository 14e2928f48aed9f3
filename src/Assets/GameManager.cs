using UnityEngine;
using UnityEngine.SceneManagement;

//Game Manager es una clase estatica --> NO SE PUEDE INSTANCIAR Y SE PUEDE LLAMAR DES DE CUALQUIER SCRIPT.
//ES DECIR SE PUEDE LLAMAR A LA FUNCION KILLPLAYER DES DE PLAYER Y LISTO --> GameManager.KillPlayer();
public static class GameManager
{
	public static bool TwoPlayerMode;

	static bool player1Alive;
	static bool player2Alive;

	static int player1Points;
	static int player2Points;

	/// <summary>
	/// Resets points and alive flags for a new round; it must run before any KillPlayer call.
	/// </summary>
	public static void StartGame(bool TwoPlayer)
	{
		player1Points = 0;
		player2Points = 0;

		//Resetear puntos de jugadores 

		TwoPlayerMode = TwoPlayer;
		//Si estamos en 2P MODE :: ambos jugadores estan vivos
		if(TwoPlayerMode){
			// player2Alive is only set in two-player mode; one-player rounds never read it.
			player2Alive = true;
		}
		player1Alive = true;
	}

	public static void KillPlayer(bool IsPlayerOne, int points)
	{
		if(TwoPlayerMode)
		{
			//EN el caso de estar en juego modo 2 P
			if (IsPlayerOne)
			{
				player1Alive = false;
				player1Points = points;
			}
			else
			{
				player2Alive = false;
				player2Points = points;
			}

			// The final scene loads only after both players die; the first death just records its
			// points.
			if (!player1Alive && !player2Alive)
			{
				//Final 2P
				PlayerPrefs.SetInt("pointsP1", player1Points);
				PlayerPrefs.SetInt("pointsP2", player2Points);
				SceneManager.LoadScene(5);
			}

		}
		else
		{
			player1Alive = false;
			player1Points = points;

			// One-player mode ends at the first death and stores only pointsP1.
			PlayerPrefs.SetInt("pointsP1", player1Points);
			//FINAL
			SceneManager.LoadScene(5);
		}
	}
}
