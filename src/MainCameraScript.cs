/*
 * Runs a timed intro. Period adds up frame time, the fireball shows after 1 s, the end screen
 * after 7.5 s, and mainScene loads after 9.5 s.
 */
using UnityEngine;

public class MainCameraScript : MonoBehaviour {
	public GameObject startingFireBall;
	public GameObject EndIntro;
	private float period;

	private float timeToDisplayIntro = 1f;
	private float timeToEndIntro = 7.5f;
	private float timeToOpenScen = 9.5f;
	private bool allowedToShow = true;
	private bool allowedToShowEndIntro = true;

	void Update () {
		// A touch pins period at 7.6 and re-arms the end screen. Once touching stops, time
		// advances and the scene loads about 1.9 s later.
		if(Input.touchCount > 0){
			EndIntro.SetActive(true);
			period = timeToEndIntro + 0.1f;
			allowedToShowEndIntro = true;
		}
		if(period > timeToDisplayIntro && allowedToShow){
			startingFireBall.SetActive(true);
			allowedToShow = false;
		}else if(period > timeToEndIntro && allowedToShowEndIntro){
			EndIntro.SetActive(true);
			allowedToShowEndIntro = false;
		}else if(period > timeToOpenScen){
			Debug.Log ("Magic Happens!");
			Application.LoadLevel("mainScene");
		}else{
			period += Time.deltaTime;
		}
	}
}
