/*
 * Static helpers for paths under the persistent data folder, a coroutine that copies a
 * StreamingAssets file there, and two integer stamps of local date and time.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;

public  class Tools {

    public  Tools() {
    }

    /// <summary>
    /// 跨平台获取路径
    /// 读取可写目录
    /// </summary>
    public static string getPersistentFilePath(string filename,bool isWWW = true)
    {
        string path = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.persistentDataPath + "/" + filename;
        }
        else {
            path = Application.persistentDataPath + "/" + filename;
        }
        return path;
    }

    /// <summary>
    /// 读取 streamAsset，并且复制到persenttdata
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static IEnumerator loadFile(string file)
    {

        string sPath;
        if (Application.platform == RuntimePlatform.Android)
        {
            sPath = Application.streamingAssetsPath + "/" + file;
        }
        else {
            sPath = "file://" + Application.streamingAssetsPath + "/" + file;
        }
        WWW  www = new WWW(sPath);
        yield return www;

        // Overwrites any existing copy. A subfolder named in file must already exist, or
        // StreamWriter throws.
        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + file, false);
        sw.Write(www.text);
        sw.Close();
    }

    /// <summary>
    /// 获得今年第几天的日期
    /// </summary>
    public static int getXYDate() {
        DateTime now = System.DateTime.Now;
        // Year times 1000 plus day of year, so day 32 gives year*1000+32.
        int date = (now.Year*1000+now.DayOfYear);
        return date;
    }
    /// <summary>
    /// 获得今年第几分钟
    /// </summary>
    public static int getXYMinute()
    {
        DateTime now = System.DateTime.Now;
        // Minutes since the start of the local year: day 2 at 01:30 gives 1440 + 90 = 1530.
        int minute = (now.DayOfYear-1)*(24)*60 + ((now.Hour) * 60 + now.Minute);
        return  minute;
    }
}
