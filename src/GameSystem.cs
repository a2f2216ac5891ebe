/*
 * Lazily created singleton that sets the application's frame-rate and background options and owns
 * the Client. It forwards Update, LateUpdate and Exit to the Client. Start must run first, because
 * until it creates the Client the forwarding methods do nothing.
 */
using UnityEngine;


public class GameSystem
{
    public Client mClient{get;private set;}

    /// <summary>
    /// EngineFramework(目前是用挂载在EngineFramework的组件)管理            
    /// </summary>
    public EngineFramework mEngineFramework;


    private static GameSystem instance;
	public static GameSystem Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameSystem();
            }
            return instance;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Start()
    {
        SetHighFrameRate(true);
        SetRunInBackground(false);

        // Calling Start again keeps the existing Client instead of replacing it.
        if (mClient == null)
        {
            mClient = new Client();
        }
    }

    public void Update()
    {
        if (mClient != null)
        {
            mClient.Update();
        }
    }

    public void LateUpdate()
    {
        if (mClient != null)
        {
            mClient.LateUpdate();
        }
    }

    /// <summary>
    /// 帧数降低可以省电，降低发热量
    /// </summary>
    /// <param name="Enable"></param>
    public void SetHighFrameRate(bool Enable)
    {
        // Passing true gives 60 frames per second and false gives 45.
        Application.targetFrameRate = Enable ? 60 : 45;
    }

    /// <summary>
    /// 游戏在后台是否运行。如果“Run In the Background”的复选框被选中，返回“true”。大多数情况下应该是false，在播放音乐的情况下，有些情况需要选中。
    /// </summary>
    public void SetRunInBackground(bool Enable = false)
    {
        Application.runInBackground = Enable;
    }
    /// <summary>
    /// 应用退出后的处理工作
    /// </summary>
    public void Exit()
    {
        if (mClient != null)
        {
            mClient.Exit();
        }
    }

}
