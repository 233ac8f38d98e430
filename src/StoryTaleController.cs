/*
 * Plays each story tale only once: Start removes it if already shown. Pausing sets the time scale
 * to 0.0001 and speeds the animator by 10000 so it still runs normally. Closing marks the tale
 * shown and restores time.
 */
using UnityEngine;

public class StoryTaleController : MonoBehaviour {
	private Animator taleAnimator;
	public int TaleNumber;
	// Use this for initialization
	void Start () {
		if (GameControl.instance.TaleShowed[TaleNumber])
		{
		 	Destroy(this.gameObject);
		}
		taleAnimator=GetComponent<Animator>();
	}

	public void PauseGame()
	{
		Time.timeScale=0.0001f;
		taleAnimator.speed*=10000f;
	}
	
	public void UnPauseGame()
	{
		Time.timeScale=1;
		taleAnimator.speed/=10000f;		
	}

	public void SkipTale()
	{
		taleAnimator.SetTrigger("Skip");
	}

	public void DestroyObject()
	{GameControl.instance.TaleShowed[TaleNumber]=true;
		Time.timeScale=1;
		Destroy(this.gameObject);
	}
}
