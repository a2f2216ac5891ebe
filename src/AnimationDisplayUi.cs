/*
 * Builds a clickable list with one button per clip in the target model's Animation component, and
 * plays a clip when its button is pressed. On Start, AnimationDisplayUi reads
 * RoleControl.mAnimationNode from mTargetModel and creates one mAniBtnPrefab under mListContent
 * for each AnimationState. Each AnimationBtn is given its owner and clip name, and its click calls
 * back into PlayAnimation with that name.
 */
using UnityEngine;

public class AnimationBtn : MonoBehaviour
{
    public UnityEngine.UI.Button mButton;
    AnimationDisplayUi mOwner;
    string mAniName;
    private UnityEngine.UI.Text mShowText;
    void Awake()
    {
        // The label is the first Text on this object or its children, and SetAniName writes to it.
        mShowText = GetComponentInChildren<UnityEngine.UI.Text>();
    }

    public void SetAniName(AnimationDisplayUi owner, string name)
    {
        mOwner = owner;
        mAniName = name;
        mShowText.text = name;
    }

    void AddAllListeners()
    {
        // Plain assignment replaces any earlier onClick handler, so enabling the button again does
        // not stack duplicate calls.
        EventTriggerListener.Get(mButton.gameObject).onClick = OnClick;
    }

    void RemoveAllListeners()
    {

    }

    void OnEnable()
    {
        AddAllListeners();
    }

    void OnDisable()
    {
        RemoveAllListeners();
    }

    public void OnClick(GameObject go)
    {
        // A button that never received an owner through SetAniName does nothing when clicked.
        if (mOwner == null)
            return;
        mOwner.PlayAnimation(mAniName);
    }
	// Update is called once per frame
	void Update () {
	
	}
}
public class AnimationDisplayUi : MonoBehaviour {
    public GameObject mTargetModel;
    public GameObject mAniBtnPrefab;
    public GameObject mListContent;

	// Use this for initialization
	void Start () {
        // Without a target model no buttons are created and the list stays empty.
        if (mTargetModel == null)
            return;
        RoleControl roleC = mTargetModel.GetComponent<RoleControl>();
        Animation ani = roleC.mAnimationNode.GetComponent<Animation>();
        // Iterating an Animation yields one AnimationState per clip, and each clip's name becomes
        // a button.
        foreach(AnimationState aniState in ani)
        {
            if(aniState!=null)
            {
                AddAnimationBtn(aniState.name);
            }
        }
	}

    void AddAnimationBtn(string aniName)
    {
        GameObject  btn = UnityEngine.GameObject.Instantiate(mAniBtnPrefab);
        btn.transform.parent = mListContent.transform;
        // Setting transform.parent keeps the world scale, so the local scale is reset to keep the
        // prefab's size inside the list.
        btn.transform.localScale = Vector3.one;
        AnimationBtn aniBtn = btn.GetComponent<AnimationBtn>();
        if (aniBtn != null)
            aniBtn.SetAniName(this, aniName);
    }

    public void PlayAnimation(string aniName)
    {
        // The components are looked up again on every call instead of being cached from Start.
        RoleControl roleC = mTargetModel.GetComponent<RoleControl>();
        Animation ani = roleC.mAnimationNode.GetComponent<Animation>();
        ani.Play(aniName);
    }

	// Update is called once per frame
	void Update () {
	
	}
}
