using System.Linq;
using UnityEngine;
using Xunit;

public class EnemySpawnerTests : Scene
{
    /// <summary>
    /// Respawn delays in seconds, one per enemy1 to enemy11, in that order.
    /// </summary>
    static readonly float[] Delays = { 4, 15, 6, 4, 9, 4, 4, 4, 5, 4, 6 };

    static GameObject[] Enemies(int i)
    {
        return Host.Objects.Where(go => go.name == "enemy" + i + "(Clone)").ToArray();
    }

    [Fact]
    public void EveryDestroyedEnemyComesBackAtItsOriginAfterItsDelay()
    {
        Application.loadedLevel = 4;
        Open("enemies");
        for (int i = 1; i <= 11; i++)
        {
            Assert.Equal(GameObject.Find("Enemy_Origin_pt" + i).transform.position, Enemies(i).Single().transform.position);
            Object.Destroy(Enemies(i)[0]);
        }
        Host.Frame(Host.Step);
        float waited = 0;
        foreach (float delay in Delays.Distinct().OrderBy(d => d))
        {
            // Each distinct delay is checked 0.1 s before and 0.1 s after it; for example, delay 6
            // after delay 4 waits 6 − 0.1 − 4.1 = 1.8 s.
            Host.Wait(delay - 0.1f - waited);
            for (int i = 1; i <= 11; i++)
            {
                if (Delays[i - 1] == delay) Assert.Empty(Enemies(i));
            }
            Host.Wait(0.2f);
            waited = delay + 0.1f;
            for (int i = 1; i <= 11; i++)
            {
                if (Delays[i - 1] == delay) Assert.Equal(GameObject.Find("Enemy_Origin_pt" + i).transform.position, Enemies(i).Single().transform.position);
            }
        }
        Assert.Empty(Host.Effects);
    }

    [Fact]
    public void OnAnotherLevelOnlyEightAreMadeAndNothingIsScheduledForTheRest()
    {
        Application.loadedLevel = 1;
        Open("enemies");
        // 16 s is past the longest delay, 15, so any respawn would have shown by now.
        Host.Wait(16);
        Assert.Equal(8, Host.Objects.Count(go => go.name.EndsWith("(Clone)")));
        Assert.Empty(Host.Effects);
    }
}
