/*
 * Inspector settings for one spawn point; level defaults to 1.
 */
using UnityEngine;

/// <summary>
/// 怪物刷怪点
/// </summary>
[System.Serializable]
public class EnemyGroup : MonoBehaviour
{
	public int enemyId;
	public int enemyNum;
	public float randomRange;
    public int level = 1;
}
