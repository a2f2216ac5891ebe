using UnityEngine;
using System.Collections.Generic;

public class DebugUtility
{
    private static Dictionary<string, int> gt;

    public static void Log(string msg, string flag = "")
    {
        // Each flag sets its own gate, and an empty or unknown flag leaves the gate false. A
        // message prints only when the gate is true.
        bool fff = false;
        switch (flag)
        {
            case "BoxTrigger":
                fff = false;
                break;

            case "RoleStateChange":
                fff = false;
                break;

            case "Damage":
                fff = false;
                break;

            case "BackPack":
                fff = false;
                break;

            case "UI":
                fff = false;
                break;

            case "Role":
                fff = false;
                break;

            case "LevelLoad":
                fff = false;
                break;
            case "Scene":
                fff = false;
                break;
        }

        if (fff)
            Debug.Log(msg);
    }
}
