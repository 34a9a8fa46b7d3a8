/*
 * Pairs an encoded image with how its size-bounded encoding ended.
 */
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The outcome of bounded Target Size encoding.
/// </summary>
public sealed class TargetSizeResult : IDisposable
{
    public required EncodedImage Encoded { get; init; }

    public required bool FitsBudget { get; init; }

    public required int Attempts { get; init; }

    public required long BudgetBytes { get; init; }

    public required bool StoppedAtQualityFloor { get; init; }

    /// <summary>
    /// Disposing the result disposes Encoded, so keep the result alive while the image is in use.
    /// </summary>
    public void Dispose() => Encoded.Dispose();
}
