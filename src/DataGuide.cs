//Auto Generate by ExcelPraser
public class DataGuide
{
    public int id;
    public int trigger;
    public int needCompleteId;
    public int levelLimit;
    public int hasProps;
    public int actionType;
    /// <summary>
    /// focusId and endId are strings, while trigger and endTrigger are ints.
    /// </summary>
    public string focusId;
    public int endTrigger;
    public string endId;
	public bool mainIsOver;
}
