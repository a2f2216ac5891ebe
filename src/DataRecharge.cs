//Auto Generate by ExcelPraser
public class DataRecharge
{
    public int id;
    public int coinNum;
    public int coinType;
    public int price;
    /// <summary>
    /// icon is an int here, unlike the string icons of other tables.
    /// </summary>
    public int icon;
}
