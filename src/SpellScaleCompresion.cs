using UnityEngine;

public class SpellScaleCompresion : MonoBehaviour {
		
	public float DecreaseValuePerFrame;
		
	public float TimeToCompress = 1.2f;
	private float period = 0; 		

	/// <summary>
	/// Waits TimeToCompress seconds, then shrinks both axes toward zero by a fixed step per frame,
	/// so the shrink speed depends on frame rate.
	/// </summary>
	void Update () {
		if (period > TimeToCompress) {
			Vector3 scale = this.transform.localScale;
			// A mirrored object has negative scale, so it grows toward zero instead of shrinking;
			// this keeps the flip while the object shrinks.
			if (scale.x > 0) {
				scale.x  -= DecreaseValuePerFrame;							
			} else {
				scale.x  +=DecreaseValuePerFrame;	
			};
			if (scale.y > 0) {
				scale.y  -= DecreaseValuePerFrame;							
			} else {
				scale.y  +=DecreaseValuePerFrame;	
			};
			this.transform.localScale = scale;				
			// Only the x axis is tested; once it is within 0.01, or one step, of zero the object is
			// destroyed.
			if (Mathf.Abs (this.transform.localScale.x) < Mathf.Max (0.01f, DecreaseValuePerFrame)) {
				Destroy (this.gameObject);
			}
		} else {
			period += Time.deltaTime;			
		}
	}	
}
