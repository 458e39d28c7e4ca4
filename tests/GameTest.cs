using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new game in a folder of its own, played through the host's commands; what it prints is kept.
/// Every test fails when the game threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter mConsole = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("coinpusher").FullName);
        Console.SetOut(Output);
        NewStart();
    }

    /// <summary>
    /// Starts the program again, as a new process would: the engine emptied, every static of the
    /// game's own classes as at load, the scene built anew and the saved state read back.
    /// </summary>
    protected void NewStart()
    {
        Engine.Reset();
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            string ns = type.Namespace ?? "";
            if (type.ContainsGenericParameters || ns.StartsWith("UnityEngine") || ns.StartsWith("Holoville")
                || type.GetCustomAttribute<CompilerGeneratedAttribute>() != null)
            {
                continue;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
            if (type.TypeInitializer != null)
            {
                // the runtime runs a static constructor once; a call from IL runs it again
                DynamicMethod rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)rerun.CreateDelegate(typeof(Action)))();
            }
        }
        GameHost.BuildScene();
        UnityEngine.Random.InitState(7);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Run(command);
        }
    }

    /// <summary>Waits for the loading view, presses start and lets the first frames run.</summary>
    protected void StartPlay()
    {
        Run("wait 5", "click start_Btn", "wait 0.5");
    }

    protected static GameObject Find(string path)
    {
        foreach (GameObject go in Engine.SceneObjects)
        {
            if (go.activeInHierarchy && ("/" + GameHost.PathOf(go.transform)).EndsWith("/" + path))
            {
                return go;
            }
        }
        return null;
    }

    protected static string TextOf(string path)
    {
        GameObject go = Find(path);
        return go == null ? null : go.GetComponent<Text>().text;
    }

    protected static bool CanPress(string path)
    {
        GameObject go = Find(path);
        return go != null && go.GetComponent<Button>().interactable;
    }

    /// <summary>Coins and props lying on the table, as the host's physics sees them.</summary>
    protected static int OnTable(string name)
    {
        int count = 0;
        foreach (GameObject go in Engine.SceneObjects)
        {
            Rigidbody rb = go.GetComponent<Rigidbody>();
            if (go.activeInHierarchy && go.name == name && rb != null && !rb.isKinematic && go.GetComponent<Collider>().enabled)
            {
                count++;
            }
        }
        return count;
    }

    public void Dispose()
    {
        Console.SetOut(mConsole);
        Assert.Empty(Engine.Errors);
    }
}
