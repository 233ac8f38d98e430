using UnityEngine;

public class MainBackgroundController : MonoBehaviour {

    public static MainBackgroundController instance;


    // Use this for initialization
    void Awake ()
    {
        // Keeps one background across scene loads and destroys later copies.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
