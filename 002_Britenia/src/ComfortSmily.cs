/*
 * A smiley button of the comfort meter. Awake finds the GazeTimer among its children, tints its
 * mesh with GazeColor and links the finished gaze to OnTrigger, which reports Score to
 * ParentMeter.
 */
using UnityEngine;

public class ComfortSmily : GazeTimerUIButton
{
    public ComfortWidget ParentMeter;

    public int Score;

    public Color GazeColor;

    private void Awake()
    {
        _rectTx = GetComponent<RectTransform>();
        _gazeTimer = GetComponentInChildren<GazeTimer>();
        if(_gazeTimer != null) 
        {
            _gazeTimer.OnGazeTimer += OnGazeTimerFinished;
            var meshRenderer = _gazeTimer.GetComponent<MeshRenderer>();
            Material mat = new Material(meshRenderer.material);
            mat.SetColor("_finalColor", GazeColor);
            meshRenderer.material = mat;
        }
        this.OnTrigger += () =>
        {
            ParentMeter.ReportWidgetData(Score);
        };
    }
}
