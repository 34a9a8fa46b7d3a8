using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// Builds the <see cref="BatchJob"/> each toolbar card produces.
///
/// <para>
/// <c>docs/design-decisions.md</c> §16's interaction model has every operation in one operation-neutral queue, and
/// <see cref="BatchJob"/> is already one per operation. This is the central place the shared settings —
/// metadata stripping, the flatten background and the file-name suffix — reach every candidate job, so they are
/// written once rather than per operation. Convert and resize jobs start from the balanced preset.
/// </para>
/// </summary>
public static class OperationJobBuilder
{
    /// <summary>The preset every non-compression job starts at.</summary>
    public const string BalancedPresetId = "balanced";

    public static BatchJob Build(
        Operation operation,
        IReadOnlyList<string> inputs,
        PresetCatalog catalog,
        CompressSettings compress,
        ConvertSettings convert,
        ResizeSettings resize,
        SharedSettings shared)
    {
        ArgumentNullException.ThrowIfNull(inputs);
        ArgumentNullException.ThrowIfNull(catalog);
        ArgumentNullException.ThrowIfNull(compress);
        ArgumentNullException.ThrowIfNull(convert);
        ArgumentNullException.ThrowIfNull(resize);
        ArgumentNullException.ThrowIfNull(shared);

        BatchJob job = operation switch
        {
            Operation.Compress => new BatchJob
            {
                Inputs = inputs,
                Preset = RequirePreset(catalog, compress.PresetId),
                Compression = compress.Compression,
                OutputFormat = null,
                Resize = ResizeRequest.None,
                Destination = shared.Destination,
            },
            Operation.Convert => new BatchJob
            {
                Inputs = inputs,
                Preset = RequirePreset(catalog, BalancedPresetId),
                Compression = CompressionMode.Preset,
                // `Keep` names no format, so a conversion to it is refused.
                OutputFormat = convert.Format is not ImageFormat.Keep and var format ? format
                    : throw new ArgumentException("The Convert menu needs an output format.", nameof(convert)),
                Resize = ResizeRequest.None,
                Destination = shared.Destination,
            },
            Operation.Resize => new BatchJob
            {
                Inputs = inputs,
                Preset = RequirePreset(catalog, BalancedPresetId),
                Compression = CompressionMode.Preset,
                OutputFormat = null,
                Resize = resize.Resize is var request && request.IsRequested ? resize.Resize
                    : throw new ArgumentException("The Resize menu needs a resize.", nameof(resize)),
                Destination = shared.Destination,
            },
            _ => throw new ArgumentOutOfRangeException(nameof(operation), operation, "Unknown operation."),
        };

        return job with
        {
            StripMetadata = shared.StripMetadata,
            FlattenBackground = shared.FlattenBackground,
            FileNameSuffix = shared.FileNameSuffix,
        };
    }

    private static Preset RequirePreset(PresetCatalog catalog, string id) =>
        catalog.FindPreset(id) ?? throw new InvalidOperationException($"The preset '{id}' is not in spec/presets.json.");
}
