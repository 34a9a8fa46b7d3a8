using System.Text.Json.Serialization;

namespace Norlalix.Core.Presets;

public sealed class ResizeRules
{
    [JsonPropertyName("upscale")]
    public required bool Upscale { get; init; }

    [JsonPropertyName("aspectRatio")]
    public required string AspectRatio { get; init; }

    [JsonPropertyName("longEdge")]
    public required string LongEdge { get; init; }

    [JsonPropertyName("fit")]
    public required string Fit { get; init; }

    [JsonPropertyName("order")]
    public required string Order { get; init; }

    /// <summary>The resize modes offered, by id: <c>width</c>, <c>height</c>, <c>longest-edge</c>, <c>percentage</c>, <c>exact-crop</c>.</summary>
    [JsonPropertyName("modes")]
    public IReadOnlyList<string>? Modes { get; init; }
}

public sealed class MetadataRules
{
    [JsonPropertyName("alwaysKeep")]
    public required IReadOnlyList<string> AlwaysKeep { get; init; }

    [JsonPropertyName("optionalKeep")]
    public IReadOnlyList<string>? OptionalKeep { get; init; }

    [JsonPropertyName("alwaysRemove")]
    public IReadOnlyList<string>? AlwaysRemove { get; init; }

    [JsonPropertyName("orientationTag")]
    public OrientationTagRules? OrientationTag { get; init; }

    /// <summary>Optional metadata is stripped even when the job does not ask.</summary>
    [JsonPropertyName("stripByDefault")]
    public bool StripByDefault { get; init; }
}

public sealed class OrientationTagRules
{
    // Nullable rather than defaulted: a preset file that omits the key must fail validation
    // instead of silently reading as some other value.
    [JsonPropertyName("normaliseTo")]
    public int? NormaliseTo { get; init; }

    [JsonPropertyName("whenRotating")]
    public string? WhenRotating { get; init; }
}

public sealed class TargetSizeRules
{
    [JsonPropertyName("unit")]
    public required string Unit { get; init; }

    [JsonPropertyName("tolerancePercent")]
    public required double TolerancePercent { get; init; }

    [JsonPropertyName("maxIterations")]
    public required int MaxIterations { get; init; }

    [JsonPropertyName("bounds")]
    public required IReadOnlyDictionary<string, TargetSizeBounds> Bounds { get; init; }

    [JsonPropertyName("floorBelowTargetIs")]
    public string? FloorBelowTargetIs { get; init; }

    /// <summary>Per spec id, a cap that can only lower <see cref="MaxIterations"/>.</summary>
    [JsonPropertyName("iterationCapByFormat")]
    public IReadOnlyDictionary<string, int>? IterationCapByFormat { get; init; }

    [JsonPropertyName("onFloorReached")]
    public FloorReachedRules? OnFloorReached { get; init; }

    [JsonPropertyName("budget")]
    public required TargetSizeBudget Budget { get; init; }
}

public sealed class TargetSizeBounds
{
    // Null is meaningful here: PNG has no lossy quality search, so a missing bound must not
    // become a fabricated zero or one.
    [JsonPropertyName("floor")]
    public double? Floor { get; init; }

    [JsonPropertyName("ceiling")]
    public double? Ceiling { get; init; }

    [JsonPropertyName("step")]
    public double? Step { get; init; }
}

public sealed class FloorReachedRules
{
    /// <summary>Filled with <c>{actualSize}</c> and <c>{budgetSize}</c>.</summary>
    [JsonPropertyName("messageTemplate")]
    public string? MessageTemplate { get; init; }
}

/// <summary>
/// The byte sizes a Target Size is counted in.
/// </summary>
public sealed class TargetSizeBudget
{
    [JsonPropertyName("defaultBytes")]
    public required long DefaultBytes { get; init; }

    [JsonPropertyName("minBytes")]
    public required long MinBytes { get; init; }

    [JsonPropertyName("kilobyteBytes")]
    public required long KilobyteBytes { get; init; }

    [JsonPropertyName("megabyteBytes")]
    public required long MegabyteBytes { get; init; }
}

public sealed class DecodeRules
{
    [JsonPropertyName("maxInputMegapixels")]
    public required long MaxInputMegapixels { get; init; }

    [JsonPropertyName("maxInputBytes")]
    public required long MaxInputBytes { get; init; }

    [JsonPropertyName("onExceeded")]
    public required string OnExceeded { get; init; }

    /// <summary><see cref="MaxInputMegapixels"/> in pixels.</summary>
    [JsonIgnore]
    public long MaxPixels => MaxInputMegapixels * 1_000_000;
}

public sealed class ColorManagementRules
{
    [JsonPropertyName("preserveIccProfile")]
    public required bool PreserveIccProfile { get; init; }

    [JsonPropertyName("fallbackWhenProfileCannotBeRead")]
    public string? FallbackWhenProfileCannotBeRead { get; init; }

    [JsonPropertyName("convertWideGamutTo")]
    public string? ConvertWideGamutTo { get; init; }
}

public sealed class ConvertRules
{
    [JsonPropertyName("defaultOutputFormat")]
    public required string DefaultOutputFormat { get; init; }

    [JsonPropertyName("allowedOutputFormats")]
    public required IReadOnlyList<string> AllowedOutputFormats { get; init; }

    [JsonPropertyName("transparencyDrop")]
    public string? TransparencyDrop { get; init; }

    /// <summary>Spec id to spec id: what "keep original" writes for each source format.</summary>
    [JsonPropertyName("keepOriginalMapping")]
    public IReadOnlyDictionary<string, string>? KeepOriginalMapping { get; init; }

    /// <summary>The spec ids of the formats that can carry transparency.</summary>
    [JsonPropertyName("formatsWithAlpha")]
    public IReadOnlyList<string>? FormatsWithAlpha { get; init; }

    [JsonPropertyName("transparentToJpeg")]
    public TransparentToJpegRules? TransparentToJpeg { get; init; }
}

public sealed class OutputRules
{
    [JsonPropertyName("namingPattern")]
    public required string NamingPattern { get; init; }

    [JsonPropertyName("namingPlaceholders")]
    public IReadOnlyDictionary<string, string>? NamingPlaceholders { get; init; }

    [JsonPropertyName("invalidCharactersReplaceWith")]
    public string? InvalidCharactersReplaceWith { get; init; }

    [JsonPropertyName("collisionSuffixPattern")]
    public string? CollisionSuffixPattern { get; init; }

    [JsonPropertyName("overwrite")]
    public bool Overwrite { get; init; }

    [JsonPropertyName("neverLarger")]
    public required NeverLargerRules NeverLarger { get; init; }

    // Optional: an absent Reporting (or an absent Statuses inside it) is how a file predating
    // 1.1.0 reads, which is exactly the case Validate must refuse rather than defaulted.
    [JsonPropertyName("reporting")]
    public ReportingRules? Reporting { get; init; }
}

public sealed class TransparentToJpegRules
{
    /// <summary>The background colour offered first, as an sRGB hex triplet.</summary>
    [JsonPropertyName("default")]
    public string? Default { get; init; }
}
