/// <summary>
/// Plain class, not a MonoBehaviour, that declares empty private Start and Update methods.
/// </summary>
public class FormulaUtility
{
	void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
