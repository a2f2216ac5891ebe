//Auto Generate by ExcelPraser
public class DataMonster
{
    public int id;
    public string name;
    public int level;
    public float range;
    public int hp;
    public int attack;
    public int defense;
    /// <summary>
    /// crit is a double, while range, movespeed and the rate fields are floats.
    /// </summary>
    public double crit;
    public int tough;
    public float movespeed;
    /// <summary>
    /// The five skill ids and the five rate fields share the suffixes 1 to 5.
    /// </summary>
    public int skill1;
    public int skill2;
    public int skill3;
    public int skill4;
    public int skill5;
    public int killExp;
    public string model;
    public string death;
    public string debut;
    public float thinkInterval;
    public float floatRange;
    public float rate1;
    public float rate2;
    public float rate3;
    public float rate4;
    public float rate5;
    public float attackCD;
}
