using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// The compress/convert/resize settings a toolbar card collects.
///
/// <para>
/// Kept apart from <see cref="BatchJob"/> because <see cref="BatchJob.Preset"/> is required —
/// <c>docs/design-decisions.md</c> §3.1 Phase 5 makes a job the result of any operation, and a resize is one.
/// <see cref="OperationJobBuilder"/> is the bridge.
/// </para>
/// </summary>
public sealed record CompressSettings
{
    /// <summary>The id of the preset the compression runs at.</summary>
    public required string PresetId { get; init; }

    /// <summary>The shipped default — <c>spec/presets.json</c>'s <c>qualityPresets</c> table is the quality.</summary>
    public CompressionMode Compression { get; init; } = CompressionMode.Preset;
}

/// <summary>The target format for the Convert menu. <c>Keep</c> is refused at the bridge.</summary>
public sealed record ConvertSettings
{
    public required ImageFormat Format { get; init; }
}

/// <summary>
/// The resize goal from its card. A request that is not <c>IsRequested</c> is what the bridge refuses — a resize
/// that says nothing is not a resize.
/// </summary>
public sealed record ResizeSettings
{
    public required ResizeRequest Resize { get; init; }
}

/// <summary>
/// The settings every operation shares, kept apart so they reach each candidate job in exactly one place
/// (<see cref="OperationJobBuilder.Build"/>).
///
/// <para>
/// <see cref="FileNameSuffix"/> is empty by default. The Norlalix-owned part of an output name is
/// exactly one word, added once, at the encode boundary (<c>JpegEncoder.ResultName</c>,
/// <c>WicPhotoEncoder.ResultName</c>); a default suffix here would put a second one on every name Norlalix wrote.
/// </para>
/// </summary>
public sealed record SharedSettings
{
    public bool StripMetadata { get; init; }

    /// <summary>
    /// The plain opaque colour behind a background-forced JPEG export, or <see langword="null"/> for the
    /// shipped background-matte rule (<c>spec/presets.json</c> -> <c>neverQualityCollapse</c> §1).
    ///
    /// <para>
    /// The card's control is <c>settings.md</c> §4.2 Format and color; until that panel is built every conversion
    /// uses what <c>ImageFormat.MatteBackground</c> declares, which is what this field's
    /// <see langword="null"/> default means.
    /// </para>
    /// </summary>
    public Rgb24? FlattenBackground { get; init; }

    /// <summary>Shipped default: the batch's own output folder.</summary>
    public OutputDestination Destination { get; init; } = OutputDestination.BatchFolder;

    public string FileNameSuffix { get; init; } = string.Empty;
}
