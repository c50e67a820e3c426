using System;
using UnityEngine;

/// <summary>
/// A button of the comfort widget that a VR user answers by gaze. The host's gaze pointer calls
/// OnGazeBegin and OnGazeEnd; while it is gazed at, its GazeTimer runs.
/// </summary>
public class GazeTimerUIButton : MonoBehaviour
{
    public event Action OnTrigger;

    protected RectTransform _rectTx;
    protected GazeTimer _gazeTimer;

    public virtual void OnGazeBegin()
    {
        if (_gazeTimer != null) _gazeTimer.Begin();
    }

    public virtual void OnGazeEnd()
    {
        if (_gazeTimer != null) _gazeTimer.End();
    }

    protected void OnGazeTimerFinished()
    {
        if (OnTrigger != null) OnTrigger();
    }
}
