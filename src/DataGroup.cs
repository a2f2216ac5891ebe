//Auto Generate by ExcelPraser
public class DataGroup
{
    /// <summary>
    /// mosters_Id and moster_Id are separate columns differing by one letter.
    /// </summary>
    public int mosters_Id;
    public int moster_Id;
    public int gold_1;
    public string props_1;//spec
    public int boss;
    public int hpNum;
    public float scale;
}
