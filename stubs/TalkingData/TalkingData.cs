// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAItem, TDGAMission, TDGAVirtualCurrency,
// in the global namespace as the SDK's are), with the calls TDController makes. Nothing goes over the network: each call
// is recorded, in order, in TalkingDataGA.Sent as the call's name and its arguments.
using System.Collections.Generic;

public static class TalkingDataGA
{
    public static readonly List<(string call, object[] args)> Sent = new List<(string call, object[] args)>();

    internal static void Record(string call, params object[] args) { Sent.Add((call, args)); }

    public static void OnStart(string appId, string channelId) { Record("TalkingDataGA.OnStart", appId, channelId); }
    public static void OnEnd() { Record("TalkingDataGA.OnEnd"); }
    /// <summary>
    /// Gives a fixed string in this stub, where the SDK returns an id for the device it runs on.
    /// </summary>
    public static string GetDeviceId() { return "device"; }
    public static void OnEvent(string eventId, Dictionary<string, object> parameters)
    {
        Record("TalkingDataGA.OnEvent", eventId, parameters == null ? null : new Dictionary<string, object>(parameters));
    }
}

public class TDGAAccount
{
    readonly string accountId;

    TDGAAccount(string accountId) { this.accountId = accountId; }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("TDGAAccount.SetAccount", accountId);
        return new TDGAAccount(accountId);
    }

    public void SetLevel(int level) { TalkingDataGA.Record("TDGAAccount.SetLevel", accountId, level); }
}

public static class TDGAItem
{
    public static void OnUse(string item, int number) { TalkingDataGA.Record("TDGAItem.OnUse", item, number); }
    public static void OnPurchase(string item, int number, float priceInVirtualCurrency)
    {
        TalkingDataGA.Record("TDGAItem.OnPurchase", item, number, priceInVirtualCurrency);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Record("TDGAMission.OnBegin", missionId); }
    public static void OnCompleted(string missionId) { TalkingDataGA.Record("TDGAMission.OnCompleted", missionId); }
    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Record("TDGAMission.OnFailed", missionId, cause); }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string item, float amount, string currency, float virtualAmount, string paymentType)
    {
        TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeRequest", orderId, item, amount, currency, virtualAmount, paymentType);
    }
    public static void OnChargeSuccess(string orderId) { TalkingDataGA.Record("TDGAVirtualCurrency.OnChargeSuccess", orderId); }
    public static void OnReward(double amount, string reason) { TalkingDataGA.Record("TDGAVirtualCurrency.OnReward", amount, reason); }
}
