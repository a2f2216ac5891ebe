/*
 * Scene component that holds a map's section list, its bound, ground, effect and birth-point
 * transforms, and its background mover, and exposes them through getters.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地图信息
/// </summary>
public class MapConfig : MonoBehaviour
{
	//一个地图分为多少个大关,比如副本大关，或者主线大关
	public List<EnemyInSection> mSections;

    public Transform[] mBounds;
    public Transform mGroundTr;
    public Transform mEffectTr;
    public Transform mBornPoint;

    public BgMove bgmove;

    public float GetCurLeftBoundZ(int secIndex)
    {
        // Returns 0 for every section; secIndex is not read.
        return 0;
    }

    public float GetCurRightBoundZ(int secIndex)
    {
        // Uses the world z of mBounds[1], so mBounds needs at least two entries.
        return mBounds[1].position.z;
    }

    public float GetBornPointZ()
    {
        // Reads local z, unlike the right bound, which reads world z.
        return mBornPoint.localPosition.z;
    }

	//---------------------
	//各种接口
	public Transform GetGround()
	{
		return mGroundTr;
	}

    public Transform GetEffectLayer()
    {
        return mEffectTr;
    }
	
	public int GetSectionCount()
	{
		return mSections.Count;
	}
}
