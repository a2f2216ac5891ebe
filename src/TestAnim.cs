/*
 * Keyboard test rig for previewing a character's animations and effects. Keys Q to F play the clip
 * in the same slot of animArr together with the effects in effArr and effArr2. When that clip ends
 * and delayIdleTime has passed, the slot's animBackArr clip plays. The arrow keys run the
 * character right or left along z, flipping it by the sign of its z scale, and releasing them
 * returns it to idleAnim. playState tracks the phase: 0 free, 1 slot clip playing, 2 waiting to
 * return, 4 running.
 */
using UnityEngine;

public class TestAnim : MonoBehaviour {
    public Animation eff;
    public Animation anim;
    public Animation eff2;
    private int playState = 0;
    public string runAnim = string.Empty;
    public string idleAnim = string.Empty;
    public string[] animArr = new string[10];
    public string[] effArr = new string[10];
    public string[] effArr2 = new string[10];
    public string[] animBackArr = new string[10];
    public float delayIdleTime = 0.1f;
    /// <summary>
    /// There are ten slots, but Start fills only nine, so slot 9 stays KeyCode.None.
    /// </summary>
    private KeyCode[] keys = new KeyCode[10];
    private float nextBackTime = 0f;
    private int index = 0;
    private string animName = string.Empty;
    private float speed = 0f;
    public float baseSpeed = 6f;

	void Start () {
        keys[0] = KeyCode.Q;
        keys[1] = KeyCode.W;
        keys[2] = KeyCode.E;
        keys[3] = KeyCode.R;
        keys[4] = KeyCode.T;
        keys[5] = KeyCode.A;
        keys[6] = KeyCode.S;
        keys[7] = KeyCode.D;
        keys[8] = KeyCode.F;
    }

	void Update () {

        // States 1 and 2 also pass this check, so a slot key can interrupt a slot clip or the
        // return wait; only running blocks new input.
        if (playState < 3)
        {
            for (int i = 0; i < 10; i++)
            {
                if (anim.IsPlaying(animName))
                {
                }
                if (Input.GetKeyDown(keys[i]))
                {
                    // A name of one character or less counts as empty, so a slot can set any mix
                    // of clip and effects.
                    if (animArr[i] != null && animArr[i].Length > 1)
                    {
                        anim.Play(animArr[i]);
                        index = i;
                        playState = 1;
                        animName = animArr[i];
                    }
                    if (effArr[i] != null && effArr[i].Length > 1)
                    {
                        eff.Play(effArr[i]);
                    }
                    if (effArr2[i]!= null && effArr2[i].Length > 1)
                    {
                        eff2.Play(effArr2[i]);
                    }
                }
            }
            // Running can start only once no slot clip is playing.
            if (!anim.IsPlaying(animName))
            {
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    // Facing comes from the sign of the z scale, positive for right and negative
                    // for left, with its size kept.
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, Mathf.Abs(transform.localScale.z));
                    anim.Play(runAnim);
                    speed = baseSpeed;
                    playState = 4;
                }
                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, -1 * Mathf.Abs(transform.localScale.z));
                    anim.Play(runAnim);
                    speed = -1 * baseSpeed;
                    playState = 4;
                }
            }
        }

        if (playState == 4)
        {
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                anim.Play(idleAnim);
                speed = 0;
                playState = 0;
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                anim.Play(idleAnim);
                speed = 0;
                playState = 0;
            }
        }

        // While running, the character moves baseSpeed units per second along z; 6 units/s at 60
        // fps is 0.1 per frame.
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);

        AnimationState animState = anim[animName];
        // The wait before the return clip starts once the slot clip stops playing.
        if (playState == 1 && !anim.IsPlaying(animName))
        {
            playState = 2;
            nextBackTime = delayIdleTime;
        }
        if (playState == 2)
        {
            nextBackTime -= Time.deltaTime;

            if (nextBackTime < 0f)
            {
                // If the slot has no return clip, playState stays 2 and the wait continues.
                if (animBackArr[index] != null && animBackArr[index].Length > 1)
                {
                    anim.Play(animBackArr[index]);
                    playState = 0;
                    nextBackTime = 0f;
                    index = 0;
                }
            }
        }
	}
    public bool isPlaying()
    {
        // Returns true only while some clip is playing and the current clip has advanced past time
        // zero. An unknown clip name gives a null state, so the result is false.
        AnimationState animState = anim[animName];
        if (anim.isPlaying && animState != null && animState.normalizedTime > 0f)
        {
            return true;
        }
        return false;
    }
}
