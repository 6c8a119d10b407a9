using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a clean engine, its own data folder and the game's static state cleared.
public abstract class GameTestBase
{
    protected string DataDir;

    protected GameTestBase()
    {
        Reset();
    }

    protected void Reset()
    {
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
            if (type.IsGenericTypeDefinition || type.IsEnum || type.IsInterface)
            {
                continue;
            }
            bool hasReadonly = false;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsLiteral)
                {
                    continue;
                }
                if (field.IsInitOnly)
                {
                    hasReadonly = true;
                    IList list = field.GetValue(null) as IList;
                    IDictionary dictionary = field.GetValue(null) as IDictionary;
                    if (list != null && !list.IsFixedSize) list.Clear();
                    if (dictionary != null) dictionary.Clear();
                    continue;
                }
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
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
