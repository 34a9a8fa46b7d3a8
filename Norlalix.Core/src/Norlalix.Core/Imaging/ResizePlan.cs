using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The resize resolver's verdict, as a value.
/// </summary>
public readonly record struct ResizePlan(PixelSize Target, bool IsNoOp, double Scale)
{
    /// <summary>
    /// The resample's target. <c>null</c> where there is no resample and <see cref="Target"/> already
    /// says how big the output ends up.
    /// </summary>
    public PixelSize? ResampleSize { get; init; }

    /// <summary>
    /// The crop that an exact request takes out of the scaled image; <c>null</c> for an
    /// aspect-preserving fit.
    /// </summary>
    public PixelRect? Crop { get; init; }

    /// <summary>
    /// <see cref="ResampleSize"/>, falling back to <see cref="Target"/>.
    /// </summary>
    public PixelSize ResampleTarget => ResampleSize ?? Target;
}
