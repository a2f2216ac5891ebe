/// <summary>
/// Holds three private values that no shown member reads or writes.
/// </summary>
public class RoleCalcData
{
    private int mHp;
    private int mMp;
    private float lUpPoint;
}
