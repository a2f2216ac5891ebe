//Auto Generate by ExcelPraser
public class DataFuben
{
    public int id;
    public string name;
    public string icon;
    public string model;
    public string des;
    public string dropItems;//spec
    public int time;
    public int power;
    /// <summary>
    /// The five pos and group int pairs share the suffixes 1 to 5, and each pos goes with the group
    /// of the same number.
    /// </summary>
    public int pos1;
    public int group1;
    public int pos2;
    public int group2;
    public int pos3;
    public int group3;
    public int pos4;
    public int group4;
    public int pos5;
    public int group5;
    public string bgm;
    public int effect;
    public int firstBlood;
    public int nextId;
    public int chapter;
    public int degree;
    public bool shiwan;
}
