// Stand-in for the Java side of the phone's channel SDK (the game activity's static invokeJava). As the Java side does,
// it answers each call by sending "<name>_cb" with its result to the game object that holds ObvaVikSDK (UnitySendMessage);
// the answer is sent at once, inside the call. Login succeeds, the operator is "cm", the gift switches are on, the TalkingData
// channel id is a setting, exitGame quits the application, and pay answers as AndroidBilling says (unpaid unless a test
// says otherwise).
using System;
using UnityEngine;

public static class AndroidChannelSdk
{
    // The object UnitySendMessage addresses: the start scene's root object carrying ObvaVikSDK.
    public static string receiver = "ObvaVikSDK";

    // The TalkingData channel id: TD_CHANNEL_ID from the environment, else the default that TDController also names.
    public static string channelId = Environment.GetEnvironmentVariable("TD_CHANNEL_ID") is string id && id != "" ? id : "888000";

    public static void invokeJava(string name, string arg)
    {
        switch (name)
        {
            case "getTDChannelID": Send(name + "_cb", channelId); break;
            case "login": Send(name + "_cb", "true"); break;
            case "getMobileOperator": Send(name + "_cb", "cm"); break;
            case "getVersionName": Send(name + "_cb", "1.1"); break;
            case "getTelShow":
            case "getBuffShow":
            case "getEquipShow":
            case "getJuexingShow":
            case "getDiamondShow": Send(name + "_cb", "true"); break;
            case "getTipType": Send(name + "_cb", "0"); break;
            case "pay": Send(AndroidBilling.answerPaid ? "paySuccess" : "payFailed", arg); break;
            case "exitGame": Application.Quit(); break;
            default: throw new InvalidOperationException("the channel SDK has no call " + name);
        }
    }

    // The activity's storage folders; the phone stand-in has one, the game's persistent folder.
    internal static string CallActivity(string method)
    {
        if (method == "getInternalPath" || method == "getExternalPath") return Application.persistentDataPath;
        throw new InvalidOperationException("the activity has no method " + method);
    }

    static void Send(string method, string arg)
    {
        GameObject go = GameObject.Find(receiver);
        if (go == null) Debug.Log("SendMessage: object " + receiver + " not found!");
        else go.SendMessage(method, arg);
    }
}
