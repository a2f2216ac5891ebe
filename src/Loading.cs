/*
 * Runs the intermediate loading scene. Start resets the progress bar and the time scales, tells
 * the client which scene to enter, and begins loading NextLevelName asynchronously with activation
 * held back. Update fills the bar over TotalTime seconds and, once that time has passed, allows
 * activation, so the switch never happens sooner than two seconds, even if loading finishes early.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private const float TotalTime = 2f;     //整个进度条加载时间
    private const float ValueMax = 100.0f;     //进度条的最大进度
    /// <summary>
    /// Bar units per second: 100 / 2 = 50.
    /// </summary>
    private const float ValueStep = ValueMax / TotalTime;

    /// <summary>
    /// Static, so ToolUtility.ChangeScene can set both fields before this scene loads.
    /// </summary>
    public static string NextLevelName;
    public static int SceneId;

    public Image rollImage;
    public ProgressWithGradient mProgress;
    private float mEllapsed;
    private AsyncOperation async = null; 

	void Start () 
	{
        mProgress.SetRange(0, (int)ValueMax);
        mProgress.SetValue(0);
        mEllapsed = 0;

        GameSystem.Instance.mClient.EnterGameScene(SceneId);

        StopAllCoroutines();

        Global.TimeScale = 1;
        // Resets the time scale so a game paused earlier does not stall the bar, which advances
        // with Time.deltaTime.
        Time.timeScale = 1;

        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForEndOfFrame();

        Debug.Log("Try to jump to " + NextLevelName);
        async = Application.LoadLevelAsync(NextLevelName);

        //禁止加载完后自动转场
        async.allowSceneActivation = false;

        yield return async;
    }

    void Update () 
	{
        mEllapsed += Time.deltaTime;

        // Example: after 1.5 s the value is 75; after 2 s it keeps growing past ValueMax.
        int value = (int)(mEllapsed * ValueStep);
        mProgress.SetValue(value);

        //加载超时, 直接转场
        if (mEllapsed > TotalTime)
        {
            if (async != null)
            {
                // While this flag is false, Unity holds the finished load short of activation;
                // setting it to true lets the switch happen.
                async.allowSceneActivation = true;
            }
        }
    }
}
