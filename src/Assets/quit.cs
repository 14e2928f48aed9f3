/*
 * Logs a message and quits the application when Exit is called.
 */
using UnityEngine;

public class quit : MonoBehaviour
{

	public void Exit()
	{
		print("SALGO");
		Application.Quit();
	}
}
