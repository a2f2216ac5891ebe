//Auto Generate by ExcelPraser
public class DataEquip
{
    public int id;
    public string name;
    public int partType;
    public int level;
    public int levelMax;
    public int quality;
    public int hp;
    public int attakc;
    public int defense;
    /// <summary>
    /// crit is the only float stat here; hp, attakc and defense are ints, so only crit keeps
    /// fractions.
    /// </summary>
    public float crit;
    public int expneed;
    public int goldneed;
    public int canJinjie;
    public int xxx;
    public int yyy;
    public int zzz;
    public int upto;
    public string icon;
    public int nextId;
    public string des;
}
