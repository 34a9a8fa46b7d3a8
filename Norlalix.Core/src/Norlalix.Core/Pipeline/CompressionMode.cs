namespace Norlalix.Core.Pipeline;

/// <summary>
/// How a batch chooses the encoder configuration for each source. Exactly one form is active per
/// job: the preset path, a fixed custom quality, the lossless path, or the "make it at most N bytes"
/// path.
/// </summary>
/// <remarks>
/// Callers construct the parameterised cases through <see cref="Custom"/> and
/// <see cref="TargetSize"/>, which validate.
/// </remarks>
public sealed record CompressionMode
{
    private readonly CompressionKind kind;
    private readonly int? customQuality;
    private readonly long? targetSizeBytes;

    private CompressionMode(CompressionKind kind, int? customQuality, long? targetSizeBytes)
    {
        this.kind = kind;
        this.customQuality = customQuality;
        this.targetSizeBytes = targetSizeBytes;
    }

    /// <summary>Use each source's selected preset unchanged.</summary>
    public static CompressionMode Preset { get; } = new(CompressionKind.Preset, customQuality: null, targetSizeBytes: null);

    /// <summary>
    /// Encode at this quality, between 1 and 100.
    /// </summary>
    public static CompressionMode Custom(int quality)
    {
        ArgumentOutOfRangeException.ThrowIfLessThan(quality, 1);
        ArgumentOutOfRangeException.ThrowIfGreaterThan(quality, 100);

        return new CompressionMode(CompressionKind.CustomQuality, quality, targetSizeBytes: null);
    }

    /// <summary>
    /// Encode losslessly.
    /// </summary>
    public static CompressionMode Lossless { get; } = new(CompressionKind.Lossless, customQuality: null, targetSizeBytes: null);

    /// <summary>
    /// Search for the highest-fidelity output file at or below <paramref name="maxBytes"/>.
    /// </summary>
    public static CompressionMode TargetSize(long maxBytes)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(maxBytes);

        return new CompressionMode(CompressionKind.TargetSize, customQuality: null, targetSizeBytes: maxBytes);
    }

    /// <summary>The active behaviour.</summary>
    public CompressionKind Kind
    {
        get
        {
            return kind;
        }
    }

    /// <summary>Requested quality, or <c>null</c> outside custom mode.</summary>
    public int? CustomQuality
    {
        get
        {
            return customQuality;
        }
    }

    /// <summary>Maximum requested output size in bytes, or <c>null</c> outside target-size mode.</summary>
    public long? TargetSizeBytes
    {
        get
        {
            return targetSizeBytes;
        }
    }
}
