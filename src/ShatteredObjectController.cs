using UnityEngine;
using SpriteShatter;

public class ShatteredObjectController : MonoBehaviour {

	public GameObject EffectOnCollision;
	public GameObject FloatingPoints;
	public int Points = 30;

	private Transform[] allChildren;
	private Shatter shatterController;

	void OnCollisionEnter2D(Collision2D collision){
		string name = collision.gameObject.name;
		//If the game object that collides with this one was a player's spell, other creature or projectile then
		if(name.EndsWith("(Clone)") || name.Equals("ArcaneSingleShot") || name.Equals("CreatureFireBall") || name.Equals("ImpLordMagicAttack")){
			//Removes collider
			Destroy(this.collider2D);
			//Sets explodeFrom direction depending on the point of the collision
			Vector3 collisionPoint = transform.InverseTransformPoint(collision.contacts[0].point);
			shatterController.explodeFrom = collisionPoint;
			shatterController.shatter();
			//Only if the game object that collides with is a player's spell
			bool isPlayerSpell =  (collision.gameObject.transform.lossyScale.x > 0)?true:false ;
			ShatterObject( isPlayerSpell );
		}
	}

	public void ShatterObject(bool playerSpell){
		
		// shatter() runs a second time when called from OnCollisionEnter2D.
		shatterController.shatter();
		
		// Pieces are detached so they stay in the scene when this object is destroyed 2 seconds
		// later.
		foreach(Transform aShatterTransform in allChildren){
			aShatterTransform.SetParent(null);
		}
		if(EffectOnCollision!=null) 
			EffectOnCollision.SetActive(true);
		
		rigidbody2D.isKinematic = true;
		// Points are shown and added only for player hits and a positive Points value.
		InitFloatingPoints( (playerSpell && (Points > 0)) );
		Destroy(this.gameObject, 2f);
	}
	//Init important components
	void Start(){
		// Pieces are the descendants of the first child, inactive ones included, and the list also
		// holds that child itself.
		allChildren = transform.GetChild(0).GetComponentsInChildren<Transform>(true);
		shatterController = GetComponent<Shatter>();
	}

	//Initializes the floating points animation and the points added
	private void InitFloatingPoints(bool isPlayerSpell){
		if(isPlayerSpell){
			GameObject floatingPoints = (GameObject) Instantiate(FloatingPoints, transform.position, Quaternion.identity);
			floatingPoints.GetComponent<FloatingPointsController>().SetProperPointsToAdd(Points);
		}
	}
}
