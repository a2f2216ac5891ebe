/*
 * Advancement panel comparing an equipment with the equipment it advances into. SetJinJieEquip
 * fills the source side from the Equipment and the target side from the DataEquip found by its
 * UpToId. It also shows the needed material as owned over needed, shows the gold cost, and enables
 * the button from CanJinjie. On click, the button re-checks material and gold against the backpack
 * and the player before asking GameBrain to advance. Tapping the material shows its details with
 * the owned count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoleEquipJinJie : MonoBehaviour
{
    public Image mEquipIconSrc;
	public Text mEquipNameSrc;
	public Text mEquipLevelSrc;
	public Text mEquipAttrSrc;
	public Text mEquipAttrValueSrc;
	
	public Image mEquipIconDes;
	public Text mEquipNameDes;
	public Text mEquipLevelDes;
	public Text mEquipAttrDes;
    public Text mEquipAttrValueDes;
	
    public Image mCailiaoIcon;
    public Image mCailiaoTouch;
    public Text mCailiaoNumber;

	public Text mCost;

    public Button mJinJieBtn;
    private Equipment mCurSelEquip;
    private void Awake()
    {
    	EventTriggerListener.Get(mJinJieBtn.gameObject).onClick = OnJinJieClick;
    	EventTriggerListener.Get(mCailiaoTouch.gameObject).onClick = OnCailiaoTouchClick;
    }
	
    public void SetJinJieEquip(Equipment equip)
    {
        mCurSelEquip = equip;
        // A null equipment clears the selection but leaves the old display and button state.
        if (mCurSelEquip == null)
        {
            return;
        }
        mEquipIconSrc.sprite = AssetUtility.GetEquipIcon(equip.Icon);
        mEquipIconSrc.SetNativeSize();
        mEquipNameSrc.text = equip.Name;
		mEquipLevelSrc.text = string.Format("{0}/{1}", equip.Level, equip.LevelMax);
        switch (equip.SType)
        {
            case EPartType.Toukui:
                mEquipAttrSrc.text = Global.HPName;
				mEquipAttrValueSrc.text = equip.Hp.ToString();
                break;
            case EPartType.Wuqi:
                mEquipAttrSrc.text = Global.AttackName;
                mEquipAttrValueSrc.text = equip.Attack.ToString();
                break;
            case EPartType.Kaijia:
                mEquipAttrSrc.text = Global.DefenseName;
                mEquipAttrValueSrc.text = equip.Defense.ToString();
                break;
            case EPartType.Jiezhi:
                mEquipAttrSrc.text = Global.CritName;
                mEquipAttrValueSrc.text = string.Format("{0}%", equip.Crit*100);
                break;
            default:
                break;
        }
        // Material id and count come from the equipment; for example, owning 3 of 5 needed shows
        // 3/5.
        int needCailiaoId = equip.UpToCL;
        DataProps dp = DataCache.GetPropsById(needCailiaoId);
        // An unknown material id leaves the material icon and count from the previous equipment.
        if (dp != null)
        {
            mCailiaoIcon.sprite = AssetUtility.GetItemIcon(dp.icon);
            mCailiaoIcon.SetNativeSize();
            int totalNum = PlayerSelf.Instance.mBackPack.GetTotalNumById(needCailiaoId);
            mCailiaoNumber.text = string.Format("{0}/{1}", totalNum, equip.UpCLNum);
        }
        int desEquipId = equip.UpToId;
        DataEquip desEquip = DataCache.GetEquipById(desEquipId);
        // Without target data, the right side keeps its previous contents.
        if (desEquip != null)
        {
        	////显示下一个进阶装备的详细属性
	        mEquipIconDes.sprite = AssetUtility.GetEquipIcon(desEquip.icon);
	        mEquipIconDes.SetNativeSize();
	        mEquipNameDes.text = desEquip.name;
			mEquipLevelDes.text = string.Format("{0}/{1}", desEquip.level, desEquip.levelMax);
	        switch ((EPartType)desEquip.partType)
	        {
	            case EPartType.Toukui:
	                mEquipAttrDes.text = Global.HPName;
					mEquipAttrValueDes.text = desEquip.hp.ToString();
	                break;
	            case EPartType.Wuqi:
	                mEquipAttrDes.text = Global.AttackName;
	                mEquipAttrValueDes.text = desEquip.attakc.ToString();
	                break;
	            case EPartType.Kaijia:
	                mEquipAttrDes.text = Global.DefenseName;
	                mEquipAttrValueDes.text = desEquip.defense.ToString();
	                break;
	            case EPartType.Jiezhi:
	                mEquipAttrDes.text = Global.CritName;
	                mEquipAttrValueDes.text = string.Format("{0}%", desEquip.crit*100);
	                break;
	            default:
	                break;
	        }
        }
        ///升级价格
        mCost.text = equip.UpGold.ToString();
        // The button state comes from CanJinjie alone; the material and gold checks happen on
        // click.
        mJinJieBtn.interactable = mCurSelEquip.CanJinjie;
        GuideManager.Instance.JinJieUiOpen();
    }

    //事件
    private void OnCailiaoTouchClick(GameObject go)
    {
        int needCailiaoId = mCurSelEquip.UpToCL;
        DataProps dp = DataCache.GetPropsById(needCailiaoId);
        if (dp != null)
        {
            int totalNum = PlayerSelf.Instance.mBackPack.GetTotalNumById(needCailiaoId);
            Item item = new Item(dp);
            // The detail shows the total owned across the backpack, not the needed count.
            item.Number = totalNum;
            FunctionUtility.ShowDetailDlg(item);
        }
    }
    private void OnJinJieClick(GameObject go)
    {
        Button btn = go.GetComponent<Button>();
        if (btn == null)
        {
            return;
        }
        // The guide is told about the click before the interactable check, so it also sees taps on
        // a disabled button.
        GuideManager.Instance.OnButtonClick(go);///引导
        if (!btn.interactable)
        {
            return;
        }
        if (mCurSelEquip != null)
        {
            int needCailiaoId = mCurSelEquip.UpToCL;
            int cailiaoNum = mCurSelEquip.UpCLNum;
            int totalNum = PlayerSelf.Instance.mBackPack.GetTotalNumById(needCailiaoId);
            // Material is checked before gold, so when both are short only the material tip is
            // shown.
            if (totalNum < cailiaoNum)
            {
                //tishi 材料不足
                SystemTip.Instance.Display(Global.JinJieError1, 2);
                return;
            }
            if (PlayerSelf.Instance.Gold < mCurSelEquip.UpGold)
            {
                //tishi 金钱不足
                SystemTip.Instance.Display(Global.JinJieError2, 2);
                return;
            }
            // The partner is taken from UIRole at click time.
            GameBrain.Instance.JinJieEquip(mCurSelEquip, UIRole.Instance.GetCurPartner());
        }
    }
}
