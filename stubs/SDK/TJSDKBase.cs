// Stand-in for the publisher's SDK (ads, billing, analytics, rating), which can't be had here.
// It only logs what it is asked. Billing always answers unpaid unless a test's own call sets
// PayResult; the rewarded ad is ready and reports it was watched unless a test clears IncentReady.
using System;
using UnityEngine;

public class TJSDKBase
{
    static TJSDKBase instance;

    public static TJSDKBase Instance
    {
        get
        {
            if (instance == null)
                instance = new TJSDKBase();
            return instance;
        }
    }

    /// <summary>What billing answers; only a test sets it.</summary>
    public bool PayResult;

    /// <summary>Whether a rewarded ad is ready; a test may clear it.</summary>
    public bool IncentReady = true;

    void Log(string what)
    {
        Debug.Log("[SDK] " + what);
    }

    public void Setup()
    {
        Log("Setup");
    }

    public void QuitGame()
    {
        Log("QuitGame");
        Application.Quit();
    }

    public void ShowBanner(Action<bool> callback)
    {
        Log("ShowBanner");
    }

    public void ShowInsert()
    {
        Log("ShowInsert");
    }

    public void AnalyzeEvent(string name)
    {
        Log("AnalyzeEvent " + name);
    }

    public void AnalyzeEventBegin(string name)
    {
        Log("AnalyzeEventBegin " + name);
    }

    public void AnalyzeEventEnd(string name)
    {
        Log("AnalyzeEventEnd " + name);
    }

    public void PayAndroid(string id, string name, string desc, Action<bool> callback)
    {
        Log("PayAndroid " + id + " " + name + " -> " + (PayResult ? "paid" : "unpaid"));
        callback?.Invoke(PayResult);
    }

    public bool IsIncentReady()
    {
        return IncentReady;
    }

    public void ShowIncent(Action<bool> callback, Action onClose)
    {
        Log("ShowIncent");
        callback?.Invoke(IncentReady);
        onClose?.Invoke();
    }

    public void RateGame(BelviNia.Rate.RateApp.Channel channel)
    {
        Log("RateGame " + channel);
    }
}

/// <summary>Stand-in for the SDK's pushed ad.</summary>
public class TjminiCon
{
    public static TjminiCon instance = new TjminiCon();

    public void StartShow()
    {
        Debug.Log("[SDK] TjminiCon.StartShow");
    }
}

namespace BelviNia.Rate
{
    /// <summary>Stand-in for the SDK's store-rating channels.</summary>
    public class RateApp
    {
        public enum Channel
        {
            m4399
        }
    }
}
