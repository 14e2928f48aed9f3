using UnityEngine;
public static class InputManager
{
	/// <summary>
	/// True only on the frame a press or touch begins, so holding does not repeat jumps.
	/// </summary>
	public static bool GetInputP1()
	{
		if(GameManager.TwoPlayerMode)
		{	
			//SI estoy en Two Player Mode --> el jugador 1 usa la tecla Z o la mitad izquierda de la pantalla
			if(Input.GetKeyDown(KeyCode.Z))
			{	
				return true;
			}
			// Every touch is scanned so both players can tap in the same frame. A touch exactly on
			// the centre line counts for neither.
			for (int i = 0; i < Input.touchCount; i++) {
				Touch touch = Input.GetTouch(i);
				if (touch.phase == TouchPhase.Began) {
					//*********CODIGO QUE DETECTA QUE EL JUGADOR 1 ESTA PULSANDO LA PANTALLA A LA IZQUIERDA**********/
					if(Input.GetTouch(i).position.x < Screen.width/2)
						return true;

				}
			}
			return false;
		}
		else
		{
			// In one-player mode only the first touch is checked, and anywhere on screen counts.
			return Input.GetKeyDown(KeyCode.Space) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began);
		}

	}

	/// <summary>
	/// Player 2 input does not check the game mode.
	/// </summary>
	public static bool GetInputP2()
	{
		if(Input.GetKeyDown(KeyCode.M))
		{	
			return true;
		}
	
		//JUGADOR DER = TECLA M ::: INPUT TOUCH = DER DE LA MITAD DE LA PANTALLA
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began) {
				if(Input.GetTouch(i).position.x > Screen.width/2)
					return true;

			}
		}
		return false;
	}
}
