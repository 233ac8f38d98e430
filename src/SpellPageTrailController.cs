using UnityEngine;

public class SpellPageTrailController : MonoBehaviour {

	private Vector3[] trailSpell;
	private int indexOfpointTrail;
	//TrailRenderer has scalefactor from 0 to 15. So if the pattern given is
	//scaled from 0 to 1 it results in bad drawing, wherefore the factorScale is
	//quite big number
	private int factorScale = 17;
	//Largest distance the trail moves in one frame
	private float distancePerFrame = 10f;
	//Checks if the spell page should destroy itself after finishing drawing
	//it is here to check out if the game is in the scene or on the prefab
	private bool flagToDestroy = true ;
	/**
		Checks drawing mode, if it has some points to draw it will draw.
		If there is no more points, so it should destroy itself after 
		passing the time of its TrailRenderer
	 */	 
	 void Update () {
		DrawLine();
	}
	//Draw trail in the spell page
	private void DrawLine(){
		//If there is more points
		if(indexOfpointTrail + 1 < trailSpell.Length){
			Vector3 startVector = transform.localPosition;
			
			// Pattern points are multiplied by factorScale so a 0 to 1 pattern covers a visible
			// distance.
			Vector3 nextPoint = trailSpell[indexOfpointTrail + 1] * factorScale;
			
			// Each frame moves at most distancePerFrame units toward the target; Lerp clamps t at 1,
			// so the last step lands exactly on it. With a gap of 40, t is 0.25 and the move is 10
			// units.
			Vector3 resultVector = Vector3.Lerp(startVector, nextPoint, distancePerFrame / (startVector - nextPoint).magnitude);
			
			transform.localPosition = resultVector;
			
			// The next point is taken only after an exact landing, which the clamped Lerp
			// provides.
			if(resultVector.Equals(nextPoint)){
				indexOfpointTrail++;
			}
		}else if(flagToDestroy){
			//Destorys 
			Destroy(this.gameObject, gameObject.GetComponent<TrailRenderer>().time);
			flagToDestroy = false;
		}
	}
	//Sets trail with the vectors given by user
	public void SetTrail(Vector3[] trail){
		trailSpell = trail;
	}
}
