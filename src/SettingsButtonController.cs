using UnityEngine;

public class SettingsButtonController : MonoBehaviour {
	public Transform CanvasTransform;
	public GameObject SettingsPrefab;

	private Transform settingsTransform;

	/*
		Instanciate prefab which contain settings for the game, 
		set it on the proper transform, on the position (0,0,0) and proper scale
	*/
	public void ShowSettings(){
		// Only one settings panel is created while the previous one still exists; once it destroys
		// itself the reference compares as null and a new one can be made.
		if(settingsTransform == null){
			settingsTransform = ((GameObject) Instantiate(SettingsPrefab)).transform;
			// Position and scale are reset after parenting, because SetParent keeps the world
			// values by default.
			settingsTransform.SetParent(CanvasTransform);
			settingsTransform.localPosition = Vector3.zero;
			settingsTransform.localScale = Vector3.one;
		}
	}
}
