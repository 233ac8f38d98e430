/*
 * Records the current level's elapsed time and earned points, switches ambient music to track 0,
 * and loads scene; Update does this itself once the object has accumulated over 15 seconds of
 * frame time.
 */
using UnityEngine;

public class Loader : MonoBehaviour {
	
	public string scene;
	
	float time=0;
	float period=15.0f;
	
	public void LoadScene(){
		GameControl.instance.SetTimePassedOfActualLevel(Time.timeSinceLevelLoad);
		GameControl.instance.ActualExperience = PointsCounterController.GetInstance().GetEarnedPoints();
		MainAudioController.Instance.ChangeAmbientMusicTo(0);
		
		Application.LoadLevel(scene);
	}
	
	void Update(){
		if(gameObject.activeSelf){
			if(time>period){
				LoadScene();
			}
			else{
				time+=Time.deltaTime;
			}
		}	
	}
}
