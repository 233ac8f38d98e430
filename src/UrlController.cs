/*
 * Opens the URLtoOpen address through Application.OpenURL when OpenBrowser is called.
 */
using UnityEngine;

public class UrlController : MonoBehaviour {
	public string URLtoOpen;

	public void OpenBrowser(){
		Application.OpenURL(URLtoOpen);
	}
}
