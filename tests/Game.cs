using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host (example/) as a new process would, and plays its commands.</summary>
public static class Game
{
    private static readonly string Folder = Path.Combine(Path.GetTempPath(), "startmenu-tests");
    public static readonly string SaveFile = Path.Combine(Folder, "Json.json");

    /// <summary>A save of today with every field, in single quotes; later members override it.</summary>
    private static readonly string Today = "'Save_playerGold':0,'Save_mapLockList':[],'Save_signinDayNum':0,'Save_day':" + Day(DateTime.Today)
        + ",'Save_isMaySignin':true,'Save_isPlayAudio':true,'Save_isPlayShake':true,'Save_siknLockArr':[true,true,true,true,true,true,true]"
        + ",'Save_pedestalLockArr':[true,true,true,true,true,true,true],'Save_tornadoNum':1,'Save_pedNum':0,'Save_playerName':'Tester'"
        + ",'Save_isShowImage':false,'Save_addGold500Cuont':0,'Save_addGold1000Count':0";

    /// <summary>AllManager as a new process has it, taken before any test changes it.</summary>
    private static readonly Dictionary<FieldInfo, object> FirstLaunch = typeof(AllManager)
        .GetFields(BindingFlags.Public | BindingFlags.Static).ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>A date as StartUI saves it: a count of days.</summary>
    public static int Day(DateTime date) => (date - DateTime.MinValue).Days;

    /// <summary>The same day of the month, a month ago.</summary>
    public static int OtherDay => Day(DateTime.Today.AddMonths(-1));

    /// <summary>Launches on a Json.json of today changed by the given members, or on none.</summary>
    public static void Launch(string save = null)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Directory.CreateDirectory(Folder);
        File.Delete(SaveFile);
        if (save != null) File.WriteAllText(SaveFile, ("{" + Today + "," + save + "}").Replace('\'', '"'));
        Restart();
    }

    /// <summary>A new run on the save file as it is.</summary>
    public static void Restart()
    {
        foreach ((FieldInfo field, object value) in FirstLaunch)
            field.SetValue(null, value is Array array ? array.Clone() : value is List<bool> list ? new List<bool>(list) : value);
        Engine.Reset();
        Program.Launch();
    }

    public static void Play(params string[] commands)
    {
        foreach (string command in commands) Program.Execute(command);
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static bool Shown(string name, string child) => Find(name).transform.Find(child).gameObject.activeSelf;

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    public static string Saved => File.ReadAllText(SaveFile);
}
