/*
 * Inspector-driven test helper for adding gold, diamonds or experience. A non-zero value entered
 * in a field is applied once through GameBrain on the next frame. One instance survives scene
 * loads, and later copies destroy themselves in Awake.
 */
using UnityEngine;


public class ResTestMode : MonoBehaviour
{
    private static ResTestMode instance;
    public static ResTestMode Instance
    {
        get
        {
            return instance;
        }
    }

    public int GoldAdd;
    public int DiamondAdd;
    public int ExpAdd;

	// Use this for initialization
    void Awake()
    {
        if (instance != null && instance != this)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        GameObject.DontDestroyOnLoad(gameObject);
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (GoldAdd != 0)
        {
            GameBrain.Instance.AddGold(GoldAdd);
            // Resetting the field after applying it means each entered amount is added exactly
            // once.
            GoldAdd = 0;
        }
        if (DiamondAdd != 0)
        {
            GameBrain.Instance.AddDiamonds(DiamondAdd);
            DiamondAdd = 0;
        }
        if (ExpAdd != 0)
        {
            GameBrain.Instance.AddExpToCur(ExpAdd);
            ExpAdd = 0;
        }
    }
}
