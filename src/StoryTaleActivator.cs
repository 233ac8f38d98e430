/*
 * After the enemy's health bar reports death, waits over 11 seconds, then activates StoryTale,
 * moves this transform last among its siblings and removes this component.
 */
using UnityEngine;

public class StoryTaleActivator : MonoBehaviour {
	public HealthBarController healthBarEnemy;
	public GameObject StoryTale;
	private float timeToActivated=11;
	private float period;
	// Update is called once per frame
	void Update () {
		if (healthBarEnemy.isDead())
		{
			if (period>timeToActivated)
			{
				StoryTale.SetActive(true);
				transform.SetAsLastSibling();
				Destroy(this);
			}else{
				period+=Time.deltaTime;
			}
		}
	}
}
