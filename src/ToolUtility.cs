/*
 * Static helpers that reach into the current game mode and scene through
 * GameSystem.Instance.mClient, plus a player-pref flag, item-string parsing, scene switching and
 * time-scale control. Several getters cast the current scene to BattleScene. GetGroundTrs and
 * GetEffectLayerTrs return null outside a battle scene, while getBgmove uses the cast result
 * directly and so needs a battle scene. ChangeScene works together with Loading: it stores the
 * target in Loading's static fields and then loads the intermediate scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 工具条
/// </summary>
public class ToolUtility
{
    public static BgMove getBgmove()
    {
        // A scene that is not a BattleScene gives null here, and the next line then dereferences
        // it.
        BattleScene battleScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene as BattleScene;
        return battleScene.GetMapConfig().bgmove;
    }

    /// <summary>
    /// 取顶层父Gameobject
    /// </summary>
    public static GameObject GetRootNode(GameObject subNode)
    {
        if (subNode == null)
            return null;

        GameObject rootGo = subNode;

        //找到顶层挂点
        for (Transform trans = rootGo.transform.parent; trans != null; trans = trans.parent)
        {
            //寻找到顶层Node
            rootGo = trans.gameObject;
        }

        return rootGo;
    }

    public static float GetScreenScale()
    {
        // Divides 720 by the screen height. Example: a 1080-pixel screen gives about 0.667.
        return 720.0f / Screen.height;
    }

    /// <summary>
	/// 有效的Z轴位置
	/// </summary>
    public static float GetValidPosZ(float z, float offset = 0)
    {
        return GameSystem.Instance.mClient.mCurrentGameMode.mGameScene.GetValidPosZ(z, offset);
    }

    /// <summary>
    /// 获取角色放置点的parent
    /// </summary>
    public static Transform GetRoleLayerTrs()
    {
        return GameSystem.Instance.mClient.mCurrentGameMode.mGameScene.mRoleLayer;
    }
	
	/// <summary>
	/// 获取背景的地板位置transform
	/// </summary>
	/// <returns></returns>
	public static Transform GetGroundTrs()
	{
        BattleScene battleScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene as BattleScene;
        if (battleScene != null)
        {
            return battleScene.GetMapConfig().GetGround();
        }
		return null;
	}

    /// <summary>
    /// 获取战斗场景中特效层的位置Transform
    /// </summary>
    public static Transform GetEffectLayerTrs()
    {
        BattleScene battleScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene as BattleScene;
        if (battleScene != null)
        {
            return battleScene.GetMapConfig().GetEffectLayer();
        }

        return null;
    }

    /// <summary>
    /// 返回 BattleMode
    /// </summary>
    public static BattleMode GetBattleMode()
    {
        // Null when the current mode is not a BattleMode.
        BattleMode mode = GameSystem.Instance.mClient.mCurrentGameMode as BattleMode;
        return mode;
    }

    public static BattleScene GetBattleScene()
    {
        BattleScene battleScene = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene as BattleScene;
        return battleScene;
    }

	public static bool CheckCampCanHit(RoleCamp camp1, RoleCamp camp2)
	{
		// True only when the camps differ, so a role never hits its own camp. Example: CampOne
		// against CampOne gives false.
		bool ret = false;
		if( camp1 != RoleCamp.CampOne || camp2 != RoleCamp.CampOne )
		{
			if( camp1 != camp2 )
			{
				ret = true;
			}
		}
		
		return ret;
	}

    // 判断是否第一次游戏
    public static bool CheckFirstGame()
    {
        // A missing key reads as 0, so every run counts as the first until MakeGameFlag stores 1.
        int n = PlayerPrefs.GetInt(Global.FirstGame, 0);
        return n == 0;
    }
    
    // 使游戏不是第一次启动
    public static void MakeGameFlag()
    {
        PlayerPrefs.SetInt(Global.FirstGame, 1);
    }

    public static List<Item> GetAllPropsByType(ItemBigType type)
    {
        return PlayerSelf.Instance.mBackPack.GetAllPropsByType(type);
    }

    public static void ChangeScene(int sceneId, string targetSceneName, string tempSceneName = "Loading")
    {
        // Set before the load, because the Loading component reads these fields in its Start.
        Loading.NextLevelName = targetSceneName;
        Loading.SceneId = sceneId;

        // tempSceneName defaults to "Loading".
        Application.LoadLevel(tempSceneName);
    }

    public static List<Item> GetItemsByString(string propsStr)
    {
        List<Item> itemList = new List<Item>();
        if (propsStr == null || propsStr.Length <= 0)
            return itemList;
        // Example: "1001,2;1002,1;" gives props 1001 ×2 and 1002 ×1. The trailing empty piece,
        // pieces with fewer than two numbers, unparsable numbers and unknown prop ids are all
        // skipped, and any parts after the second are ignored.
        string[] singleItems = propsStr.Split(';');
        foreach (string singleItem in singleItems)
        {
            string[] pair = singleItem.Split(',');

            int id = 0;
            // The default of 1 is overwritten by TryParse and only used when both numbers parse.
            int number = 1;

            if (pair != null && pair.Length >= 2 &&
                int.TryParse(pair[0], out id) &&
                int.TryParse(pair[1], out number))
            {
                DataProps prop = DataCache.GetPropsById(id);
                if (prop != null)
                {
                    Item item = new Item(prop);
                    item.Number = number;

                    itemList.Add(item);
                }
            }
        }
        return itemList;
    }

    public static void Pause()
    {
        // A time scale of 0 makes Time.deltaTime 0, which stops deltaTime-driven timers such as
        // skill-chain cooldowns and link windows.
        Time.timeScale = 0;
    }

    public static void Resume()
    {
        Time.timeScale = 1;
    }
}
