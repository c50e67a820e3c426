namespace Britenia {

/// <summary>
/// Constructor is internal, so only this assembly can create results.
/// </summary>
public sealed class AdViewResult
{

    /// <summary>
    /// True if the ad view meets all SDK specified billable criteria.
    /// </summary>
    public readonly bool BillableCriteriaMet;

    internal AdViewResult(bool billableCriteriaMet) {
        BillableCriteriaMet = billableCriteriaMet;
    }
}

/// <summary>
/// Explicit values keep the numbers stable if members are reordered.
/// </summary>
public enum EAdDisplayMode {
    /// <summary>
    /// Display ad in VR mode
    /// </summary>
    VR = 0,

    /// <summary>
    /// Display ad in 2D mode
    /// </summary>
    Monoscopic = 1
}

}
