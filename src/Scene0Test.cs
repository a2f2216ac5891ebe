/*
 * Copies each listed database file from streaming assets into persistent storage with WWW, one
 * coroutine per file. Once every copy has finished, it initialises DataSource, loads each of its
 * entries into DataCache under a short name, preloads resources, prepares local and player data,
 * and changes to the lobby scene after one second. Pressing M logs the transform t and starts a
 * camera delay at its position.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class Scene0Test : MonoBehaviour {
    public TextAsset[] mDataText;
	string[] fileName = new string[] {"res.db","res1.db"}; 
    private int loadFileNum;
    public Transform t;
    bool isDebugMode = true;
    void Awake()
    {
        for (int i = 0; i < fileName.Length; i++)
        {
            string filePath;
            if (Application.platform == RuntimePlatform.Android)
			{
				filePath = Application.streamingAssetsPath + "/" + fileName[i];
			}
			else
			{
				filePath ="file://" + Application.streamingAssetsPath + "/" + fileName[i];
			}
            // While isDebugMode is true this skip never happens, so every file is copied.
            if (!isDebugMode && File.Exists(filePath))
            {
                continue;
            }
            StartCoroutine(BeginLoader(filePath, fileName[i]));
        }
    }

    IEnumerator BeginLoader(string filePath,string file)
	{
        WWW www = new WWW(filePath);
        yield return www;
        // FileMode.Create overwrites any earlier copy.
        FileStream stream = new FileStream(Application.persistentDataPath + "/" + file, FileMode.Create);
        stream.Write(www.bytes, 0, www.bytes.Length);
        if (www.isDone)
        {
            loadFileNum++;
        }
        stream.Close();
        // Each finished copy adds one, and only the coroutine that brings the count to
        // fileName.Length runs the setup, so it runs once.
        if (loadFileNum == fileName.Length)
        {
            DataSource.InitDataSource();
            foreach (var pair in DataSource.vfMap)
            {
                string[] pathParts = pair.Key.Split('/');
                // The cache name is the last path segment up to its first dot, for example
                // a/b/skill.db gives skill.
                DataCache.LoadData(pathParts[pathParts.Length - 1].Split('.')[0], pair.Value);
                
            }
            DataCache.PreLoadRes();

            LocalData.getInstance();
            PlayerSelf.Instance.Init();
            StartCoroutine(JumpToNewScene(1));
		}
	}


	IEnumerator JumpToNewScene(float time)
	{
		yield return new WaitForSeconds(time);
        ToolUtility.ChangeScene(-1, Global.LobbyScene, Global.LoadingScene);
	}

    void Update()
    {
        if(Input.GetKeyDown (KeyCode.M))
        {
            Debug.Log(t.position);
            CameraDelay.Instance.OpenCameraDelay(0.8f,1.5f,t.position);
        }
    }
}
