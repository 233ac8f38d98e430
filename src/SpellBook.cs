/*
 * Holds spell objects by name and links stroke recognition to casting. FindSpell sends a finished
 * single-touch stroke to SpellFinder. PrepareSpell and CastSpell call the SpellController
 * component named after the spell plus "Controller".
 */
using UnityEngine;
using System.Collections.Generic;
public class SpellBook{
	
	private Dictionary<string, GameObject> book= new Dictionary<string, GameObject>();
	
	public SpellBook(GameObject[] gameObjectList){
		foreach (GameObject go in gameObjectList) {
			// Object names must be unique, because Add throws on a duplicate.
			book.Add(go.transform.name, go);
		}
	}
	
	public string FindSpell()
	{
		string spellName=null;
		if (Input.touchCount==1)
		{
			if (Input.GetTouch(0).phase==TouchPhase.Ended)
			{
				spellName = SpellFinder.findSpellOfGivenTrack(SceneEffectScript.registerSpellPositions);
				// The positions are cleared after every attempt, matched or not, so the next
				// stroke starts empty.
				SceneEffectScript.registerSpellPositions.Clear();
			}
		}
		return spellName;
	}
	
	public GameObject PrepareSpell(string spellName,Wizard wizard){
		
		GameObject spell= book[spellName];

		SpellController controller =(SpellController)spell.GetComponent(spellName+"Controller");
		return controller.prepareSpell(spell,wizard);
	}

	
	public void CastSpell(GameObject gameObjectSpell, string spellName, Vector3 touchPositionInWorld)
	{
		// A null spell object casts nothing.
		if (gameObjectSpell==null)
		{
			return;
		}
		
		SpellController	controller =(SpellController)gameObjectSpell.GetComponent(spellName+"Controller");
		controller.cast(touchPositionInWorld);
	}
}
