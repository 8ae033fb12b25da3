using UnityEngine;

namespace calvovo.UI
{
	/// <summary>
	/// The menus' background bubbles: they pulse, one after the other, outside play and rest at
	/// their own size during play.
	/// </summary>
	public class MenuBubbles : MonoBehaviour
	{
		public Transform[] bubbles;
		public float pulseSize = 0.06f;
		public float pulseTime = 2f;

		private bool shouldPulse = true;
		private float pulseTimer;

		public bool ShouldPulse
		{
			set { shouldPulse = value; }
		}

		void Update()
		{
			if(shouldPulse)
				pulseTimer += Time.deltaTime;
			
			for(int i=0; i<bubbles.Length; i++) {
				// Each bubble lags its neighbour by a fifth of a pulse.
				float scale = shouldPulse ? 1f + pulseSize * Mathf.Sin((pulseTimer / pulseTime + i * 0.2f) * 2f * Mathf.PI) : 1f;
				bubbles[i].localScale = new Vector3(scale, scale, 1f);
			}
		}
	}
}
