using UnityEngine;
using UnityEngine.UI;

public class SettingsController : MonoBehaviour {

	public GameObject ApproveIconMute;
	public GameObject ApproveIconHighQualityIcon;
	public GameObject ApproveIconTutorial;
	
	public Scrollbar scrollbarSoundFx;
	public Scrollbar scrollbarSoundMusic;
	
	private AudioSource[] soundSources;

	/// <summary>
	/// Audio sources are gathered once here, so sources created later do not follow the effects
	/// slider.
	/// </summary>
	void Start () {
		//Find all gameobjects that contains Audio Source
		soundSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		// Setting the scrollbar values may fire the change callbacks, which write the same values
		// back into the settings.
		scrollbarSoundFx.value = GameControl.instance.GameSettings.soundFx;
		scrollbarSoundMusic.value = GameControl.instance.GameSettings.soundMusic;
		ApproveIconMute.SetActive(GameControl.instance.GameSettings.mute);
		ApproveIconTutorial.SetActive(GameControl.instance.GameSettings.tutorial);
		ApproveIconHighQualityIcon.SetActive(GameControl.instance.GameSettings.highQualityGraphics);
	}
	/*
		Change all gameObjects sound volume 
	*/
	public void OnValueChangeSoundFxScrollBar(float value){
		// Every audio source gets the effects volume, including the music one, so the music volume
		// is put back right after.
		GameControl.instance.GameSettings.soundFx = value;
		foreach (AudioSource audioSource in soundSources) {
			audioSource.volume = value;
		}
		MainAudioController.Instance.audio.volume = GameControl.instance.GameSettings.soundMusic;
	}
		/*
		Change music sound volume 
	*/
	public void OnValueChangeSoundMusicScrollBar(float value){
		GameControl.instance.GameSettings.soundMusic = value;
		MainAudioController.Instance.ChangeMusicVolume(value);
	}
	/*
		Toggle mute variable and change approve icon
	*/
	public void ButtonMutePressed(){
		GameControl.instance.GameSettings.mute = !GameControl.instance.GameSettings.mute;
		// AudioListener.pause stops all audio in the scene without touching the stored volumes.
		AudioListener.pause = GameControl.instance.GameSettings.mute;
		ApproveIconMute.SetActive(GameControl.instance.GameSettings.mute);
	}
	/*
		Toggle high Quality Graphics variable and change approve icon
	*/
	public void ButtonHighQualittyPressed(){
		GameControl.instance.GameSettings.highQualityGraphics = !GameControl.instance.GameSettings.highQualityGraphics;
		ApproveIconHighQualityIcon.SetActive(GameControl.instance.GameSettings.highQualityGraphics);
	}
	/*
		Toggle tutorial variable and change approve icon
	*/
	public void ButtonTutorialPressed(){
		GameControl.instance.GameSettings.tutorial = !GameControl.instance.GameSettings.tutorial;
		ApproveIconTutorial.SetActive(GameControl.instance.GameSettings.tutorial);
		// Sets all tutorials to their properly correlated settings tutorial
		for(int i = 0; i < GameControl.instance.Tutorial.Length ; i++){
			GameControl.instance.Tutorial[i] = GameControl.instance.GameSettings.tutorial;
		}
	}
	/*
		Saves the changes and plays the animator animation, which fades the 
		settings slowly and at the end destroys the game object
	*/
	public void SaveChangesAndQuit(){
		// Data is saved before the fade starts, because the object is destroyed by DestroyObject
		// at the end of the animation.
		GameControl.instance.SaveWizardGameData();
		GetComponent<Animator>().SetTrigger("FadeDown");
	}
	/*
		Destorys current game object
		Called by a animation
	*/
	public void DestroyObject(){
		Destroy(this.gameObject);
	}
}
