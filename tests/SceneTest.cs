using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, a new player and a new run's values.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Constants.shotsInterval = Constants.shotsEnemyengaged = Constants.currentCash = Constants.currentCoin = 0;
        Constants.Selected_Level = Constants.tutorialIncremental = 0;
    }

    protected static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
    {
        return Battle.Make(name, tag, Vector3.zero, parent);
    }

    /// <summary>Sets a private field that the scene would serialize.</summary>
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static GameObject[] Rockets()
    {
        return GameObject.FindGameObjectsWithTag("Rocket");
    }

    /// <summary>What the console shows while the action runs.</summary>
    protected static string Output(Action action)
    {
        TextWriter output = Console.Out, error = Console.Error;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        Console.SetError(written);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return written.ToString();
    }
}
