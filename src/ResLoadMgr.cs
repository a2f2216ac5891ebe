using UnityEngine;

public class ResLoadMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Null until Awake runs. It then refers to the most recently awakened ResLoadMgr.
    /// </summary>
    static ResLoadMgr instance;
    public static ResLoadMgr Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void GetRolePrefab(string name)
    {
    }
}
