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

}
