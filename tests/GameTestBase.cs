using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine, its own data folder and the game's static state cleared. It also fails when
// anything was logged as an exception or an error while it ran (game messages only log them, as Unity does).
public abstract class GameTestBase : IDisposable
{
    protected string DataDir;
    /// <summary>
    /// Console.Error is sent here, so Dispose can search what the test logged.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stderr = Console.Error;

    protected GameTestBase()
    {
        // Redirected before Reset, so errors logged while the engine restarts are caught too.
        Console.SetError(log);
        Reset();
    }

    public virtual void Dispose()
    {
        Console.SetError(stderr);
        // Any logged text containing "Exception" or "Error" fails the test; a test that expects
        // one must take it with TakeLog first.
        Assert.DoesNotMatch("Exception|Error", TakeLog());
    }

    // what was logged so far, which the test then expects
    protected string TakeLog()
    {
        string text = log.ToString();
        // Emptied, so the next TakeLog and Dispose see only lines logged after this call.
        log.GetStringBuilder().Clear();
        return text;
    }

    protected void Reset()
    {
        // A new folder each time, so no save from an earlier test or an earlier Reset is read.
        DataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Restart();
    }

    // A new run of the game on the same data folder, as a new process would see it.
    protected void Restart()
    {
        Engine.Reset(DataDir);
        ClearGameStatics();
        Engine.LevelLoader = Engine.LoadScene;
    }

    static void ClearGameStatics()
    {
        foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
        {
            // Open generic types have no static storage to read or set; enums and interfaces have
            // no state to clear.
            if (type.IsGenericTypeDefinition || type.IsEnum || type.IsInterface)
            {
                continue;
            }
            bool hasReadonly = false;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Constants cannot be set.
                if (field.IsLiteral)
                {
                    continue;
                }
                // A readonly field keeps its object: lists and dictionaries are emptied in place,
                // arrays (fixed size) keep their contents.
                if (field.IsInitOnly)
                {
                    hasReadonly = true;
                    IList list = field.GetValue(null) as IList;
                    IDictionary dictionary = field.GetValue(null) as IDictionary;
                    if (list != null && !list.IsFixedSize) list.Clear();
                    if (dictionary != null) dictionary.Clear();
                    continue;
                }
                // Every other static goes back to its default: 0, false, zeros or null.
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
            // Only types with no readonly static get their initializer run again, giving the
            // fields just reset their initial values back.
            if (!hasReadonly && type.TypeInitializer != null)
            {
                // ConstructorInfo.Invoke does not run a type initializer again; a call emitted in IL does.
                DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }
    }

    protected void Frames(int count)
    {
        for (int i = 0; i < count; ++i)
        {
            Engine.Step();
        }
    }

    protected void Seconds(float seconds)
    {
        Engine.Run(seconds);
    }
}

// A game started as the program starts it (the HUD, the pool, the wave), monsters placed by hand.
public abstract class PlayTestBase : GameTestBase
{
    protected Player StartGame(Player.Type type)
    {
        // Makes sure PlayerData exists before the Main scene loads.
        PlayerData.instance();
        Engine.LoadScene("Main");
        GameMap.PlayerType = type;
        GameMap.instance.startGame();
        Seconds(0.5f);
        return GameMap.Player;
    }

    protected static Monster Spawn(float x)
    {
        GameObject go = ObjectPool.Obtain("Zombie");
        go.transform.parent = GameMap.instance.transform;
        // y -3 is the ground line the player walks on.
        go.transform.position = new Vector3(x, -3, 0);
        return go.GetComponent<Monster>();
    }

    protected static float HP(Monster monster)
    {
        // curHP is the monster's current health; the tests compare it with monster.hp as the
        // starting health.
        return (float)typeof(Monster).GetField("curHP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(monster);
    }

    protected static void Click(string button)
    {
        Engine.Find(button).GetComponent<tk2dUIItem>().Click();
    }

    protected static int CoinsOnMap()
    {
        int sum = 0;
        foreach (Gold gold in GameMap.instance.GetComponentsInChildren<Gold>())
        {
            // A coin counts only while its collider is enabled.
            sum += gold.collider2D.enabled ? int.Parse(gold.value) : 0;
        }
        return sum;
    }

    // the game's dice always roll the middle: no critical hit, no double shot, a chance of 0.5 or more comes true
    protected static void RollTheMiddle()
    {
        // Reset clears this static again, so a test sets it after each Reset.
        typeof(MathUtil).GetField("rand", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new MiddleDie());
    }

    class MiddleDie : System.Random
    {
        protected override double Sample()
        {
            // NextDouble returns 0.5 and Next(n) returns n / 2 rounded down, e.g. Next(10) gives
            // 5.
            return 0.5;
        }
    }
}
