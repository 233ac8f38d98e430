/*
 * Toggles the global mute flag in GameControl, pauses the AudioListener to match, and shows the
 * mute icon exactly while muted.
 */
using UnityEngine;

public class ButtonMuteController : MonoBehaviour
{
    public GameObject MuteIcon;

    // Use this for initialization
    void Start()
    {
        // Brings the icon in line with the stored setting when the scene opens.
        MuteIcon.SetActive(GameControl.instance.GameSettings.mute);
    }

    public void MuteGame()
    {
        GameControl.instance.GameSettings.mute = !GameControl.instance.GameSettings.mute;
        AudioListener.pause = GameControl.instance.GameSettings.mute;
        MuteIcon.SetActive(GameControl.instance.GameSettings.mute);
    }

    public void DeactivateGameObject()
    {
        gameObject.SetActive(false);
    }
}
