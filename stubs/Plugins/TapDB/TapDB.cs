// Stand-in for the TapDB analytics SDK's Unity class: it sends nothing anywhere; each call is kept
// in Calls and logged, so the player and tests can see what the tracker reported.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TapDB
{
    /// <summary>The calls made, in order, as "method(arg, ...)".</summary>
    public static readonly List<string> Calls = new List<string>();

    static void Record(string method, params object[] args)
    {
        string call = method + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
        Calls.Add(call);
        Debug.Log("[TapDB] " + call);
    }

    public static void onStart(string appId, string channel, string version, bool isDebug) { Record("onStart", appId, channel, version, isDebug); }

    public static void onStop() { Record("onStop"); }

    public static void setUser(string userId, TGTUserType userType, TGTUserSex userSex, int userAge, string userName) { Record("setUser", userId, userType, userSex, userAge, userName); }

    public static void setServer(string server) { Record("setServer", server); }

    public static void onChargeRequest(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment) { Record("onChargeRequest", orderId, product, amount, currencyType, virtualCurrencyAmount, payment); }

    public static void onChargeSuccess(string orderId) { Record("onChargeSuccess", orderId); }

    public static void onChargeFail(string orderId, string reason) { Record("onChargeFail", orderId, reason); }

    public static void onChargeOnlySuccess(string orderId, string product, int amount, string currencyType, int virtualCurrencyAmount, string payment) { Record("onChargeOnlySuccess", orderId, product, amount, currencyType, virtualCurrencyAmount, payment); }
}
