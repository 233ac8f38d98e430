/*
 * Turns single-finger drags into a target scrollbar value and eases the scrollbar toward it each
 * frame, along y or x depending on IsVertical.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouchHandlerForScrolling : MonoBehaviour {
	
	public Scrollbar ScrollBarScene;
	public bool IsVertical;
	
	private float screenWidth;
	private float screenHeight;
	
	public float targetValue;
	public float ScrollFrameIntervalValueChange=0.15f;
	public float TargetFrameIntervalOnStop=0.05f;
	public float LatitudeBetweenScrollValueAndTarget=0.005f;
	
	void Start () {
		screenWidth=Screen.width;
		screenHeight=Screen.height;
		targetValue=ScrollBarScene.value;
	}
	
	void Update () {
		if(Input.touchCount==1){
            if(Input.GetTouch(0).phase == TouchPhase.Began 
               || Input.GetTouch(0).phase == TouchPhase.Moved){
				Touch touch = Input.GetTouch(0);
				
				if(IsVertical){
					targetValue += touch.deltaPosition.y/screenHeight;
				}
				else{
					// Drag distance is normalised by the screen size captured at Start; dragging
					// left a full screen width raises the target by 1.
					targetValue -= touch.deltaPosition.x/screenWidth;
				}	
			}
		}
		
		if(Input.touchCount==1){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				// On release the target is pulled 5% back toward the current value, shortening the
				// coast.
				targetValue += ( ScrollBarScene.value-targetValue)*TargetFrameIntervalOnStop; 
			}
		}
		
		if(Mathf.Abs(targetValue-ScrollBarScene.value)>LatitudeBetweenScrollValueAndTarget){
			// Moves 15% of the remaining gap per frame, e.g. from 0.2 toward target 0.4 the value
			// becomes 0.23; gaps within 0.005 are left alone.
			ScrollBarScene.value+=(targetValue-ScrollBarScene.value)*ScrollFrameIntervalValueChange;
		}
		
		// At either end the target is reset to it, so overshoot from a drag does not keep pulling
		// past the limit.
		if(ScrollBarScene.value==0){
			targetValue=0;
		}
		else if(ScrollBarScene.value==1){
			targetValue=1;
		}
	}
	
	public void SetTargetValue(float targetValue){
		this.targetValue=targetValue;
	}
}
