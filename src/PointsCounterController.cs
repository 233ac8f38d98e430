/*
 * A score counter reached through a static instance. The instance is set in Start, so GetInstance
 * returns null before that. AddPoints accumulates points and, if the pointsAdded flag is off, only
 * raises it. SetNumber then writes the total and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsCounterController : MonoBehaviour {

	private Animator counterPointsAnimator;
	private Text textPoints;
	private int points;
	
	private static PointsCounterController instance;

	// Use this for initialization
	void Start () {
		counterPointsAnimator = GetComponent<Animator>();
		textPoints = GetComponent<UnityEngine.UI.Text>();
		instance = this;
	}

	public void SetNumber(){
		textPoints.text = points.ToString();
		counterPointsAnimator.SetBool("pointsAdded",false);
	}

	public static PointsCounterController GetInstance(){
		return instance;
	}

	public void AddPoints(int pointsToAdd){
		points += pointsToAdd;
		// While the flag is already raised, the text is updated directly instead.
		if (counterPointsAnimator.GetBool ("pointsAdded")) {
			textPoints.text = points.ToString ();
		} else {
			counterPointsAnimator.SetBool("pointsAdded",true);
		}
	}

	public int GetEarnedPoints(){
		return points;
	}
}
