/*
 * Base class for the game tests, which run one at a time because they share the engine and static
 * game state. The constructor resets that state and sends console output into log. The helpers
 * then read that log, swap remote config containers, and reach objects and private fields by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using Heyzap;
using JalvoVio;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, cloud, ad SDKs and game statics, with the log captured.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly TextWriter console = Console.Out;
    private readonly List<string> containers = new List<string>();
    /// <summary>
    /// Read once when the class is first used, before any test changes ContainerPath, so it holds
    /// the shipped container.
    /// </summary>
    private static readonly string defaultContainer = GoogleTagManagerPlugin.ContainerPath;

    protected GameTest()
    {
        Engine.Reset();
        GameServicesClient.ClearCloud();
        RewardBasedVideoAd.ResetInstance();
        HeyzapAds.Reset();
        LocalNotifications.Pending.Clear();
        ProductStoreManager.AnswerPaidInTest = false;
        GoogleTagManagerPlugin.ContainerPath = defaultContainer;
        Application.platform = RuntimePlatform.LinuxPlayer;
        GameplayManager.OnSessionStarted = () => { };
        GameplayManager.OnSessionEnded = () => { };
        RankingCloudAdapter.OnCloudInterfaceInitialized = b => { };
        RankingCloudAdapter.OnAuthenticationChanged = b => { };
        RankingCloudAdapter.OnSavedGameSuccessfullyLoaded = s => { };
        RankingCloudAdapter.OnSavedGameLoadFailed = () => { };
        RankingCloudAdapter.OnSavingGameFinished = b => { };
        RankingCloudAdapter.OnIOSCloudSaveExternallyUpdated = s => { };
        OffersSceneManager.OffersDisplayedCount = 1;
        // Redirected after the resets, so any output they write is not captured.
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // The engine is reset again after the console is restored, and the temporary containers
        // written by Remote are deleted.
        Engine.Reset();
        containers.ForEach(File.Delete);
    }

    protected string Log { get { return log.ToString(); } }

    /// <summary>
    /// How many analytics hits start with "GA event: " + hit.
    /// </summary>
    protected int Events(string hit)
    {
        // A prefix match, so Events("PlayerPerformance") counts every hit under that name.
        return Log.Split('\n').Count(l => l.StartsWith("GA event: " + hit));
    }

    /// <summary>
    /// Points the remote config at a copy of the shipped container with some keys replaced.
    /// </summary>
    protected void Remote(params string[] keyValues)
    {
        var lines = File.ReadAllLines(defaultContainer).ToList();
        foreach (string keyValue in keyValues)
        {
            // Each call starts from the shipped container, not from earlier Remote output, so
            // every call drops the previous call's overrides; within one call, a repeated key
            // keeps its last value.
            lines.RemoveAll(l => l.StartsWith(keyValue.Split('=')[0] + "="));
            lines.Add(keyValue);
        }
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, lines);
        containers.Add(path);
        GoogleTagManagerPlugin.ContainerPath = path;
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static T Field<T>(object target, string name)
    {
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            // DeclaredOnly combined with the walk up BaseType finds private fields declared in
            // base classes; a name found nowhere throws ArgumentException.
            var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (field != null)
                return (T)field.GetValue(target);
        }
        throw new ArgumentException(name);
    }

    protected static string TextOf(string name)
    {
        // Null when no Text has that name, which tests use to check that a panel is absent.
        return UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == name).Select(t => t.text).FirstOrDefault();
    }
}
