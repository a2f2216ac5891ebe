/*
 * Runs a timed slow-motion zoom toward a point. OpenCameraDelay sets Time.timeScale, records the
 * start position and a focus point, and turns off the game mode's camera follow. Update then
 * advances its own clock in real seconds, so the scaled time does not slow it, and evaluates
 * SizeCurve and PosCurve against that clock to drive orthographic size and position. When the
 * duration is reached it puts timeScale back to 1 and turns follow on again, while LateUpdate
 * clamps z each frame during the effect.
 */
using UnityEngine;

public class CameraDelay : MonoBehaviour
{
		public AnimationCurve SizeCurve = new AnimationCurve (
					new Keyframe (0, 0),				
					new Keyframe (1.5f, 1));

		public AnimationCurve PosCurve = new AnimationCurve (
					new Keyframe (0, 0),				
					new Keyframe (1.5f, 1));

		private static CameraDelay instance;
		public static CameraDelay Instance {
				get {
						return instance;	
				}
		}

		float mCurveTime;
		float mLastFrameTime;
		float mEllapsed;
		float mDuration;
		Transform mTargetTrs;

		float mDefaultSize;
		float mCameraSize;
		public float mTargetSize = 3.0f;

		Vector3 mFocusPos;
		Vector3 mStartPos;
	
		void Awake ()
		{
				instance = this;
		}
	
		void Start ()
		{
				mDuration = 0;
				mDefaultSize = Camera.main.orthographicSize;

				Keyframe[] sizeKeyFrames = SizeCurve.keys;
				Keyframe[] posKeyFrames = PosCurve.keys;
				// The curve indexer reads the last keyframe, so each curve needs at least one key
				// or this throws.
				float curveSizeTime = SizeCurve [sizeKeyFrames.Length - 1].time;
				float curvePosTime = PosCurve [posKeyFrames.Length - 1].time;
				// The longer of the two curve lengths in seconds; with the default curves both end
				// at 1.5, so this is 1.5.
				mCurveTime = Mathf.Max (curveSizeTime, curvePosTime);
		}

		public void OpenCameraDelay (float scale, float duration, Vector3 point)
		{
				mDuration = duration;
				mEllapsed = 0;
				mLastFrameTime = Time.realtimeSinceStartup;
				mCameraSize = mTargetSize;

				mStartPos = transform.position;
				// Keeps the camera's own x and takes y and z from the point, then raises it by
				// 0.5; a point (3, 2, 5) with the camera at x 0 gives focus (0, 2.5, 5).
				point = new Vector3 (transform.position.x, point.y, point.z);
				point += new Vector3 (0, 0.5f, 0);
				mFocusPos = point;

				Time.timeScale = scale;

				GameSystem.Instance.mClient.mCurrentGameMode.SetCameraFollowState (false);
		}

		private Vector3 CheckRegionLegal (Vector3 targetPoint)
		{
				float halfWidth = Camera.main.orthographicSize * Camera.main.aspect;
				float posZ = targetPoint.z;
				if (GameSystem.Instance.mClient.mCurrentGameMode != null) {
						posZ = ToolUtility.GetValidPosZ (posZ, halfWidth);
				}
				Vector3 afterPos = new Vector3 (targetPoint.x, targetPoint.y, posZ);
				return afterPos;
		}

		// Update is called once per frame
		void Update ()
		{
				if (mDuration <= 0) {
						return;
				}
				// Real time rather than Time.deltaTime, because timeScale has just been changed
				// and would otherwise slow the effect itself.
				float deltaTime = Time.realtimeSinceStartup - mLastFrameTime;
				mEllapsed += deltaTime;
				
				mLastFrameTime = Time.realtimeSinceStartup;
		
				float sizeFactor = SizeCurve.Evaluate (mEllapsed);
				// Factor 0 gives mTargetSize and factor 1 gives the size read in Start; with 5 and
				// 3, a factor of 0.5 gives 4.
				Camera.main.orthographicSize = sizeFactor * (mDefaultSize - mTargetSize) + mCameraSize;

				float posFactor = PosCurve.Evaluate (mEllapsed);
				// Factor 0 puts the camera on the focus point and factor 1 back at the start
				// position, so the default curves jump in and ease back out.
				transform.position = posFactor * (mStartPos - mFocusPos) + mFocusPos;

				if (mEllapsed >= mDuration) {
						mEllapsed = 0;
						mDuration = 0;
						Time.timeScale = 1;
						GameSystem.Instance.mClient.mCurrentGameMode.SetCameraFollowState (true);
				}
		}

		void LateUpdate ()
		{
				if (mDuration > 0) {
						// Runs after Update has moved the camera, so the z clamp applies to this
						// frame's position.
						transform.position = CheckRegionLegal (transform.position);
				}
		}
}
