/*
 * Turns a RoleControl model into a frozen, fading copy. SetBase sets its direction and scale,
 * SetCurrentState plays a clip and freezes it at a given time, and StartGhost sets the starting
 * alpha and begins the fade. Update eases alpha toward zero each frame and destroys the object
 * once alpha is at or below 0.01. The overload that takes an AnimationState clears mStart, so
 * StartGhost has to come after it.
 */
using UnityEngine;

using AnimState = RoleControl.AnimState;

public class GhostControl : MonoBehaviour {

		private RoleControl mRoleControl;
	
		private Animation mAnimation;
		private float mAlpha;
		private float mAlphaSmooth = 2;
		private bool mStart;

		void Awake ()
		{
				// Needs a RoleControl on the same object and an Animation component on its
				// mAnimationNode.
				mRoleControl = gameObject.GetComponent<RoleControl> ();

				mAnimation = mRoleControl.mAnimationNode.GetComponent<Animation> ();
		}

		public void SetBase (float scale, Direction dir)
		{
				mRoleControl.MakeADirection (dir);
				mRoleControl.SetModelScale(scale);
		}

		public void SetCurrentState (AnimationState state)
		{
				if (state == null) {
						return;
				}
				string aniName = state.name;
				float aniTime = state.time;

				SetCurrentState (aniName, aniTime);
				mStart = false;
		}

		public void SetCurrentState (string aniName, float aniTime)
		{
				mAnimation.Play (aniName);
				AnimationState animState = mAnimation [aniName];
				if (animState != null) {
						// Speed 0 holds the pose at aniTime, and Sample applies it right away
						// instead of waiting for the next animation update.
						animState.speed = 0.0f;
						animState.time = aniTime;
						mAnimation.Sample ();
				}
		}
	
		public void StartGhost (float alpha = 0.8f)
		{
				mAlpha = alpha;
				SetAlpha (mAlpha);
		
				mStart = true;
		}

		private void SetAlpha (float alpha)
		{
				// Sets the alpha on every material of every skinned renderer under this object,
				// each time it is called.
				SkinnedMeshRenderer[] renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
				foreach (SkinnedMeshRenderer r in renderers) {
						if (r != null) {
								Material[] mats = r.materials;
								foreach (Material m in mats) {
										m.color = new Color (m.color.r, m.color.g, m.color.b, alpha);
								}
						}
				}
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (mStart == false) {
						return;
				}
				// Alpha shrinks by about 2 times deltaTime of itself each frame: 0.8 becomes 0.768
				// at 0.02 seconds, and reaching 0.01 takes roughly 108 such frames, which depends
				// on frame rate.
				mAlpha = Mathf.Lerp (mAlpha, 0, mAlphaSmooth * Time.deltaTime);
		
				if (mAlpha <= 0.01f) {
						mStart = false;
						DebugUtility.Log ("GhostControl destroy", string.Empty);
						Destroy (gameObject);
				} else {
						SetAlpha (mAlpha);
				}
		}
}
