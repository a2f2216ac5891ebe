/// <summary>
/// Holds a z position, a group id and an enable flag as plain data.
/// </summary>
public class MonsterTrigger
{
	public float posZ;
	public int groupId;
	public bool enable;
    public MonsterTrigger()
    {
    }
}
