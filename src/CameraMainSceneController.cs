/*
 * Loads the MenuGame scene through the older Application.LoadLevel call.
 */
using UnityEngine;

public class CameraMainSceneController: MonoBehaviour
{

	void LoadMenuGame()
	{
		Application.LoadLevel("MenuGame");
	}

}
