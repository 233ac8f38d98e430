/*
 * Draws touch effects for spell input, driven by the player's casting state. While preparing, one
 * finger draws a stroke. A trail follows the finger, trail audio plays, each position goes into
 * the static registerSpellPositions list, and star bursts spawn along the path. Lifting the finger
 * lets the trail fade. While casting, a single first tap spawns one burst. Every burst object is
 * destroyed after its particle system's duration.
 */
using UnityEngine;
using System.Collections.Generic;


public class SceneEffectScript : MonoBehaviour {

	public GameObject particleStarContainer;
	public AudioSource audioOnTrail;

	private float nextActionTime;
	private WizardPlayerController wizardPlayerController;
	public float offsetZPosRelativeToCamera = 30;

	/// <summary>
	/// Trails are keyed by touch index. Only index 0 is ever reached, because more than one touch
	/// leaves early.
	/// </summary>
	private Dictionary<int, GameObject> trails = new Dictionary<int, GameObject>();
	
	/// <summary>
	/// This list is public and static. It is cleared when each stroke begins, so it holds only the
	/// latest stroke.
	/// </summary>
	public static List<Vector3> registerSpellPositions = new List<Vector3> ();
	
	private float period = 0.2f;
	
	void Start(){
		audioOnTrail.volume = GameControl.instance.GameSettings.soundFx;
		wizardPlayerController = FindObjectOfType<WizardPlayerController> ();
	}
	
	void FixedUpdate() {
		if(wizardPlayerController.castingState == CastingState.CASTING){
			if (Input.touchCount != 1)
            {
				return;
			}
			Touch myTouch = Input.GetTouch(0);
			
			// Only a single-finger first tap counts. It is placed at depth
			// offsetZPosRelativeToCamera.
			if (myTouch.phase == TouchPhase.Began  && myTouch.tapCount == 1) {
				Vector3 worldPoint = Camera.main.ScreenToWorldPoint (myTouch.position);
				worldPoint.z = offsetZPosRelativeToCamera;
				GameObject spContainer = Instantiate(particleStarContainer,worldPoint, Quaternion.identity) as GameObject;
				Destroy(spContainer,spContainer.particleSystem.duration);				
			}
		}
	}

	void Update () {		
		if(wizardPlayerController.castingState == CastingState.PREPARE){
			// Two or more fingers skip all handling for the frame, so a stroke pauses while a
			// second finger is down.
			if (Input.touchCount > 1)
                return;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch myTouch = Input.GetTouch(i);

                // A tap that ends also spawns a burst. Its depth is the orthographic size of this
                // object's camera, and it is rotated by the touch's last movement.
                if (myTouch.phase == TouchPhase.Ended && myTouch.tapCount == 1)
                {
                    Vector3 worldPoint = Camera.main.ScreenToWorldPoint(myTouch.position);
                    worldPoint.z = gameObject.camera.orthographicSize;
                    GameObject spContainer = Instantiate(particleStarContainer, worldPoint, Quaternion.identity) as GameObject;
                    spContainer.transform.rotation = getActualAngle();
                    Destroy(spContainer, spContainer.particleSystem.duration);
                }

                if (myTouch.phase == TouchPhase.Began && Input.touchCount == 1)
                {
                    audioOnTrail.Play();
                    // A new trail is made only when none exists for this touch, and the position
                    // list is reset first. If MakeTrail gives null, nothing is tracked and Moved
                    // events do nothing for that stroke.
                    if (!trails.ContainsKey(i))
                    {
                        registerSpellPositions.Clear();
                        Vector3 wp = Camera.main.ScreenToWorldPoint(myTouch.position);
                        registerSpellPositions.Add(wp);
                        GameObject trail = SpecialEffectsScript.MakeTrail(wp);
                        if (trail != null)
                        {
                            trails.Add(i, trail);
                        }
                    }
                }
                else if (myTouch.phase == TouchPhase.Moved && Input.touchCount == 1)
                {
                    if (trails.ContainsKey(i))
                    {
                        GameObject trail = trails[i];
                        Vector3 wp = Camera.main.ScreenToWorldPoint(myTouch.position);
                        registerSpellPositions.Add(wp);
                        // The depth is changed only after the position is recorded, so recorded
                        // points keep the z from ScreenToWorldPoint.
                        wp.z = offsetZPosRelativeToCamera;
                        trail.transform.position = wp;

                        // nextActionTime steps by period from its own old value, not from
                        // Time.time. After idle time, several frames in a row can pass this check
                        // until it catches up.
                        if (Time.time > nextActionTime)
                        {
                            nextActionTime += period;
                            GameObject spContainer = Instantiate(particleStarContainer, wp, Quaternion.identity) as GameObject;
                            spContainer.transform.rotation = getActualAngle();
                            Destroy(spContainer, spContainer.particleSystem.duration);
                        }
                    }
                }
                else if ((myTouch.phase == TouchPhase.Ended || myTouch.phase == TouchPhase.Canceled) && Input.touchCount == 1)
                {
                    // An ended or cancelled touch records its final position and stops the audio
                    // even when it has no trail.
                    Vector3 wp = Camera.main.ScreenToWorldPoint(myTouch.position);
                    registerSpellPositions.Add(wp);
                    audioOnTrail.Stop();
                    if (trails.ContainsKey(i))
                    {
                        GameObject trail = trails[i];
                        // Waiting for the TrailRenderer time lets the trail fade out before it is
                        // removed.
                        Destroy(trail, trail.GetComponent<TrailRenderer>().time);
                        trails.Remove(i);
                    }
                }

            }

			
		}
	}

    private Quaternion getActualAngle(){
        // The angle uses the first touch's movement in the last frame. Atan2(x, y) measures from
        // the up axis, so a rightward swipe of (1, 0) gives 90 degrees, applied as -90 about z.
        Vector3 movement = Input.GetTouch(0).deltaPosition;
        float angle = Mathf.Atan2(movement.x, movement.y) * Mathf.Rad2Deg;
        return Quaternion.Euler(new Vector3(0, 0, -angle));
    }

}
