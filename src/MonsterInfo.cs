/*
 * Plain data for one monster, plus a group listing one wave's monsters. mMonstersList starts
 * empty, never null.
 */
using System.Collections.Generic;

public class MonsterInfo
{
    public int mMonsterId = 0;            //怪物ID
    public int mGoldKilled = 0;           //击杀怪物掉落砖石
    public string mDrops;                 //怪物掉落物品,以"0;10,20,3;798,1;10,1;"形式掉落
    public int mHpLines;                  //Boss血条数量 
    public bool mIsBoss = false;          //判断是否BOSS
    public float scale;
}

public class MonsterGroup
{
    public int mGroupId = 0;                   //怪物组ID

    public List<MonsterInfo> mMonstersList = new List<MonsterInfo>();   //一波怪物的信息
}
