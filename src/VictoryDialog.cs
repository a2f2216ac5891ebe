using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VictoryDialog : MonoBehaviour
{
    public Text mFirstTip;
    public Text mDiamondGain;
    public Text mExpGain;
    public Text mGoldGain;
    public GoodsGrid[] mDropGrids;
    public Button mExitBtn;
    public Button mAgainBtn;
    public Button mNextBtn;

    void Awake()
    {
        EventTriggerListener.Get(mExitBtn.gameObject).onClick = OnExitClick;
        EventTriggerListener.Get(mAgainBtn.gameObject).onClick = OnAgainClick;
        EventTriggerListener.Get(mNextBtn.gameObject).onClick = OnNextClick;
    }

    /// <summary>
    /// A null stat shows all zeros and hides every drop slot.
    /// </summary>
    public void Display(BattleStatistic stat)
    {
        int diamond = 0;
        int exp = 0;
        int gold = 0;
        List<Item> dropItems = new List<Item>();
        if (stat != null)
        {
            diamond = stat.GetDiamondGain();
            exp = stat.GetExpGain();
            gold = stat.GetGoldGain();
            dropItems = stat.GetItemsGain();
        }
        mDiamondGain.text = diamond.ToString();
        // The first-clear tip is shown only when diamonds were earned.
        mFirstTip.gameObject.SetActive(diamond > 0);
        mExpGain.text = exp.ToString();
        mGoldGain.text = gold.ToString();

        if (dropItems == null || dropItems.Count == 0)
        {
            for (int i = 0; i < mDropGrids.Length; i++)
            {
                mDropGrids[i].gameObject.SetActive(false);
            }
        }
        else
        {
            // Fills slots in order; slots beyond the drop count are hidden and drops beyond the
            // slot count are not shown.
            for (int i = 0; i < mDropGrids.Length; i++)
            {
                if (i < dropItems.Count)
                {
                    mDropGrids[i].gameObject.SetActive(true);
                    mDropGrids[i].SetItem(dropItems[i], i, gameObject);
                }
                else
                {
                    mDropGrids[i].gameObject.SetActive(false);
                }
            }
        }

        BattleScene curr_battle_scene = ToolUtility.GetBattleScene();
        BattleMode btlMode = ToolUtility.GetBattleMode();

        int nextInsertId = 0;
        if(btlMode != null)
        {
            nextInsertId = PlayerSelf.Instance.fbManager.GetNextFubenId(btlMode.mSceneId);
        }
        
        // The next button is hidden in trial play or when there is no next stage (id 0). It is
        // never re-shown here, so it stays hidden on later displays.
        if (curr_battle_scene != null && curr_battle_scene.ShiWan || nextInsertId == 0)
            mNextBtn.gameObject.SetActive(false);

        GuideManager.Instance.VictoryUIOpen();
    }

    void OnExitClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        ToolUtility.ChangeScene(-1, Global.LobbyScene, "Loading");
    }

    void OnAgainClick(GameObject go)
    {
        GameScene curScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene;

        if (curScene != null)
        {
            ToolUtility.ChangeScene(curScene.mSceneId, Global.FightScene, "Loading");
        }
    }

    void OnNextClick(GameObject go)
    {
        int nextInsertId = 0;
        BattleMode bm = ToolUtility.GetBattleMode();
        if (bm != null)
        {
            nextInsertId = PlayerSelf.Instance.fbManager.GetNextFubenId(bm.mSceneId);
        }
        // When there is no next stage or it is still locked, the player returns to the lobby
        // instead.
        if (nextInsertId == 0)
        {
            ToolUtility.ChangeScene(-1, Global.LobbyScene, "Loading");
        }
        else
        {
            FubenManagerNew.FBState myStateNextInFB = PlayerSelf.Instance.fbManager.GetTargetState(nextInsertId);
            if (myStateNextInFB == FubenManagerNew.FBState.Locked)
            {
                ToolUtility.ChangeScene(-1, Global.LobbyScene, "Loading");
            }
            else
            {
                ToolUtility.ChangeScene(nextInsertId, Global.FightScene, "Loading");
            }
        }
    }

    public void OnGoodsGridClick(GoodsGrid grid)
    {
      
    }
}
