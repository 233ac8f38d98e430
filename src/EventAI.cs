/*
 * Switches the AI to a set tactic aimed at an overlapping collider's position once accumulated
 * overlap time passes three seconds.
 */
using UnityEngine;

public class EventAI : MonoBehaviour {

    public AITactics aiTacticToCareEvent;
    public LayerMask layerToTriggerEvent;
    private float period;
    private float timeToCareEvent = 3f;

    void OnTriggerStay2D(Collider2D other)
    {
        GameObject enemy = other.gameObject;
        // Ignores objects that are mirrored on x and objects whose names mark shattered pieces.
        if(enemy.transform.lossyScale.x < 0)
        {
            return;
        }
        if(enemy.name.StartsWith("Shattred") || enemy.name.StartsWith("Sprite Shatter"))
        {
            return;
        }
        // period is shared by all overlapping colliders and reset only after firing, so time from
        // earlier contacts counts toward the next switch.
        if (period > timeToCareEvent)
        {
            AIController.GetInstance().SetAITactics(aiTacticToCareEvent);
            AIController.GetInstance().SetTargetVectorForEvent(enemy.transform.position);
            period = 0;
        }
        else
        {
            period = period + Time.deltaTime;
        }
    }

}
