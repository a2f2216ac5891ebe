// 通知
public class Notification
{
	public string name;
	public object data;
	/// <summary>
	/// Names the notification after its runtime type, so a new DoubleClickData is named
	/// "DoubleClickData".
	/// </summary>
	public Notification()
	{
		name = this.GetType().FullName;
	}

    /// <summary>
    /// This constructor leaves data null; the next one sets both name and data.
    /// </summary>
    public Notification(string aName)
    {
        name = aName;
        data = null;
    }

    public Notification(string aName, object aData)
    {
        name = aName;
        data = aData;
    }
}

// 双击事件
public class DoubleClickData : Notification
{
    /// <summary>
    /// Subclasses add typed fields next to the inherited name and data.
    /// </summary>
    public string tName;
    public float posZ;
    public float posY;
    public float axisZ;
    public float axisY;
}

public class BaPingTouchData : Notification
{
    public float posZ;
    public float posY;
    public bool isDown;
}

public class TouchPositionData : Notification
{
    public string tName;
    public float posZ;
    public float posY;
}

public class JoystickEventData : Notification
{
    public string tName;
    public float axisZ;
    public float axisY;
}
