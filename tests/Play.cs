using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one per process, as on a phone: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game afresh and reads what it shows.</summary>
static class Play
{
    public static List<string> Reports;

    /// <summary>
    /// A new start of the app: every static back to its first value, the scene loaded, the saved
    /// data ("KEY=value") in place before the first frame.
    /// </summary>
    public static Player Boot(params string[] saved)
    {
        foreach (Type type in typeof(GameData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (type.TypeInitializer != null)
                Rerun(type.TypeInitializer);
        }
        UnityEngine.Random.InitState(7);
        Reports = new List<string>();
        Player player = new Player(null, Reports.Add);
        foreach (string[] kv in saved.Select(line => line.Split('=')))
            PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
        return player;
    }

    /// <summary>Booted, and the logo over: the start menu is shown.</summary>
    public static Player Launch(params string[] saved)
    {
        Player player = Boot(saved);
        player.Wait(2);
        return player;
    }

    /// <summary>Runs a static constructor again (reflection's Invoke would not).</summary>
    static void Rerun(ConstructorInfo typeInitializer)
    {
        DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
        ILGenerator il = rerun.GetILGenerator();
        il.Emit(OpCodes.Call, typeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)rerun.CreateDelegate(typeof(Action)))();
    }

    /// <summary>Launched, and a round started from the start menu.</summary>
    public static Player Round(params string[] saved)
    {
        Player player = Launch(saved);
        Assert.True(player.Press("UIGameStart/ScoreBoard/StartBtn"));
        return player;
    }

    public static GameObject Ui(string path) => GameObject.Find("Canvas/" + path);

    public static bool Shown(string path) => Ui(path) != null;

    public static string Text(string path) => Ui(path).GetComponent<Text>().text;

    public static int Points => Enumerable.Range(1, 9).Count(i => Shown("UIMain/ReloadCross/Points/point" + i));

    public static Transform Action(int number) => GameObject.Find("ActionManager/action" + number).transform;

    /// <summary>The figures on the actions' paths, hidden ones too.</summary>
    public static List<GameObject> Figures() =>
        Enumerable.Range(1, 5).Select(Action).Where(a => a.childCount > 0).Select(a => a.GetChild(0).gameObject).ToList();

    /// <summary>The objects in the scene with that name.</summary>
    public static List<GameObject> Named(string name) => Host.Objects().Where(go => go.name == name).ToList();

    /// <summary>Paths 1 to 4 taken, so the next figure comes out on path 5, in view.</summary>
    public static GameObject FigureInView(Player player)
    {
        for (int i = 1; i <= 4; i++)
            new GameObject("taken").transform.parent = Action(i);
        ActionManager.GetInstance().RandomAction();
        player.Wait(0.1f);
        return Action(5).GetChild(0).gameObject;
    }
}
