/*
 * Opens the store by instantiating StorePrefab under Canvas (found in Start) at local origin and
 * unit scale. While that instance still exists, further calls do nothing.
 */
using UnityEngine;

public class ButtonStoreController : MonoBehaviour {

	public GameObject StorePrefab;
	private Transform storeTransform;
	private Transform canvasTransform;
	// Use this for initialization
	void Start () {
		canvasTransform = GameObject.Find("Canvas").transform;
	}

	public void ShowStore()
	{
		if (storeTransform == null) {
			storeTransform = (Instantiate(StorePrefab) as GameObject).transform;
			storeTransform.SetParent(canvasTransform);
			storeTransform.localPosition=Vector3.zero;
			storeTransform.localScale=Vector3.one;
		}
	}
}
