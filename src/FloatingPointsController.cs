/*
 * Shows a floating score popup. It grows with each threshold the value reaches, adds the points to
 * the shared counter and appends the value to its text.
 */
using UnityEngine;

public class FloatingPointsController : MonoBehaviour {

	public TextMesh PointsTextMesh;

	public float ScaleIncreaseValue;

	public int[] TresholdsForScaleIncrease;

	public void SetProperPointsToAdd(float pointsToAdd){
		setProperScaleForValue(pointsToAdd);
		PointsCounterController.GetInstance().AddPoints((int)pointsToAdd);
		PointsTextMesh.text += pointsToAdd;
	}

	public void ChangeTextOrientation(){
		Vector3 textScale = PointsTextMesh.transform.localScale;
		textScale.x *= -1;
		PointsTextMesh.transform.localScale = textScale;
	}

	private void setProperScaleForValue(float pointsToAdd){
		float meshTextScale = 1;
		// Only the leading run of thresholds counts, because the loop stops at the first one above
		// the value. With thresholds 10, 50 and 100 and 60 points, the scale is 1 + 2 ×
		// ScaleIncreaseValue.
		foreach (int actualTreshold in TresholdsForScaleIncrease) {
			if(actualTreshold <= pointsToAdd){
				meshTextScale += ScaleIncreaseValue;
			} else {
				break;
			}
		}
		transform.localScale = new Vector3 (meshTextScale, meshTextScale, 0);
	}

	public void DestroyObject(){
		Destroy(gameObject);
	}
}
