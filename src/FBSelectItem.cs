using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One stage of the dungeon list: its name, icon, description, power and degree, and whether it is
/// locked, open or passed. A touch reports the item to the list through SendMessage.
/// </summary>
public class FBSelectItem : MonoBehaviour
{
    public Image mTouch;
    public Image mIcon;
    public Text mName;
    public Text mDes;
    public Text mPower;
    public Image[] mDegree;
    public Image mLockFlag;
    public Image mPassFlag;

    private GameObject mBelongTo;
    private int mId;

    void Awake()
    {
        EventTriggerListener.Get(mTouch.gameObject).onClick = OnTouchClick;
    }

    public void SetItem(int id, GameObject belong)
    {
        mId = id;
        mBelongTo = belong;

        DataFuben data = DataCache.GetFubenById(id);
        if (data != null)
        {
            mName.text = data.name;
            mDes.text = data.des;
            mPower.text = data.power.ToString();
            mIcon.sprite = AssetUtility.GetFubenIcon(data.icon);
            for (int i = 0; i < mDegree.Length; i++)
            {
                mDegree[i].gameObject.SetActive(i < data.degree);
            }
        }

        FubenManagerNew.FBState state = PlayerSelf.Instance.fbManager.GetTargetState(id);
        mLockFlag.gameObject.SetActive(state == FubenManagerNew.FBState.Locked);
        mPassFlag.gameObject.SetActive(state == FubenManagerNew.FBState.Passed);
    }

    public int GetId()
    {
        return mId;
    }

    private void OnTouchClick(GameObject go)
    {
        if (mBelongTo != null)
        {
            mBelongTo.SendMessage("OnSelectAction", this);
        }
    }
}
