/*
 * Slides a UI rect along one axis in step with a scrollbar, mapping the scrollbar value linearly
 * between two positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class AreaSlidingController : MonoBehaviour {
	public RectTransform Descriptions;
	public Scrollbar ScrollBarForAreaSliding;
	public bool IsVerticalSlide;
	public float maxPositionSlide;
	public float minPositionSlide;

	public void OnSlideAction(){
		// Maps the 0..1 scrollbar value onto min..max; for example, min -200, max 600 and value
		// 0.25 give -200 + 0.25 * 800 = 0.
		float newPositionIndex = minPositionSlide + ScrollBarForAreaSliding.value * (maxPositionSlide - minPositionSlide);
		Vector3 position = Descriptions.transform.localPosition;
		if(!IsVerticalSlide)
			position.x = newPositionIndex;
		else{
			position.y = newPositionIndex;
		}
		Descriptions.transform.localPosition = position;
	}
}
