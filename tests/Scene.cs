using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player with empty prefs, builds its scene as the example does and
/// drives it with the example's commands.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Host.Reset();
        co.britenia.sdk.BriteniaSDK.Ads = new co.britenia.ads.AdComponent();
        Menu.isQuit = Menu1.isQuit = Menu2.isQuit = Menu4.isQuit = false;
    }

    protected static void Open(string scene)
    {
        Example.Open(scene);
        Host.Effects.Clear();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Example.Command(command);
    }

    protected static int Count(string effect)
    {
        return Host.Effects.Count(e => e == effect);
    }

    protected static bool Drew(string item)
    {
        return Host.Drawn.Contains(item);
    }
}
