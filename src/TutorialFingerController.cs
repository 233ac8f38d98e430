/*
 * Attaches a fresh trail to the finger at local origin and unit scale. Starting another trail
 * first detaches the old one, leaving it behind in the scene. DropTrail expects a trail to exist.
 */
using UnityEngine;

public class TutorialFingerController : MonoBehaviour {
	public GameObject TutorialTrailPrefab;
	Transform trailTransform;
	public void InitiateTrail()
	{if (trailTransform !=null)
		{
			DropTrail();
		}
		
		trailTransform=(Instantiate(TutorialTrailPrefab) as GameObject).transform;
		trailTransform.SetParent(this.transform);
		trailTransform.localPosition=Vector3.zero;
		trailTransform.localScale=Vector3.one;
	}
	
	public void DropTrail()
	{
		trailTransform.SetParent(null);
	}
}
