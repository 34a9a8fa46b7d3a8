using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// Fully-specified record of one batch run. None of the user's choices live only in the UI, so
/// "compress with the same settings again" is literally "run the same job again".
/// </summary>
public sealed record BatchJob
{
    /// <summary>
    /// Absolute paths of the files to process, in the order their work should be scheduled.
    /// </summary>
    public required IReadOnlyList<string> Inputs { get; init; }

    /// <summary>The resolved preset every file in the batch is compressed with.</summary>
    public required Preset Preset { get; init; }

    /// <summary>
    /// Which knob turns the encoder. Defaults to <see cref="CompressionMode.Preset"/>.
    /// </summary>
    public CompressionMode Compression { get; init; } = CompressionMode.Preset;

    /// <summary>
    /// Re-encode each source into a different family before compressing, or <c>null</c> to keep
    /// every source in its own format.
    /// </summary>
    public ImageFormat? OutputFormat { get; init; }

    /// <summary>
    /// Resize to apply first, or <see cref="Imaging.ResizeRequest.None"/> to keep every source's
    /// dimensions.
    /// </summary>
    public ResizeRequest Resize { get; init; } = ResizeRequest.None;

    /// <summary>Where the outputs are written.</summary>
    public required OutputDestination Destination { get; init; }

    /// <summary>
    /// Drop metadata from the outputs. Default is <c>false</c>.
    /// </summary>
    public bool StripMetadata { get; init; }

    /// <summary>
    /// Bake every source's alpha channel onto this background before compressing, or <c>null</c> to
    /// keep transparency untouched.
    /// </summary>
    public Rgb24? FlattenBackground { get; init; }

    /// <summary>
    /// Appended to each output's stem (<c>photo_compressed</c> for <c>photo.jpg</c>).
    /// </summary>
    public string FileNameSuffix { get; init; } = string.Empty;

    /// <summary>
    /// The never-larger policy for one source: the caller's resize request rides alongside the
    /// plan's outcome.
    /// </summary>
    public NeverLargerRequest NeverLargerRequestFor(ImageFormat sourceFormat, ResizePlan plan)
    {
        return NeverLargerRequest.For(Resize, plan, OutputFormat, sourceFormat);
    }
}
