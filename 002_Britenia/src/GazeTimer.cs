using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Raises OnGazeTimer once a gaze has lasted GazeTime seconds. Its MeshRenderer shows it.
/// </summary>
public class GazeTimer : MonoBehaviour
{
    public float GazeTime = 1f;

    public event Action OnGazeTimer;

    public void Begin()
    {
        StopAllCoroutines();
        StartCoroutine(TimerProcedure());
    }

    public void End()
    {
        StopAllCoroutines();
    }

    private IEnumerator TimerProcedure()
    {
        yield return new WaitForSeconds(GazeTime);
        if (OnGazeTimer != null) OnGazeTimer();
    }
}
