/*
 * Holds the current game mode and the role manager, and switches modes by scene id. Lobby, trial
 * battle or normal battle is chosen from the dungeon data. Every frame it drives the time freeze,
 * the mode and, when the mode has a scene, the roles. Exit saves the player's data.
 */
using UnityEngine;

public class Client  {
    public GameMode mCurrentGameMode;
    /// <summary>
    /// True only after entering a dungeon whose data has shiwan set. Entering any other dungeon
    /// clears it; entering the lobby leaves it unchanged.
    /// </summary>
    private bool mLastInShiWanMode;
    private bool mLastShiWanFromJiuGuan;
    /// <summary>
    /// Ids are reset before the role manager is created, so new ids start from a fresh counter.
    /// </summary>
    public Client() {
        IdGenerate.Instance.Reset();        
        mRoleManager = new RoleManager();
        // 功能表和技能开启单件初始化
        FunctionManager.Instance.Init();
        SkillOpenManager.Instance.Init();
        mLastInShiWanMode = false;
    }

    public RoleManager mRoleManager { get; private set; }    
    public bool LastInShiWanMode { get { return mLastInShiWanMode; } }
    public bool LastShiWanFromJiuGuan { get { return mLastShiWanFromJiuGuan; } set { mLastShiWanFromJiuGuan = value; } }

    /// <summary>
    /// The old mode is released before it is replaced. A null newMode simply clears the current
    /// one.
    /// </summary>
    public void GameModeChange(GameMode newMode)
    {
        if (mCurrentGameMode != null)
        {
            mCurrentGameMode.Release();
        }        
        mCurrentGameMode = newMode;
    }

    public void EnterGameScene(int id)
    {
        // Id -1 always enters the lobby and needs no dungeon data.
        if (id == -1) // 登陆场景
        {
            GameModeChange(new LobbyMode(id));
        }        
        else
        {
            mLastInShiWanMode = false;
            // 根据副本类型进入副本或试玩副本
            DataFuben fuben = DataCache.GetFubenById(id);
            if (fuben != null)
            {
                if (fuben.shiwan)
                {
                    GameModeChange(new BattleSWMode(id));
                    mLastInShiWanMode = true;
                }
                else
                {
                    GameModeChange(new BattleMode(id));
                }
            }
            else
            {
                Debug.LogError(id + " scene is not exist");
                // An unknown id returns before Init, so the current mode stays as it was.
                return;
            }            
        }       

        if (mCurrentGameMode != null)
        {            
            // Init runs only after the switch, on the newly set mode.
            mCurrentGameMode.Init();
        }        
    }

    /// <summary>
    /// Runs the time freeze first, then the mode's logic. Roles are updated only when the mode has
    /// a scene, so the lobby updates no roles.
    /// </summary>
    public void Update()
    {
        if (TimeFrozen.Instance != null)
        {
            TimeFrozen.Instance.OnUpdate();
        }
        if (mCurrentGameMode != null)
        {
            // 逻辑更新
            mCurrentGameMode.Update(); 
            GameScene gs = mCurrentGameMode.GetGameScene();
            if (gs != null)
            {
                // 战斗逻辑更新
                mRoleManager.Update();
            }
        }        
    }

    // 逻辑更新后，位置同步到unity
    public void LateUpdate()
    {
        if (mCurrentGameMode != null)
        {
            mCurrentGameMode.LateUpdate();

            // 逻辑更新
            GameScene gs = mCurrentGameMode.GetGameScene();
            if (gs != null)
            {
                // 战斗逻辑更新
                mRoleManager.LateUpdate();
            }
        }        
    }

    // 加载场景后回调
    public void OnLevelWasLoaded(int level)
    {
        if (mCurrentGameMode != null && mCurrentGameMode.GetGameScene() != null)
        {
            mCurrentGameMode.GetGameScene().OnLevelWasLoaded(level);
        }
    }

    /// <summary>
    /// Saves player data on exit.
    /// </summary>
    public void Exit()
    {
        Debug.Log("Save before exit");
        PlayerSelf.Instance.Save();
    }
}
