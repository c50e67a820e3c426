using Britenia;
using UnityEngine;

/// <summary>
/// The comfort meter that the comfort buttons report to; each report goes on to the Java SDK.
/// </summary>
public class ComfortWidget : MonoBehaviour
{
    public void ReportWidgetData(string reason)
    {
        BriteniaSDK.UnityInterfaceClass.CallStatic("ReportWidgetData", reason);
    }

    public void ReportWidgetData(int score)
    {
        BriteniaSDK.UnityInterfaceClass.CallStatic("ReportWidgetData", score);
    }
}
