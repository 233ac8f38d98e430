using UnityEngine;

public class SpellPageController : MonoBehaviour {
	//Text holder for spell name
	public GameObject SpellNameText;
	public GameObject SpellTrailPrefab;
	//Game object which has the child which has the propper components which draws it is given by the spell book
	public GameObject StartPointForTrail;
	
	private string spellName;
	//Holds the edges points of the pattern drown by the palyer
	private Vector3[] spellPattern;

	// Draw lines in a time laps
	private float period;
	//Draw lines each this time laps
	private float timeToDrawTrail = 1f;

	void Start () {
		// Runs after SetTextSpellName, since Start comes after the calls made right after
		// Instantiate.
		SpellNameText.GetComponent<UnityEngine.UI.Text>().text = spellName;
	}
	//SEts start point postion for the trail
	public void SetStartPoint(Vector3 startPointSpawning){
		StartPointForTrail.transform.localPosition = startPointSpawning;
	}
	void Update () {
		// A new trail is spawned about every second, each one tracing the whole pattern.
		if(period > timeToDrawTrail){
			DrawLine();
			period = 0f;
		}else{
			period += Time.deltaTime;
		}
	}
	//DRawns the line which has the trail rendering in it
	private void DrawLine(){
		GameObject DrawLine = (GameObject) Instantiate(SpellTrailPrefab);
		DrawLine.transform.SetParent(StartPointForTrail.transform);
		DrawLine.transform.localPosition = Vector3.zero;
		// The prefab may be saved inactive, so the copy is turned on before use.
		DrawLine.SetActive(true);
		// The trail needs its pattern set before its first Update, which reads it right away.
		DrawLine.GetComponent<SpellPageTrailController>().SetTrail(spellPattern);
	}
	public void SetTextSpellName(string spellName){
		this.spellName = spellName;
	}
	public void SetSpellPattern(Vector3[]  spellPattern){
		this.spellPattern = spellPattern;
	}
}
