//Auto Generate by ExcelPraser
public class DataSign
{
    /// <summary>
    /// One reward row: gold and diamonds as ints, plus gain as text.
    /// </summary>
    public int fate;
    public int gainGold;
    public int gainDiamond;
    public string gain;
}
