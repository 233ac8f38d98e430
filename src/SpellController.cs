/*
 * Contract for a spell: prepare it, cast it at a world point, damage it, and read or set its
 * level.
 */
using UnityEngine;

internal interface SpellController{
	void cast(Vector3 touchPositionInWorld);
	GameObject prepareSpell(GameObject gameObjectSpell, Wizard wizard);
	void Damage(float amountOfDamage);
	int GetSpellLevel();
	void SetSpellLevel(int spellLevel);
}
