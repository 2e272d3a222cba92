// Stand-in for the TalkingData analytics SDK (a service, not rebuilt): records and logs what it is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum TalkingDataAccountType { ANONYMOUS = 0 }

public class TalkingDataOrder
{
    public string OrderId { get; private set; }
    public int Amount { get; private set; }
    public string CurrencyType { get; private set; }
    public readonly List<string> Items = new List<string>();

    public static TalkingDataOrder CreateOrder(string orderId, int amount, string currencyType) =>
        new TalkingDataOrder { OrderId = orderId, Amount = amount, CurrencyType = currencyType };

    public TalkingDataOrder AddItem(string itemId, string category, string name, int unitPrice, int amount)
    {
        Items.Add(itemId + ":" + category + ":" + name + ":" + unitPrice + "x" + amount);
        return this;
    }

    public override string ToString() => OrderId + " " + Amount + " " + CurrencyType + " [" + string.Join(";", Items) + "]";
}

public static class TalkingDataPlugin
{
    /// <summary>Everything sent, one line per call.</summary>
    public static readonly List<string> Sent = new List<string>();

    /// <summary>
    /// Only adds the line to Sent and logs it; the TalkingData SDK sends these calls to its
    /// analytics service.
    /// </summary>
    static void Record(string line)
    {
        Sent.Add(line);
        Debug.Log("[TalkingData] " + line);
    }

    public static void SessionStarted(string appId, string channelId) => Record("SessionStarted " + appId + " " + channelId);
    public static void OnRegister(string accountId, TalkingDataAccountType type, string name) => Record("OnRegister " + accountId + " " + type + " " + name);
    public static void TrackEventWithParameters(string eventId, string label, Dictionary<string, object> parameters) =>
        Record("Event " + eventId + " " + label + " " + string.Join(",", parameters.Select(kv => kv.Key + "=" + kv.Value)));
    public static void OnPlaceOrder(string accountId, TalkingDataOrder order) => Record("OnPlaceOrder " + accountId + " " + order);
    public static void OnOrderPaySucc(string accountId, string payType, TalkingDataOrder order) => Record("OnOrderPaySucc " + accountId + " " + payType + " " + order);
}
