/*
 * One spawn wave, holding its spawn-point groups in an inspector list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 刷怪波数
/// </summary>
[System.Serializable]
public class EnemyWave : MonoBehaviour
{
	public List<EnemyGroup> mGroups;
}
