/*
 * Keeps a lazily created list of fireball objects and decides whether a registered fireball may be
 * cast, based on its level and the state of the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegisteredFireBalls {

	private List<GameObject> listOfRegisteredFireBalls;

	public RegisteredFireBalls () {;}

	private List<GameObject> GetListOfRegisteredFireBalls(){
		if (listOfRegisteredFireBalls == null) {
			listOfRegisteredFireBalls = new List<GameObject>();
		}
		return listOfRegisteredFireBalls;
	}

	public void RegisterFireball(GameObject gameObject){
		GetListOfRegisteredFireBalls().Add (gameObject);
	}
	
	public void RemoveFireball(GameObject gameObject){
		if(GetListOfRegisteredFireBalls().Contains(gameObject)){
			GetListOfRegisteredFireBalls().Remove(gameObject);
		}
	}

	/// <summary>
	/// Level 2 and 3 casts require every registered fireball, the caller included, to be at rest
	/// and none to be of the level just below. For example, a level 3 query with a resting level 2
	/// fireball registered returns false. All other levels pass.
	/// </summary>
	public bool CheckIsAllowedToCast(GameObject gameObject){
		if(!GetListOfRegisteredFireBalls().Contains(gameObject)){
			return false;
		}
		//first fireball - main
		if(gameObject.GetComponent<FireBallController>().GetSpellLevel() == 1){
			return true;
		}
		//second fireball - buff to main
		if(gameObject.GetComponent<FireBallController>().GetSpellLevel() == 2){
			foreach(GameObject fireBallSpell in GetListOfRegisteredFireBalls()){
				// Velocity must equal zero exactly; any slight drift counts as moving.
				if(!fireBallSpell.rigidbody2D.velocity.Equals(Vector2.zero) || fireBallSpell.GetComponent<FireBallController>().GetSpellLevel() == 1){
					return false;
				}
			}
		}
		//third fireball - proc an effect
		if(gameObject.GetComponent<FireBallController>().GetSpellLevel() == 3){
			foreach(GameObject fireBallSpell in GetListOfRegisteredFireBalls()){
				if(!fireBallSpell.rigidbody2D.velocity.Equals(Vector2.zero) || fireBallSpell.GetComponent<FireBallController>().GetSpellLevel() == 2){
					return false;
				}
			}
		}
		return true;
	}
}
