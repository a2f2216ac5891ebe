//Auto Generate by ExcelPraser
public class DataBuff
{
    public int id;
    /// <summary>
    /// cd and the three add fields are floats, so fractional values are kept; noCd and wudi are
    /// plain flags.
    /// </summary>
    public float cd;
    public bool noCd;
    public bool wudi;
    public float addAttr;
    public float addAttack;
    public float addDefense;
    public string icon;
    public string effect;
    public int buffType;//spec
    public string tipIcon;//spec
}
