/*
 * Recognises a drawn touch stroke as a spell name. The stroke is shifted so its first point is the
 * origin and rescaled by the camera size. It is then scored against each SpellTrails template, and
 * the first name scoring above 75 is returned, or null. Scoring walks the stroke along a
 * template's segments and credits 100 divided by the point count for every template point it
 * reaches.
 */
using System.Collections.Generic;
using UnityEngine;
public class SpellFinder
{
	public const float cameraFactor=12.55f;
	public const float maxDistanceFromTrail = 5.0f;
	/// <summary>
	/// With 8 points each step is worth 12, so the start credit plus 6 steps gives 84 and passes,
	/// while 5 steps gives 72 and fails.
	/// </summary>
	private const int similarityToCastSpell = 75;
	
	private static Dictionary<Vector3[], string> spellsPatterns = null;
	public static string findSpellOfGivenTrack(List<Vector3> touchTracking)
	{
		// An empty stroke returns null here, before the origin shift reads element 0.
		if (touchTracking.Count == 0){
			return null;
		}
		if (spellsPatterns == null)
		{
			spellsPatterns = SpellTrails.spellTrailsDictionary;
		}
		
		List<Vector3> touchTrackingTransformed =transformAbsoluteCordinationSystem(touchTracking);
		
		return searchSpellInDictionary(touchTrackingTransformed, spellsPatterns);
	}
	
	private static string searchSpellInDictionary(List<Vector3> touchTrackingTransformed, Dictionary<Vector3[],string> spellTrackDictionary)
	{
		foreach (Vector3[] spellTrack in spellTrackDictionary.Keys)
		{
			// Templates are tried in dictionary enumeration order, and the first one over the
			// threshold wins.
			int similarityToTemplate = checkSimilarity(spellTrack, touchTrackingTransformed.ToArray());
			if (similarityToTemplate>similarityToCastSpell)
			{
				return spellTrackDictionary[spellTrack];
			}
		}
		return null;
	}
	
	
	private static int checkSimilarity(Vector3[] spellTrack, Vector3[] touchTrackingTransformed)
	{
		int similarityToTemplate = 0; 
		// This uses integer division: 8 points give 12 and 3 points give 33. The start point is
		// credited at once.
		int similarityToCastSpell = 100/spellTrack.Length; 
		int k= 0;	//iterator for patterntrack
		similarityToTemplate+=similarityToCastSpell;
		
		bool endOfTrack=false;
		
		for(int i=0; i< touchTrackingTransformed.Length; i++)
		{			
			float distanceDot = DistancePointLine(touchTrackingTransformed[i], spellTrack[k],endOfTrack?spellTrack[k]:spellTrack[k+1]);
			
			// Stays on the current segment while the point lies within 5 units of it and its
			// nearest point is not clamped to the segment end. Once on the last point, the segment
			// collapses to that point, so this never continues there.
			if (!(distanceDot > maxDistanceFromTrail) && distanceDot != Vector3.Distance(touchTrackingTransformed[i],endOfTrack?spellTrack[k]:spellTrack[k+1])){
				continue;
			}
			
			bool stepToNextPoint = !endOfTrack;
			if(stepToNextPoint){
				k++;
			}
			endOfTrack=k + 1>=spellTrack.Length;
			distanceDot = DistancePointLine(touchTrackingTransformed[i], spellTrack[k],endOfTrack?spellTrack[k]:spellTrack[k+1]);
			if(distanceDot > maxDistanceFromTrail)
			{
				// A point more than 5 units from the next segment ends the walk, keeping the score
				// reached so far.
				break;
			}
			
			// The step onto the last point counts too, so a 3 point pattern can reach 99.
			if(stepToNextPoint){
				similarityToTemplate+=similarityToCastSpell;
			}
		}
		return similarityToTemplate;
	}
	
	private static float DistancePointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd) {
		return Vector3.Magnitude (ProjectPointLine (point, lineStart, lineEnd) - point);
	}
	
	private static Vector3 ProjectPointLine(Vector3 point, Vector3 lineStart, Vector3 lineEnd) {
		Vector3 pointFromLineStart = point - lineStart;
		Vector3 lineDirection = lineEnd - lineStart;
		float magnitude = lineDirection.magnitude;
		// Avoids dividing by zero when both ends match; the clamp then returns lineStart, giving
		// plain point distance.
		if (magnitude > 1E-06f) {
			lineDirection /= magnitude;
		}
		float distanceAlongLine = Mathf.Clamp (Vector3.Dot (lineDirection, pointFromLineStart), 0f, magnitude);
		return lineStart + lineDirection * distanceAlongLine;
	}
	
	
	private static List<Vector3> transformAbsoluteCordinationSystem(List<Vector3> touchTracking){
		// An orthographic size of 6.275 gives a factor of 2, so a 10-unit stroke becomes 20
		// template units.
		float transormationFactor = cameraFactor / Camera.main.orthographicSize;
		List<Vector3> result = new List<Vector3>();
		Vector3 vectorStartTrail = touchTracking[0];
		foreach(Vector3 vector in touchTracking)
		{
			result.Add(new Vector3((vector.x - vectorStartTrail.x)*transormationFactor, (vector.y - vectorStartTrail.y)*transormationFactor, 0));
		}
		return result;
	}
	
	
	/// <summary>
	/// Builds templates from each child of the SpellsPatterns resource, using its EdgeCollider2D
	/// points with z set to 0 and keyed to the child's name.
	/// </summary>
	private static Dictionary<Vector3[], string> createSpellsPatterns()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("SpellsPatterns"));
		Dictionary<Vector3[], string> result = new Dictionary<Vector3[], string>();
		for(int i = 0; i < go.transform.childCount;i++)
		{
			
			GameObject vectorSettings = go.transform.GetChild(i).gameObject;
			Vector3[] vectors = transformVactors(((EdgeCollider2D)vectorSettings.collider2D).points);
			result.Add(vectors, vectorSettings.name);
		}
		GameObject.Destroy(go);
		return result;
	}
	
	private static Vector3[] transformVactors(Vector2[] points)
	{
		Vector3[] result = new Vector3[points.Length];
		
		for(int i = 0; i < points.Length;i++)
		{
			result[i]=points[i];
		}
		return result;
	}
}
