/*
 * Gaze-driven choice button. While the gaze stays on it, a coroutine fills a bar over GazeTime
 * seconds and then reports Reason to the parent widget. Ending the gaze early stops the coroutine
 * and hides the bar.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ComfortReason : GazeTimerUIButton
{
    public string Reason;
    public Image GazeBar;
    public ComfortWidget ParentMeter;

    public float Width = 350f;

    public float GazeTime = 1f;

    public override void OnGazeBegin()
    {
        base.OnGazeBegin();
        StartCoroutine(BarProcedure());
    }

    public override void OnGazeEnd()
    {
        // Stopping the fill coroutine here means a gaze shorter than GazeTime never reaches
        // OnSelect.
        StopAllCoroutines();
        base.OnGazeEnd();
        SetBar(0f);
    }

    private void OnSelect()
    {
        ParentMeter.ReportWidgetData(Reason);
    }

    private IEnumerator BarProcedure()
    {
        float t = 0f;
        while(t < GazeTime)
        {
            t += Time.deltaTime;
            float progress = (t / GazeTime);
            SetBar(progress);

            yield return null;
        }
        SetBar(0f);
        OnSelect();
    }

    void SetBar(float f)
    {
        if (GazeBar == null) return;
        if(f <= 0f)
        {
            GazeBar.enabled = false;
            return;
        }
        GazeBar.enabled = true;
        var rectTransform = GazeBar.rectTransform;
        // The bar is trimmed from its right edge. With Width 350 and progress 0.25, offsetMax.x
        // becomes -262.5, so a quarter shows.
        f = 1 - f;
        rectTransform.offsetMin = new Vector2(0f,rectTransform.offsetMin.y);
        rectTransform.offsetMax = new Vector2(-(Width * f), rectTransform.offsetMax.y);
    }
}
