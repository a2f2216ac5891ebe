//Auto Generate by ExcelPraser
public class DataCharging
{
    public int id;
    public int ChargingID;
    public string NameCN;
    public string NameEN;
    public int price;
    public string contents;
    /// <summary>
    /// rewardId and rewardNum are held as strings, unlike the int rewardType.
    /// </summary>
    public string rewardId;
    public string rewardNum;
    public int rewardType;
}
