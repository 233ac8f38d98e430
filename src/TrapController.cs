using UnityEngine;

public class TrapController : MonoBehaviour {
	public string spellToAvoidTrap;
	public float radius;
	public LayerMask layerToDeativateTrap;
	public bool isActive=true;
		
		void OnTriggerStay2D(Collider2D col) {
			if (col!=null){
				// The trap is disabled while a spell whose name starts with spellToAvoidTrap stays
				// inside it; other colliders staying do not enable it again.
				if (col.gameObject.name.StartsWith(spellToAvoidTrap))
					isActive= false;
			}
		}
		
		void OnTriggerExit2D(Collider2D col) {
			// Any object leaving reactivates the trap, even if the avoiding spell is still inside.
			isActive=true;				
		}
	
	public bool IsActive(){
		return isActive;
	}

	public string GetSpellToAvoidTrap(){
		return spellToAvoidTrap;
	}
}
