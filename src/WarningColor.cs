/*
 * Runs a warning timer on an object that needs a TrailRenderer. The timer is idle at -1, and
 * SetEffectStart sets it running or idle. OnUpdate, which the owner calls with a frame delta,
 * advances the timer and sends it back to idle once mWarningDuration is reached.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class WarningColor : MonoBehaviour {
		public float mWarningDuration = 1;		
		
		public Color mColorTo;
		private float mWarningEllapsed;

		private Color mOldColor;
		private Color mCurColor;
		private Color mTargetColor;
		
		void Start()
		{
				mWarningEllapsed = -1;
		}
		
		public void SetEffectStart(bool isStart)   
		{
				// Starting restarts the timing from zero; stopping returns to idle.
				mWarningEllapsed = isStart ? 0 : -1;
		}
	
		private void WaringColorChange(float deltaTime)
		{
				// An idle timer ignores the delta.
				if (mWarningEllapsed < 0) {
						return;
				}
				mWarningEllapsed += deltaTime;
				// With duration 1 and a delta of 0.25, the fourth call reaches the duration and
				// the timer goes idle.
				if (mWarningEllapsed >= mWarningDuration) {
						mWarningEllapsed = -1;
				}
		}

		
	public void OnUpdate(float deltaTime)
	{
			WaringColorChange(deltaTime);
	}
}
