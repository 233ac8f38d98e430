using UnityEngine;

public class DownloaderOBB : MonoBehaviour {
	/*
		Downloading the proper content on android devices for 
		Tales of Wizard dependending on the screen resolution of the device
	*/
	void Start () {
		Debug.Log("Download content for Tales Of Wizards");
		if (GooglePlayDownloader.RunningOnAndroid())
		{
			GooglePlayDownloader.FetchOBB();
		}
	}
}
