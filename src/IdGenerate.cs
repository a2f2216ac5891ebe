/// <summary>
/// Singleton counter. MakeNewId increments before returning, so ids start at 1 after creation or
/// Reset: 1, 2, 3.
/// </summary>
public class IdGenerate {
   static IdGenerate instance = null;
   public static IdGenerate Instance{
		 get{
		   if(null == instance)
		   {
		     instance = new IdGenerate();
		   }
		   return instance;
		 }
	}

	int curId;
	public int MakeNewId(){
		++curId;
		return curId;
	}

	public void Reset(){
		curId = 0;
	}
}
