/*
 * Holds a set of scene particle systems, turns them all off on Awake, and on EffectInit turns on
 * only the one chosen by the data's effect number.
 */
using UnityEngine;


public class SceneEffects : MonoBehaviour {
		private static SceneEffects instance;
		public static SceneEffects Instance {
				get {
						return instance;	
				}
		}

		public ParticleSystem[] mParticles;
	
		void Awake()
		{
				instance = this;
				for (int i = 0; i < mParticles.Length; ++i) {
						mParticles [i].gameObject.SetActive (false);
				}
		}

		public void EffectInit(DataFuben data)
		{
			if (data == null)
				return;
			for (int i = 0; i < mParticles.Length; ++i) {
				// The effect number is 1-based: 1 turns on index 0, while 0 or a value past the
				// array length leaves every system off.
				if (i == data.effect - 1) {
					mParticles [i].gameObject.SetActive (true);
				} else {
					mParticles [i].gameObject.SetActive (false);
				}
			}
		}
}
