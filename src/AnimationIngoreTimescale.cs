/*
 * When enabled, plays the "ScaleFadeIn" clip on the attached Animation using real time, so it
 * keeps moving when Time.timeScale is 0. The Play coroutine measures real elapsed time each frame,
 * sets the clip's normalized time and samples the pose. A looping clip restarts; any other wrap
 * mode ends the loop and then calls the optional callback. With useTimeScale true, Play only
 * starts the clip through the normal animation system.
 */
using System;
using UnityEngine;
using System.Collections;

public class AnimationIngoreTimescale : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnEnable()
    {
        var animation = GetComponent<Animation>();
        // Without an Animation component nothing starts. Because OnEnable runs on every enable,
        // re-enabling the object restarts the clip from zero.
        if(animation != null)
            StartCoroutine(Play(animation, "ScaleFadeIn", false, null));
    }

    private static System.Collections.IEnumerator Play(Animation animation, string clipName, bool useTimeScale, System.Action onComplete)
    {
        if (!useTimeScale)
        {
            AnimationState _currState = animation[clipName];
            bool isPlaying = true;
            float _progressTime = 0.0f;
            float _timeAtLastFrame = 0.0f;
            float _timeAtCurrentFrame = 0.0f;
            float deltaTime = 0.0f;
            animation.Play(clipName);
            // Seeding the previous-frame time here makes the first delta cover only the time since
            // Play was called.
            _timeAtLastFrame = Time.realtimeSinceStartup;
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // Example: a 0.5 s clip with 0.25 s of progress gets normalizedTime 0.5.
                _currState.normalizedTime = _progressTime / _currState.length;
                // Sample applies the pose at once, since the animation system would otherwise
                // advance the clip with scaled time.
                animation.Sample();
                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        // Any overshoot is dropped: 0.52 s into a 0.5 s loop restarts at 0, not
                        // 0.02.
                        _progressTime = 0.0f;
                    }
                }
                // WaitForEndOfFrame does not depend on timeScale, unlike WaitForSeconds, so the
                // loop still runs each frame while paused.
                yield return new WaitForEndOfFrame();
            }
            yield return null;
            if (onComplete != null)
                onComplete();
        }
        else
        {
            animation.Play(clipName);
        }

    }
}
