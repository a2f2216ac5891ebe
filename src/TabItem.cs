/*
 * One tab in a tab strip. Init gives it its index, owner and optional label and shows it
 * unselected. Clicking an unselected tab plays its Animation, if it has one, and sends OnTabClick
 * with its index to the owner through SendMessage. SetSelectedState swaps the selected and
 * unselected visuals and the text colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabItem : MonoBehaviour
{
    public Text tabStringText;
    public Image selShow;
    public Image unSelShow;
    public Image touchImg;

    public Color selColor;
    public Color unSelColor;

    public float height;

    GameObject mOwner;
    int index = 0;
    bool curSel = false;

    void Awake()
    {
        var rt = gameObject.GetComponent<RectTransform>();
        // The inspector height sets the rect's vertical size when the tab wakes.
        rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    void Start()
    {
    }

    /// <summary>
    /// With changeName false, the label already in the prefab is kept.
    /// </summary>
    public void Init(string name, int index, GameObject owner, bool changeName = true)
    {
        this.mOwner = owner;
        this.index = index;
        if (changeName)
        {
            tabStringText.text = name;
        }

        SetSelectedState(false);

        EventTriggerListener.Get(touchImg.gameObject).onClick = OnClick;
    }

    public void SetSelectedState(bool isSel)
    {
        curSel = isSel;
        selShow.gameObject.SetActive(isSel);
        unSelShow.gameObject.SetActive(!isSel);

        tabStringText.color = isSel ? selColor : unSelColor;
        // The selected tab moves last among its siblings so it draws on top; unselected tabs move
        // first, behind it.
        if (isSel)
        {
            transform.SetAsLastSibling();
        }
        else
        {
            transform.SetAsFirstSibling();
        }
    }

    public float GetTabHeight()
    {
        return height;
    }

    void OnClick(GameObject go)
    {
        // Clicks on the tab that is already selected are ignored, so the owner gets no repeat
        // message.
        if (curSel)
        {
            return;
        }

        var anim = GetComponent<Animation>();
        if (anim != null)
        {
            anim.Play();
        }
        if (mOwner != null)
        {
            mOwner.SendMessage("OnTabClick", index);
        }
    }

    void Update()
    {
    }
}
