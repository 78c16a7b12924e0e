// Stand-in for the iOS store kit and WeChat pay: nothing is bought; a purchase event fires only when a test dispatches it.
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

public class CEvent
{
    public string name;
    public object data;
    public CEvent(string name, object data) { this.name = name; this.data = data; }
}

public class IOSStoreKitResponse
{
    public string productIdentifier, receipt;
}

public class IOSStoreKitVerificationResponse { }

/// <summary>
/// Keeps the product ids and the listeners by event name. loadStore answers
/// "store_kit_initialized"; dispatch is how a test fires any other event ("product_bought" with an
/// IOSStoreKitResponse).
/// </summary>
public class IOSInAppPurchaseManager
{
    public static readonly IOSInAppPurchaseManager instance = new IOSInAppPurchaseManager();
    public readonly List<string> productIds = new List<string>();
    readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public void addProductId(string id) { productIds.Add(id); }
    public void addEventListener(string eventName, EventHandlerFunction f) { Listeners(eventName).Add(f); }
    public void addEventListener(string eventName, DataEventHandlerFunction f) { Listeners(eventName).Add(f); }
    public void removeEventListener(string eventName, EventHandlerFunction f) { Listeners(eventName).Remove(f); }
    public void loadStore() { dispatch("store_kit_initialized", null); }

    public void dispatch(string eventName, object data)
    {
        foreach (Delegate f in Listeners(eventName).ToArray())
        {
            if (f is DataEventHandlerFunction d) d(new CEvent(eventName, data));
            else ((EventHandlerFunction)f)();
        }
    }

    List<Delegate> Listeners(string eventName)
    {
        if (!listeners.TryGetValue(eventName, out List<Delegate> list)) listeners[eventName] = list = new List<Delegate>();
        return list;
    }
}

/// <summary>The store's product ids: "product" and the product's number.</summary>
public class iOSSystemManager
{
    public static readonly iOSSystemManager instance = new iOSSystemManager();
    public string GetProductId(int id) { return "product" + id; }
}

public static class WechatManager
{
    public static void WXPay(int price, string productId, string description) { Debug.Log("WXPay " + productId + " " + price + " (unpaid)"); }
}
