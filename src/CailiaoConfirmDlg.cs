/*
 * Builds the confirmation step for strengthening one equipment piece. It chooses how many of each
 * bag material to use so that their exp covers the requested amount, capped by what the player's
 * gold can pay for. It then shows those picks as grids and shows the gold cost. Display must run
 * before confirming, because it fills mEquipTarget, mItemList and mGoldTotal, which OnConfirmClick
 * sends to GameBrain.StrengthenEquipNew. All three buttons hide the dialog; Confirm sends the
 * request first.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CailiaoConfirmDlg : MonoBehaviour
{
    /// <summary>
    /// One material kind, merged from bag stacks that share an EditId: exp is per item, number is
    /// the combined count, use is how many the greedy pass takes, and totalAdd is exp times number.
    /// </summary>
    public class ItemCL
    {
        public int eid;
        public int exp;
        public int number;
        public int use;
        public int totalAdd;
    }
    public Button mClose;
    public Button mConfirm;
    public Button mCancel;
    public GameObject mGoodsRoot;
    public Text mGoldNeed;
    private int mExpTotal;
    /// <summary>
    /// Gold needed for mExpTotal; it is passed unchanged to the strengthen request.
    /// </summary>
    private int mGoldTotal;
    private Equipment mEquipTarget;
    /// <summary>
    /// Picked materials, one Item per kind with Number set to the count used; each Display rebuilds
    /// it.
    /// </summary>
    private List<Item> mItemList = new List<Item>();
    private void Awake()
    {
        EventTriggerListener.Get(mClose.gameObject).onClick = OnCloseClick;
        EventTriggerListener.Get(mConfirm.gameObject).onClick = OnConfirmClick;
        EventTriggerListener.Get(mCancel.gameObject).onClick = OnCancelClick;
    }
    private void ClearAllGrids()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink while this
        // loop runs.
        for (int i = 0; i < mGoodsRoot.transform.childCount; ++i)
        {
            GameObject go = mGoodsRoot.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        mItemList.Clear();
    }
    //////////////////// 通知强化
    public void Display(Equipment equip, int totalExp)
    {
        ClearAllGrids();
        mEquipTarget = equip;
        // Every bag material is grouped by EditId into kinds, kept so that higher per-item exp
        // comes first and the greedy pass below tries the largest materials first.
        List<Item> bagItems = ToolUtility.GetAllPropsByType(ItemBigType.Cailiao);
        List<ItemCL> kinds = new List<ItemCL>();
        foreach (Item it in bagItems)
        {
            if (kinds.Count == 0)
            {
                ItemCL kind = new ItemCL();
                kind.eid = it.EditId;
                kind.exp = it.Exp;
                kind.number = it.Number;
                kind.totalAdd = kind.exp * kind.number;
                kinds.Add(kind);
            }
            else
            {
                // insertPos counts the kinds passed over. On a break at a kind with smaller exp,
                // it is the slot just before that kind; otherwise it is the end of the list.
                int insertPos = 0;
                bool isProcess = false;
                foreach (ItemCL kind in kinds)
                {
                    if (kind.eid == it.EditId)
                    {
                        // Same EditId found: the stack is merged into the existing kind, and no
                        // new kind is added.
                        kind.number += it.Number;
                        kind.totalAdd = kind.exp * kind.number;
                        isProcess = true;
                        break;
                    }
                    else
                    {
                        if (kind.exp < it.Exp)
                        {
                            //这里逻辑有点小问题，下一个元素是有可能比这个元素的标准经验大的，这样就不满足链表有序了。
                            //但效果应该没太大关系，因为标准经验也不大。经验值大的都是包含之后总经验大的。
                            //一旦出现这种情况了，那这种情况就不用比较下去了。因为有序的。
                            isProcess = false;
                            break;
                        }
                    }
                    ++insertPos;
                }

                if (!isProcess)
                {
                    ItemCL kind = new ItemCL();
                    kind.eid = it.EditId;
                    kind.exp = it.Exp;
                    kind.number = it.Number;
                    kind.totalAdd = kind.exp * kind.number;
                    kinds.Insert(insertPos, kind);
                }
            }
        }
        bagItems.Clear();
        int expByGold = GameCalculate.Instance.GetExpByGold(PlayerSelf.Instance.Gold);
        // Target exp is the smaller of the request and what gold covers. For example, a request of
        // 250 with gold for 400 gives 250, and isLimitByGold is false.
        int expHave = Mathf.Min(expByGold, totalExp);
        int expRemain = expHave;
        bool isLimitByGold = expByGold < totalExp;/////////是否金钱不足
        for (int i = 0; i < kinds.Count; ++i)
        {
            // Greedy pass, largest exp first. With 250 left, a kind of exp 100 and number 2 takes
            // 2 (50 left), then a kind of exp 30 and number 5 takes 1 (20 left).
            int maxUse = expRemain / kinds[i].exp;
            kinds[i].use = kinds[i].number >= maxUse ? maxUse : kinds[i].number;
            expRemain -= kinds[i].use * kinds[i].exp;
        }

        // 计算有余但是不足以满足的情况 增加最小物品补足
        if (expRemain > 0)
        {
            bool completeAdd = false;
            // Walks from the smallest exp upward and stops at the first kind with a spare item. It
            // adds one of that item unless gold is the limit and the item is worth more than the
            // remainder. In the example, one more exp-30 item makes 260, leaving -10.
            for (int i = kinds.Count - 1; i >= 0; --i)
            {
                if (kinds[i].number > kinds[i].use)
                {
                    if (isLimitByGold && (expRemain < kinds[i].exp))
                    {
                        break;///最后一击
                    }

                    expRemain -= kinds[i].exp;
                    kinds[i].use += 1;
                    completeAdd = true;
                    break;
                }
            }
            if (completeAdd && expRemain > 0)
            {
                Debug.LogError("这种情况不应该出现，要是出现了，就是这个思路有漏洞，需要重新考虑！！！！！！！！！！！！");
            }
        }
        // Overshoot is clamped, so mExpTotal is at most expHave; in the example it is 250, not the
        // 260 the items give.
        if (expRemain < 0)
        {
            expRemain = 0;
        }
        mExpTotal = expHave - expRemain;
        // Gold is charged for the clamped exp, not for the full exp of the items.
        mGoldTotal = GameCalculate.Instance.GetGoldNeedByExp(mExpTotal);
        mGoldNeed.text = "X " + mGoldTotal.ToString();///显示消耗金币
        ///显示数量
        foreach (ItemCL kind in kinds)
        {
            // Kinds the pass left untouched get no grid.
            if (kind.use <= 0)
            {
                continue;
            }
            DataProps dp = DataCache.GetPropsById(kind.eid);
            if (dp != null)
            {
                Item it = new Item(dp);
                it.Number = kind.use;
                mItemList.Add(it);
            }
        }
        // If the prefab fails to load, mItemList is still filled and Confirm still sends it; only
        // the grids are missing.
        GameObject gridPrefab = Resources.Load(Global.UIPrefabPath + "GoodsGrid") as GameObject;
        if (gridPrefab != null)
        {
            for (int i = 0; i < mItemList.Count; ++i)
            {
                GameObject grid = GameObject.Instantiate(gridPrefab);
                AddChild(grid);
                GoodsGrid gg = grid.GetComponent<GoodsGrid>();
                gg.SetItem(mItemList[i], 0, gameObject);
            }
        }

        // Tells the guide system that the confirm view is open, after its grids exist.
        GuideManager.Instance.EquipStrengthenConfirmUIOpen();
    }

    private void AddChild(GameObject grid)
    {
        RectTransform rt = grid.GetComponent<RectTransform>();
        rt.SetParent(mGoodsRoot.GetComponent<RectTransform>());
        rt.anchoredPosition = new Vector2(0, 0);
        rt.localScale = Vector3.one;
        rt.localEulerAngles = Vector3.zero;
    }

    //事件
    public void OnGoodsGridClick(GoodsGrid grid)
    {
    }
    private void OnCloseClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
    private void OnConfirmClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        // Sends the picks and gold from the last Display; the partner is read from UIRole at click
        // time.
        GameBrain.Instance.StrengthenEquipNew(mEquipTarget, UIRole.Instance.GetCurPartner(), mItemList, mGoldTotal);
        this.gameObject.SetActive(false);
    }
    private void OnCancelClick(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
