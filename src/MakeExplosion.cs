/*
 * Spawns a copy of the particle prefab at this object's position once more than 0.1 s has built
 * up, and destroys each copy after 1 s.
 */
using UnityEngine;

public class MakeExplosion : MonoBehaviour {

	public GameObject particleStarContainer;
	private float deltaTime;

	// Update is called once per frame
	void Update () {
		if (deltaTime > 0.1) {
			GameObject go = Instantiate(particleStarContainer, transform.position, Quaternion.identity) as GameObject;
			go.transform.localScale = new Vector3(1f,1f,1f);
			Destroy(go, 1f);
			// Resetting to zero restarts the interval; this frame's deltaTime is not added.
			deltaTime = 0f;
		} else {
			deltaTime = deltaTime +Time.deltaTime;
		}
	}
}
