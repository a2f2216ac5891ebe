/*
 * Freezes game time for a count of frames. FrozenFrames sets timeScale to 0, and OnUpdate, which a
 * caller must run once per frame, counts frames and restores Global.TimeScale when the count is
 * reached.
 */
using UnityEngine;

public class TimeFrozen
{		
		private static TimeFrozen instance;
		public static TimeFrozen	Instance {
				get {
						if (instance == null) {
								instance = new TimeFrozen ();
						}
						return instance;	
				}
		}
	
		private int mFrameEallaps;
		private int mTotalFrame;
	
		public void FrozenFrames (int count)
		{
				mFrameEallaps = 0;
				mTotalFrame = count;
				if (count > 0) {
						Time.timeScale = 0;
				}
		}
	
		public void OnUpdate ()
		{
				if (mTotalFrame > 0) {
						mFrameEallaps ++;
						// With a count of 3, the third OnUpdate call restores the time scale.
						if (mFrameEallaps >= mTotalFrame) {
								mTotalFrame = 0;
								mFrameEallaps = 0;
								Time.timeScale = Global.TimeScale;
						}
				}
		}
		
	

}
