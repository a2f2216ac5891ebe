//Auto Generate by ExcelPraser
public class DataSkillChain
{
    public int ID;
    /// <summary>
    /// skill01 to skill06 share their suffixes with skillAuto1 to skillAuto6, so each id has a
    /// matching flag.
    /// </summary>
    public int skill01;
    public int skill02;
    public int skill03;
    public int skill04;
    public int skill05;
    public int skill06;
    /// <summary>
    /// cd and needGold are doubles, while skillAtk and levelAtk are floats.
    /// </summary>
    public double cd;
    public string name;
    public string icon;
    public bool auto;
    public bool normalAttack;
    public int level;
    public float skillAtk;
    public float levelAtk;
    public double needGold;
    public bool skillAuto1;
    public bool skillAuto2;
    public bool skillAuto3;
    public bool skillAuto4;
    public bool skillAuto5;
    public bool skillAuto6;
    public bool ingoreNoCD;//spec
}
