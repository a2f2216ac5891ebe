using UnityEngine;

/// <summary>
/// Plays a clip by setting its time by hand each frame rather than at engine speed, which is set to
/// 0.
/// </summary>
public class TestAni : MonoBehaviour {
	private  Animation ani ;
	public  AnimationClip clip;
	float mDuration ;
	float ellapsed ;

	// Use this for initialization
	void Start () {
		ani = GetComponent<Animation> ();
		GetComponent<Animation>().Play(clip.name);
		AnimationState animationState = GetComponent<Animation> () [clip.name];
		if (animationState != null)
		{
			animationState.speed = 0f;
			animationState.time = 0f;
			mDuration = animationState.length;
			ellapsed = 0;
		}

	}
	
	// Update is called once per frame
	void Update () {
		float deltaTime = Time.deltaTime ;
		AnimationState animationState = GetComponent<Animation> () [clip.name];
		
		if (animationState != null)
		{
			ellapsed += deltaTime;
			if (animationState.wrapMode == WrapMode.Loop)
			{
				// A looping clip wraps around: with a length of 1 and 2.3 elapsed, the time
				// becomes 0.3. Other clips hold on their last frame; a zero-length clip never wraps.
				while (mDuration > 0 && ellapsed > mDuration)
				{
					ellapsed -= mDuration;
				}
			}
			else
			{
				if (ellapsed >= mDuration)
				{
					ellapsed = mDuration;
				}
			}
			
			animationState.time = ellapsed;
		}
	}
}
