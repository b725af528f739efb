// Not part of any plug-in: the base of the ad stand-ins' events objects. Each ad of the Google
// Mobile Ads and InMobi stand-ins owns one object named after its kind (e.g. "AdMobInterstitialAd");
// the ad networks' callbacks are raised only when the player or a test sends a method to it.
using System;
using System.Reflection;
using UnityEngine;

public abstract class AdEventsObject : MonoBehaviour
{
    object ad;

    /// <summary>Set by the network's load event, cleared when the ad is shown.</summary>
    internal bool loaded;

    /// <summary>A newer ad of the same kind takes the name over, so the player drives the latest one.</summary>
    internal static T Create<T>(string name, object ad) where T : AdEventsObject
    {
        var old = GameObject.Find(name);
        if (old != null)
            Destroy(old);
        var go = new GameObject(name);
        DontDestroyOnLoad(go);
        var events = go.AddComponent<T>();
        events.ad = ad;
        return events;
    }

    protected abstract string LoadEvent { get; }

    protected abstract EventArgs Args(string eventName, string arg);

    internal void Show(string what)
    {
        Debug.Log("[" + name + "] show " + what);
        loaded = false;
    }

    /// <summary>Calls the handlers of the ad's event of that name, if it has one.</summary>
    protected void Raise(string eventName, string arg)
    {
        Debug.Log("[" + name + "] " + eventName + (string.IsNullOrEmpty(arg) ? "" : " " + arg));
        if (eventName == LoadEvent)
            loaded = true;
        for (var t = ad.GetType(); t != null; t = t.BaseType)
        {
            var field = t.GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            var handlers = field == null ? null : field.GetValue(ad) as Delegate;
            if (handlers != null)
                handlers.DynamicInvoke(ad, Args(eventName, arg));
        }
    }
}
