/// <summary>
/// Named payloads for messages. The parameterless constructor names an instance after its runtime
/// type, so a new PositionData is named "PositionData"; FSMEnterData names itself the same way in
/// mName.
/// </summary>
public class AdditionData
{
	public string name;
	public object data;
	
	public AdditionData()
	{
		name = this.GetType().FullName;
	}
	
	public AdditionData(string aName)
    {
        name = aName;
        data = null;
    }

    public AdditionData(string aName, object aData)
    {
        name = aName;
        data = aData;
    }
}

public class PositionData : AdditionData
{
	public float posX;
	public float posY;
	
	public PositionData()
	{
		
	}
}

public class FSMEnterData
{
	public string mName;
	public FSMEnterData()
	{
		mName = this.GetType().FullName;
	}
}
