using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game, as the engine gives when play starts: an empty scene, the
/// scripts' static state at its start, an empty persistent data folder, and the console read.
/// </summary>
static class engine
{
    public static StringWriter output;

    public static void new_run(bool keep_data = false)
    {
        MonoBehaviour.all.Clear();
        MonoBehaviour.coroutines.Clear();
        foreach (Type type in new[] { typeof(firebase_init), typeof(connection_manager_init), typeof(cp_init) })
        {
            type.GetField("_is_started_once", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        }
        foreach (FieldInfo field in typeof(RunTimeReskinData).GetFields())
        {
            field.SetValue(null, null);
        }
        abmob_manager.Instance = new abmob_manager();
        current_session.Instance = new current_session();
        cp_manager.Instance = new cp_manager();
        connection_manager.Instance = (connection_manager)Activator.CreateInstance(typeof(connection_manager), true);
        MBFeatureCard.index = 0;
        string data = Path.Combine(AppContext.BaseDirectory, "persistent_data");
        if (!keep_data && Directory.Exists(data))
        {
            Directory.Delete(data, true);
        }
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        hosts(1);
        output = new StringWriter();
        Console.SetOut(output);
    }

    /// <summary>
    /// Points the campaign and connection hosts at this machine's port; nothing answers on port 1.
    /// </summary>
    public static void hosts(int port)
    {
        string local = "=http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "https://promo-campaigns.example" + local + " http://google.com" + local);
    }

    public static void frames(float seconds)
    {
        for (float time = 0; time < seconds; time += 0.03f)
        {
            MonoBehaviour.RunFrame(0.03f);
        }
    }

    /// <summary>
    /// Runs frames, in real time for what waits on the network, until done or 10 s have passed.
    /// </summary>
    public static bool until(Func<bool> done)
    {
        for (int frame = 0; frame < 2000 && !done(); frame++)
        {
            MonoBehaviour.RunFrame(0.03f);
            Thread.Sleep(5);
        }
        return done();
    }

    public static Color parsed(string html)
    {
        Color color;
        Assert.True(ColorUtility.TryParseHtmlString(html, out color));
        return color;
    }
}
