using UnityEngine;

public class PinchZoom : MonoBehaviour
{
	public float perspectiveZoomSpeed = 0.05f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.05f;        // The rate of change of the orthographic size in orthographic mode.
	public float orthoPositionSpeed = 0.06f; 

	public float maxWindowSize = 20f; //ortho
	public float minWindowSize = 5f;  //ortho

	public float maxXCamera = 16f;
	public float maxXLeftCamera = -7f;
	public float maxYCamera = 6f;
	public float maxYDownCamera = -6f;

	private float correctionFactor;

	private WizardPlayerController wizardPlayerController;

	
	void Start()
	{
		// The screen stays awake for as long as this runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Drag bounds are divided by this, so it must be set before the first drag; it is 1 when
		// fully zoomed out.
		correctionFactor = camera.orthographicSize / maxWindowSize;
		wizardPlayerController = FindObjectOfType<WizardPlayerController>();
	}
	
	
	void Update()
	{
		// Neither zoom nor drag happens while play is not allowed.
		if(!GameControl.instance.AllowedToPlay) return;

		// If there are two touches on the device...
		if (Input.touchCount == 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// If the camera is orthographic...
			if (camera.isOrthoGraphic)
			{
				// Pinching in raises the size, which zooms out; fingers 20 px closer add 1 at the
				// default speed.
				camera.orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;
				// Keep the orthographic size between the minimum and maximum window size.
				if (camera.orthographicSize > maxWindowSize){
					camera.orthographicSize = maxWindowSize;
				}
				else if (camera.orthographicSize < minWindowSize){
					camera.orthographicSize = minWindowSize;
				}
				
				// A smaller size gives a smaller factor and wider drag bounds, e.g. size 10 gives
				// 0.5, letting x reach 32.
				correctionFactor = camera.orthographicSize / maxWindowSize;

			}
			else
			{
				// Otherwise change the field of view based on the change in distance between the touches.
				camera.fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				
				// Clamp the field of view to make sure it's between 1 and 85.
				camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, 1.0f, 85f);
			}

		}

		else if (Input.touchCount == 1 && wizardPlayerController.castingState != CastingState.PREPARE) {

			Touch touchZero = Input.GetTouch(0);
			Vector3 currentPos = transform.position;
		 
			if ((currentPos.x - orthoPositionSpeed * touchZero.deltaPosition.x) > (maxXCamera / correctionFactor)
				|| (currentPos.x - orthoPositionSpeed * touchZero.deltaPosition.x) < (maxXLeftCamera / correctionFactor)) {
				// A move past either limit snaps to the right or left limit, chosen by the sign of
				// the current x.
				currentPos.x = (currentPos.x > 0 ? maxXCamera : maxXLeftCamera) / correctionFactor;
			} else {
				// Subtracting moves the view with the finger; a 10 px drag moves 0.6 units.
				currentPos.x -= orthoPositionSpeed * touchZero.deltaPosition.x;
			}
		
			if ((currentPos.y - orthoPositionSpeed * touchZero.deltaPosition.y) > (maxYCamera / correctionFactor)
				|| (currentPos.y - orthoPositionSpeed * touchZero.deltaPosition.y) < (maxYDownCamera / correctionFactor)) {
				currentPos.y = (currentPos.y > 0 ? maxYCamera : maxYDownCamera) / correctionFactor;
			} else {
				currentPos.y -= orthoPositionSpeed * touchZero.deltaPosition.y;
			}

			transform.position = currentPos;
		}
	}
}
