//Auto Generate by ExcelPraser
public class DataSound
{
    /// <summary>
    /// id is a string key here, unlike the int ids of the other tables.
    /// </summary>
    public string id;
    public string name;
    public float volume;
}
