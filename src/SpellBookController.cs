using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SpellBookController : MonoBehaviour {
	public GameObject spellPagePrefab;
	public StartSpellPatternPosition[] StartSpellPositions;
	private Animator animatorSpellBook;
	private bool change;
	private string actualSpellName;
	
	// Holds objects which draws the page and the trail
	private GameObject actualSpellPage;
	// Creates spells patterns only once, every object spell pattened is here
	private Dictionary<string, Vector3[]> spellsPatterns;

	void Start () {
		animatorSpellBook = GetComponent<Animator>();
		// Creates the dictionary of spell patterns, the same ones SpellFinder matches
		spellsPatterns = SpellTrails.spellTrailsDictionary.ToDictionary(pattern => pattern.Value, pattern => pattern.Key);
		OpenBook();
	}
	// Plays animation
	public void OpenBook(){
		// Each call flips the "IsOpened" bool, so the first call from Start opens the book and the
		// next one closes it.
		animatorSpellBook.SetBool("IsOpened", !change);
		change = !change;
	}
	/*
		Sets the name of the spell which going to be acceced,
		checks if there was a gameobject object instanciated for drawing if yes clean it
	*/
	public void SetSpellName(string spellName){
		animatorSpellBook.SetBool("NextPage", true);
		// Only the old page is removed here; the new one is created by SetSpellTrail when the page
		// animation ends.
		if(actualSpellPage != null)
				Destroy(actualSpellPage);
		actualSpellName = spellName;
	}
	/*
		Called from the sliding anumation in the finished state. 
	*/
	public void SetSpellTrail(){
		animatorSpellBook.SetBool("NextPage", false);
		actualSpellPage = (GameObject) Instantiate(spellPagePrefab);
		//Set parent to the spell book
		actualSpellPage.transform.SetParent(transform);
		// Scale and position are reset after parenting because SetParent keeps world values.
		actualSpellPage.GetComponent<RectTransform>().localScale = Vector3.one;
		actualSpellPage.GetComponent<RectTransform>().localPosition = Vector3.zero;
		SpellPageController spellPageController = actualSpellPage.GetComponent<SpellPageController>();
		//Sets the title and the spell pattern
		spellPageController.SetTextSpellName(actualSpellName);
		Vector3[] values;
		// An unknown spell name leaves values null, and the page then gets a null pattern.
		spellsPatterns.TryGetValue(actualSpellName, out values);
		spellPageController.SetSpellPattern( values );
		//Every spell has specific start point for the trail
		spellPageController.SetStartPoint( getStartPoint(actualSpellName) );
	}
	/*
		Adds all given spells to a hash table as a dictionary
	*/
	private Dictionary<string, Vector3[]> createSpellsPatterns(){
		// Each child of the loaded prefab is a pattern named after its spell, with its points on
		// an EdgeCollider2D; a repeated child name throws in Add.
		GameObject headGameObject = (GameObject) Instantiate(Resources.Load("SpellsBooksPatterns"));
		spellsPatterns = new Dictionary<string, Vector3[]>();

		for(int i = 0 ; i < headGameObject.transform.childCount ; i++){
			GameObject child = headGameObject.transform.GetChild(i).gameObject;
			Vector3[] vectors = transformVactors(((EdgeCollider2D) child.collider2D).points);
			spellsPatterns.Add(child.name, vectors);
		}
		// The instantiated prefab is only a source for the points and is removed once they are
		// copied.
		Destroy(headGameObject);
		return spellsPatterns;
	}
	/*
		Transforms from Vector2 to Vector3 for better format
	*/
	private Vector3[] transformVactors(Vector2[] points){
		Vector3[] vectors = new Vector3[points.Length];
		for(int i=0; i < points.Length; i++){
			// Vector2 converts to Vector3 implicitly with z set to 0.
			vectors[i] = points[i];
		}
		return vectors;
	}
	/*
		Sets the start point of trail drawing
	*/
	private Vector3 getStartPoint(string actualSpellName){
		foreach (var point in StartSpellPositions) {
			if(actualSpellName.Equals(point.name))
				return point.position.localPosition;
		}
		// Spells with no start entry begin at the local origin.
		return Vector3.zero;
	}
}
/*
	Holds the position of trail starting point for each sepl book page 
*/
[Serializable]
public class StartSpellPatternPosition{
	public String name;
	public Transform position;
}
