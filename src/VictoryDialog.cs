/*
 * Fills the battle-victory panel from a BattleStatistic and handles its exit, retry and next-stage
 * buttons. Display writes the diamond, experience and gold gains and the item drops. It hides the
 * next button when there is no following stage or the battle is a trial, and it notifies
 * GuideManager. Each button leaves through ToolUtility.ChangeScene, loading either the lobby or a
 * fight scene.
 */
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

    public void Display(BattleStatistic stat)
    {
        // A null stat shows zeros and no drops.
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
        // mFirstTip is shown only when the diamond gain is positive.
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
            // Grids beyond the drop count are hidden, and drops beyond the grid count are not
            // shown. With 5 grids and 3 items, grids 0 to 2 show items and grids 3 and 4 are
            // hidden.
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

        BattleScene battleScene = ToolUtility.GetBattleScene();
        BattleMode battleMode = ToolUtility.GetBattleMode();

        int nextFubenId = 0;
        if(battleMode != null)
        {
            nextFubenId = PlayerSelf.Instance.fbManager.GetNextFubenId(battleMode.mSceneId);
        }
        
        // A next-stage id of 0 means there is no next stage; it is also the value when no
        // BattleMode exists.
        if (battleScene != null && battleScene.ShiWan || nextFubenId == 0)
            mNextBtn.gameObject.SetActive(false);

        GuideManager.Instance.VictoryUIOpen();
    }

    void OnExitClick(GameObject go)
    {
        GuideManager.Instance.OnButtonClick(go);
        ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
    }

    void OnAgainClick(GameObject go)
    {
        // Reloads the current scene id into the fight scene.
        GameScene curScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene;

        if (curScene != null)
        {
            ToolUtility.ChangeScene(curScene.mSceneId, Global.FightScene, Global.LoadingScene);
        }
    }

    void OnNextClick(GameObject go)
    {
        int nextFubenId = 0;
        BattleMode battleMode = ToolUtility.GetBattleMode();
        if (battleMode != null)
        {
            nextFubenId = PlayerSelf.Instance.fbManager.GetNextFubenId(battleMode.mSceneId);
        }
        // Falls back to the lobby when there is no next stage or that stage is still Locked;
        // otherwise the next stage loads directly.
        if (nextFubenId == 0)
        {
            ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
        }
        else
        {
            FubenManagerNew.FBState nextState = PlayerSelf.Instance.fbManager.GetTargetState(nextFubenId);
            if (nextState == FubenManagerNew.FBState.Locked)
            {
                ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
            }
            else
            {
                ToolUtility.ChangeScene(nextFubenId, Global.FightScene, Global.LoadingScene);
            }
        }
    }

    public void OnGoodsGridClick(GoodsGrid grid)
    {
      
    }
}
