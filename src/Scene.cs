/*
 * Scene data: Init loads the map prefab, places it under the game layer and keeps its MapConfig,
 * and the getters report sections, ground height and timing values.
 */
using UnityEngine;

public class Scene 
{
    public class Boundary
    {
        public Vector3 mPointLeft;
        public Vector3 mPointRight;
    }

    private int mSceneId;
    private int mSceneType;
    private float mTimeOut;
    public MapConfig mMapConfig { get; private set; }

    public int mCurSecIndex = 0;

    public float mGroundLineY = 0.5f;

    public Scene(int id)
    {
        mSceneId = id;
    }

    public void Init()
    {
        // If the prefab is missing, Init changes nothing and mMapConfig stays null, so
        // GetSectionCount would then throw.
        GameObject mapPrefab = Resources.Load("Perfabs/Maps/Map0") as GameObject;
        if (mapPrefab != null)
        {
            GameObject map = MonoBehaviour.Instantiate(mapPrefab);
            map.transform.parent = GameSystem.Instance.mClient.mCurrentGameMode.mGameScene.mGameLayer.transform;
            map.transform.localPosition = Vector3.zero;
            mMapConfig = map.GetComponent<MapConfig>();
            mCurSecIndex = 0;
        }
    }

    public int GetSectionCount()
    {
        return mMapConfig.GetSectionCount();
    }

    public float GetCurBornPointZ()
    {
        // Fixed at 0; the left and right bound getters below also return 0.
        return 0.0f;
    }

    public float GetCurLeftBoundZ()
    {
        return 0.0f;
    }

    public float GetCurRightBoundZ()
    {
        return 0.0f;
    }

    public float GetGroundHeight()
    {
        // 0.5 unless a caller changes mGroundLineY.
        return mGroundLineY;
    }

    public float TimeOut
    {
        get { return mTimeOut; }
        set { mTimeOut = value; }
    }

    public int SceneType
    {
        get { return mSceneType; }
        set {mSceneType = value; }
    }
}
