/// <summary>
/// Lazily created singleton: Instance builds the object on first read and returns that same object
/// afterwards.
/// </summary>
public class BaseDataManager
{
    #region instance
    static BaseDataManager instance;
    public static BaseDataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BaseDataManager();
            }
            return instance;
        }
    }
    #endregion
}
