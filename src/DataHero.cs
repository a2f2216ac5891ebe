//Auto Generate by ExcelPraser
public class DataHero
{
    public int id;
    public string HeroName;
    public int HeroLevel;
    public int Exp;
    public int maxLevel;
    public int hp;
    public int attakc;
    public int defense;
    /// <summary>
    /// crit and critRatio are floats, while the other stats and ratios are ints.
    /// </summary>
    public float crit;
    public int tough;
    public float moveSpeed;
    public int hpRatio;
    public int attackRatio;
    public int defRatio;
    public float critRatio;
    public int toughRatio;
    public string model;
    public string modelIcon;
    /// <summary>
    /// Four equip slots, the same count as Global.PartnersEquipNum.
    /// </summary>
    public int equip_1;
    public int equip_2;
    public int equip_3;
    public int equip_4;
    /// <summary>
    /// Six skill ids, the same count as the skill01 to skill06 fields of DataSkillChain.
    /// </summary>
    public int skill_1;
    public int skill_2;
    public int skill_3;
    public int skill_4;
    public int skill_5;
    public int skill_6;
    public string death;
    public string describe;
    public int price;
    public string iconSmall;
    public bool juexing;//spec
    public string spurtAni;//spec
    public string spurtEffect1;//spec
    public string spurtEffect2;//spec
}
