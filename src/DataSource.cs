using UnityEngine;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// Reads the data files copied to the persistent folder. Each file is a JSON object that maps a
/// table's path to the table's rows; vfMap maps each path to the text of its rows.
/// </summary>
public class DataSource
{
    public static Dictionary<string, string> vfMap = new Dictionary<string, string>();

    public static void InitDataSource()
    {
        vfMap.Clear();
        foreach (string file in new string[] { "res.db", "res1.db" })
        {
            string path = Application.persistentDataPath + "/" + file;
            if (!File.Exists(path) || File.ReadAllText(path).Trim().Length == 0)
                continue;
            foreach (JProperty table in JObject.Parse(File.ReadAllText(path)).Properties())
                vfMap[table.Name] = table.Value.ToString();
        }
    }
}
