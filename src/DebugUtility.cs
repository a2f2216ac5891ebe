/*
 * Filters debug messages by flag before printing. A message reaches Debug.Log only when the switch
 * sets show to true for its flag. Each listed flag sets it to false, and unlisted flags keep the
 * initial false.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugUtility
{
    private static Dictionary<string, int> gt;

    public static void Log(string msg, string flag = "")
    {
        bool show = false;
        switch (flag)
        {
            case "BoxTrigger":
                show = false;
                break;

            case "RoleStateChange":
                show = false;
                break;

            case "Damage":
                show = false;
                break;

            case "BackPack":
                show = false;
                break;

            case "UI":
                show = false;
                break;

            case "Role":
                show = false;
                break;

            case "LevelLoad":
                show = false;
                break;
            case "Scene":
                show = false;
                break;
        }

        if (show)
            Debug.Log(msg);
    }
}
