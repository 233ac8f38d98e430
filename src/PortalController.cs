/*
 * Closes a portal after three seconds by setting the IsToClose animator flag; Start first puts its
 * meshes on the user sorting layer.
 */
using UnityEngine;

public class PortalController : MonoBehaviour {

	public GameObject PortalFringe;
	public GameObject PortalCore;
	private Animator portalAnim;

	private float period;
	private float timeToClosePortal = 3;

	// Use this for initialization
	void Start () {
		portalAnim = GetComponent<Animator> ();
		PortalFringe.GetComponent<MeshRenderer> ().sortingLayerName = "UserLayer";
		PortalFringe.GetComponent<MeshRenderer> ().sortingOrder = 6;
		PortalCore.GetComponent<MeshRenderer> ().sortingLayerName = "UserLayer";
		PortalCore.GetComponent<MeshRenderer> ().sortingOrder = 6;
	}
	
	// Update is called once per frame
	void Update () {
		if (period < timeToClosePortal) {
			period += Time.deltaTime;
		}else{
			// period resets, so the flag is set again every three seconds for as long as the
			// portal exists.
			period = 0;
			portalAnim.SetBool("IsToClose",true);
		}
	}
	
	public void DestroyObject(){
		// The GameObject argument selects Unity's static DestroyObject rather than this method.
		DestroyObject (gameObject);
	}
}
