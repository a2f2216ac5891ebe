//Auto Generate by ExcelPraser
public class DataMall
{
    /// <summary>
    /// Global's mall id constants (4, 7, 10) are ids of rows of this kind.
    /// </summary>
    public int id;//spec
    public int eid;//spec
    public string name;
    public int count;
    public int price;
    public int coinType;
}
