namespace Britenia {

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
