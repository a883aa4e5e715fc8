using System;
using System.IO;
using UnityEngine;
using Xunit;

// The bridge is a singleton, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no pending message, icon or video callback, and reads what is printed.
/// </summary>
public abstract class BridgeTest
{
    readonly StringWriter log = new StringWriter();
    protected readonly Evledex4Unity bridge = Evledex4Unity.Instance;

    protected BridgeTest()
    {
        Host.Frame();
        bridge.HiddenVideoIcon();
        AdVedioCallBack.Instance.SetCallback(null);
        PlayerPrefs.SetInt("NoAds", 0);
        pay.unity.UnityPayAbsent.paid = false;
        Console.SetOut(log);
    }

    protected string Log
    {
        get { return log.ToString(); }
    }
}
