using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class TitleShatterController : MonoBehaviour {
/*
	Matches the letters of the title of the game for the logo
*/
	public float SpeedFactor = 0.2f;
	public float Acceleration = 0.003f;

	public float MinimumXToMatch = 0.1f;
	public float Devation;

	public Transform StartPointRight;
	public Transform StartPointLeft;

	IOrderedEnumerable<KeyValuePair<int, Vector3>> startingPositions;
	float period;

	void Start () {
		// Children with index 0 and 1 are skipped, so only children from index 2 on are letters
		// that fly in; the keys are child indices, so reordering children breaks the lookup.
		Dictionary<int, Vector3> childens= new Dictionary<int, Vector3>();
		//Storing starting positions of child
		for(int i=2; i< transform.childCount; i++){
			Transform child = transform.GetChild(i);
			childens.Add(i, child.localPosition);
			// Letters on the right half of the logo start near StartPointRight, the others near
			// StartPointLeft, each offset by up to Devation on x and y.
			if(child.localPosition.x >=0){
				child.localPosition = new Vector3(Random.Range(-Devation,Devation) + StartPointRight.localPosition.x, 
					Random.Range(-Devation,Devation) + StartPointRight.localPosition.y ,0f);
			}else{
				child.localPosition = new Vector3(Random.Range(-Devation,Devation) + StartPointLeft.localPosition.x, 
					Random.Range(-Devation,Devation) + StartPointLeft.localPosition.y,0f);
			}
		}

		// The ordering is lazy, so every foreach re-sorts the dictionary; the order is by target
		// x, left to right.
		startingPositions = childens.OrderBy(pair => pair.Value.x);
		startMovingObjects();
	}
	/*
		Starts moving objects to the original position
	*/
	private void startMovingObjects(){
		// Speed factor rises by Acceleration per letter up to the middle of the x-ordered list,
		// then falls, so middle letters move fastest. With 6 letters and the defaults the factors
		// run 0.203, 0.206, 0.209, 0.212, 0.209, 0.206.
		float accelerationIncremental = Acceleration;
		int counter = 0;

		//Setting velocity for every object, seting bigger velocity factor for object in the the mid
		foreach (var keyValue in startingPositions) {
			Transform letter = transform.GetChild(keyValue.Key);

		
			// Velocity is proportional to the remaining distance, so every letter is set to cover
			// the same fraction of its path per second.
			letter.rigidbody2D.velocity = (keyValue.Value - letter.localPosition ) * (SpeedFactor + accelerationIncremental );
			if(counter < startingPositions.Count() / 2)
				accelerationIncremental += Acceleration;
			else
				accelerationIncremental -= Acceleration;
			counter++;
		}

	}
	/*
		If the game object goes 2.5 seconds or more in the movement, it is set to the original position
		Otherwise, it will stop the object once its x position is close enough
		to the real position
	*/
	void Update () {
		// After 2.5 seconds every letter is snapped home and stopped each frame, which covers
		// letters that overshot or never came within MinimumXToMatch.
		if(period >=2.5f){ 
			foreach (var keyValue in startingPositions) {
				Transform letter = transform.GetChild(keyValue.Key);
				letter.localPosition = keyValue.Value;
				letter.rigidbody2D.velocity = Vector2.zero;
			}
		}else{
			period += Time.deltaTime;
			foreach(var keyValue in startingPositions){
				Transform letter = transform.GetChild(keyValue.Key);
				// Only x is checked; y is snapped to the target at the same moment.
				if(Mathf.Abs(letter.localPosition.x - keyValue.Value.x) < MinimumXToMatch){
					letter.localPosition = keyValue.Value;
					letter.rigidbody2D.velocity = Vector2.zero;
				}
			}
		}

	}
}
