/*
 * Shows the name of the fuben whose id SetItem receives, looked up through DataCache, or an empty
 * label when no entry is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItemSrcItem : MonoBehaviour
{
    public Text mSrcName;
    public Image mTouch;
    private int mFubenId;
    void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnClick;
    }

    public void SetItem(int fubenId)
    {
        mFubenId = fubenId;
        DataFuben fuben = DataCache.GetFubenById(mFubenId);
        mSrcName.text = fuben != null ? fuben.name : string.Empty;
    }

    void OnClick(GameObject go)
    {
    }
}
