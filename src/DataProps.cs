//Auto Generate by ExcelPraser
public class DataProps
{
    public int id;
    public string name;
    public int type;
    public int numMax;
    public int uselevel;
    public int quality;
    public int gainExp;
    /// <summary>
    /// gain is a string, while gainExp, gainGold and gainDiamond are ints.
    /// </summary>
    public string gain;//spec
    public int gainGold;
    public int gainDiamond;
    public int buffId;
    public float useCd;
    public string icon;
    public int price;
    /// <summary>
    /// sell, use and situation are plain true/false flags.
    /// </summary>
    public bool sell;
    public bool use;
    public bool situation;
    public string sorce;
    public string describe;
}
