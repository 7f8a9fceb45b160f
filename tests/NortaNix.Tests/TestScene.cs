using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs a test on a fresh stand-in scene and game manager, with the example's battle scene built and
/// started as its host does. The scene and the game manager are static, so tests run one at a time.
/// </summary>
public static class TestScene
{
    public static readonly string Root = FindRoot();

    /// <summary>Empties the scene, forgets the game manager and works in the project folder.</summary>
    public static void Reset()
    {
        Engine.Reset();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Directory.SetCurrentDirectory(Root);
    }

    /// <summary>The battle scene after its first frame and the battle menu's appear event.</summary>
    public static void StartBattle(bool gamepad = false)
    {
        Reset();
        BattleScene.Build(gamepad);
        BattleScene.Start();
    }

    public static void Frame(params KeyCode[] released)
    {
        Engine.RunFrame(0.1f, released);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / 0.1f); i++)
        {
            Engine.RunFrame(0.1f);
        }
    }

    /// <summary>A copy of Assets/ in a new temporary folder, which becomes the working directory.</summary>
    public static string CopyAssets()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        foreach (string file in Directory.GetFiles(Path.Combine(Root, "Assets"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(folder, Path.GetRelativePath(Root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        Directory.SetCurrentDirectory(folder);
        return folder;
    }

    static string FindRoot()
    {
        string dir = System.AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "Assets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return dir;
    }
}
