/*
 * These classes are the in-memory form of a preset catalog read from JSON with System.Text.Json,
 * each property tied to its key by JsonPropertyName. PresetCatalog is the root: it holds the named
 * presets plus rule sections for resize, metadata, target size, decode, colour, conversion,
 * output, lossless mode, custom quality and conformance, most defined further down. The only
 * behaviour is preset lookup. The first FindPreset or ResolveDefaultPreset call builds a
 * case-insensitive dictionary from Presets, and every later lookup reuses it.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Norlalix.Core.Presets;

public sealed class PresetCatalog
{
    /// <summary>
    /// Both constants are fixed on the type rather than read from JSON, and they are separate from
    /// the Version property. The major number 1 matches the first component of "1.1.0".
    /// </summary>
    public const int SupportedSpecMajorVersion = 1;
    public const string ExpectedSpecVersion = "1.1.0";

    /// <summary>
    /// This stays null until the first lookup. After that it holds the dictionary built from
    /// Presets, and the init-only properties mean Presets cannot be swapped for another list
    /// afterwards.
    /// </summary>
    private Dictionary<string, Preset>? _index;

    [JsonPropertyName("version")]
    public required string Version { get; init; }

    [JsonPropertyName("status")]
    public string? Status { get; init; }

    [JsonPropertyName("specDocument")]
    public string? SpecDocument { get; init; }

    /// <summary>
    /// This is an id looked up case-insensitively against Preset.Id. Deserialization does not check
    /// that it matches a preset, so an unmatched id shows up only as a null from
    /// ResolveDefaultPreset.
    /// </summary>
    [JsonPropertyName("defaultPreset")]
    public required string DefaultPreset { get; init; }

    [JsonPropertyName("presets")]
    public required IReadOnlyList<Preset> Presets { get; init; }

    [JsonPropertyName("resize")]
    public required ResizeRules Resize { get; init; }

    [JsonPropertyName("metadata")]
    public required MetadataRules Metadata { get; init; }

    [JsonPropertyName("targetSize")]
    public required TargetSizeRules TargetSize { get; init; }

    [JsonPropertyName("decode")]
    public required DecodeRules Decode { get; init; }

    [JsonPropertyName("colorManagement")]
    public required ColorManagementRules ColorManagement { get; init; }

    [JsonPropertyName("convert")]
    public required ConvertRules Convert { get; init; }

    [JsonPropertyName("output")]
    public required OutputRules Output { get; init; }

    /// <summary>
    /// These last three sections are nullable and not required, so an absent key leaves them null.
    /// Readers must null-check them, unlike the required sections above.
    /// </summary>
    [JsonPropertyName("losslessMode")]
    public LosslessModeRules? LosslessMode { get; init; }

    [JsonPropertyName("customQuality")]
    public CustomQualityRules? CustomQuality { get; init; }

    [JsonPropertyName("conformance")]
    public ConformanceRules? Conformance { get; init; }

    /// <summary>
    /// This returns the preset whose Id matches ignoring case, or null when nothing matches. The
    /// parameter is declared non-nullable, but a null still gets through the whitespace test below.
    /// </summary>
    public Preset? FindPreset(string id)
    {
        // Null, empty or whitespace ids return early, so they never trigger building the index.
        if (string.IsNullOrWhiteSpace(id)) return null;
        return Index.TryGetValue(id, out var preset) ? preset : null;
    }

    /// <summary>
    /// This is null when DefaultPreset names no preset in the list. For example, "Balanced" finds a
    /// preset whose Id is "balanced", but "balanced " does not, because the comparer does not trim.
    /// </summary>
    public Preset? ResolveDefaultPreset() => FindPreset(DefaultPreset);

    /// <summary>
    /// The ??= operator builds the dictionary only when the cache is still null, so BuildIndex runs
    /// once per catalog instance in single-threaded use.
    /// </summary>
    private Dictionary<string, Preset> Index => _index ??= BuildIndex();

    private Dictionary<string, Preset> BuildIndex()
    {
        // OrdinalIgnoreCase compares ids without regard to culture, so the same two ids match or
        // differ the same way on every machine.
        var index = new Dictionary<string, Preset>(StringComparer.OrdinalIgnoreCase);
        foreach (var preset in Presets)
        {
            // The indexer overwrites instead of throwing, so the last preset with a given id wins.
            // With ids "web" then "WEB", both "web" and "Web" resolve to the second preset.
            index[preset.Id] = preset;
        }

        return index;
    }
}

public sealed class Preset
{
    [JsonPropertyName("id")]
    public required string Id { get; init; }

    [JsonPropertyName("name")]
    public required string Name { get; init; }

    [JsonPropertyName("jpeg")]
    public required JpegSettings Jpeg { get; init; }

    [JsonPropertyName("png")]
    public required PngSettings Png { get; init; }

    [JsonPropertyName("webp")]
    public required WebpSettings Webp { get; init; }

    [JsonPropertyName("avif")]
    public required AvifSettings Avif { get; init; }
}

public sealed class JpegSettings
{
    /// <summary>A fraction, 0 to 1.</summary>
    [JsonPropertyName("quality")]
    public required double Quality { get; init; }

    [JsonPropertyName("chromaSubsampling")]
    public ChromaSubsampling ChromaSubsampling { get; init; }

    [JsonPropertyName("progressive")]
    public bool Progressive { get; init; }
}

public sealed class PngSettings
{
    [JsonPropertyName("effort")]
    public int Effort { get; init; }

    [JsonPropertyName("interlace")]
    public bool Interlace { get; init; }

    /// <summary>
    /// This keeps the raw JSON value unparsed. It is null when the key is absent, and its shape is
    /// not constrained by this type.
    /// </summary>
    [JsonPropertyName("lossyIfLicensed")]
    public JsonElement? LossyIfLicensed { get; init; }
}

public sealed class WebpSettings
{
    /// <summary>
    /// WebP and AVIF quality are integers, unlike the fractional JPEG quality above. Code that
    /// converts between them must scale rather than copy.
    /// </summary>
    [JsonPropertyName("quality")]
    public required int Quality { get; init; }

    [JsonPropertyName("lossless")]
    public bool Lossless { get; init; }

    [JsonPropertyName("method")]
    public int Method { get; init; }

    /// <summary>
    /// The initializer runs before deserialization fills the object, so 100 applies only when the
    /// key is absent.
    /// </summary>
    [JsonPropertyName("alphaQuality")]
    public int AlphaQuality { get; init; } = 100;

    [JsonPropertyName("exact")]
    public bool Exact { get; init; }
}

public sealed class AvifSettings
{
    [JsonPropertyName("quality")]
    public required int Quality { get; init; }

    [JsonPropertyName("speed")]
    public int Speed { get; init; }

    [JsonPropertyName("chromaSubsampling")]
    public ChromaSubsampling ChromaSubsampling { get; init; }

    /// <summary>
    /// When the key is missing this defaults to 8. The lossless AVIF settings below have no such
    /// initializer.
    /// </summary>
    [JsonPropertyName("bitDepth")]
    public int BitDepth { get; init; } = 8;
}

public sealed class NeverLargerRules
{
    [JsonPropertyName("enforce")]
    public required bool Enforce { get; init; }

    [JsonPropertyName("comparison")]
    public required string Comparison { get; init; }

    [JsonPropertyName("onTrigger")]
    public required string OnTrigger { get; init; }

    [JsonPropertyName("statusLabel")]
    public required string StatusLabel { get; init; }

    [JsonPropertyName("scope")]
    public string? Scope { get; init; }

    [JsonPropertyName("exemptWhenRequested")]
    public IReadOnlyList<string>? ExemptWhenRequested { get; init; }

    [JsonPropertyName("exemptionNote")]
    public string? ExemptionNote { get; init; }

    [JsonPropertyName("retryAtFloorFirst")]
    public NeverLargerRetryRules? RetryAtFloorFirst { get; init; }

    [JsonPropertyName("buildGate")]
    public string? BuildGate { get; init; }
}

public sealed class NeverLargerRetryRules
{
    /// <summary>
    /// A const is not bound to any JSON key. It is a fixed id that code can compare against strings
    /// such as SkipWhen.
    /// </summary>
    public const string FloorEncodeAlreadyMadeId = "floorEncodeAlreadyMade";

    [JsonPropertyName("whenRequested")]
    public required IReadOnlyList<string> WhenRequested { get; init; }

    /// <summary>
    /// This is a required plain int with no range check here, so zero or a negative count
    /// deserializes unchanged.
    /// </summary>
    [JsonPropertyName("attempts")]
    public required int Attempts { get; init; }

    [JsonPropertyName("skipWhen")]
    public string? SkipWhen { get; init; }

    [JsonPropertyName("skipWhenNote")]
    public string? SkipWhenNote { get; init; }
}

public sealed class ReportingRules
{
    /// <summary>
    /// Null and an empty list are different results after deserialization: null means the key was
    /// absent.
    /// </summary>
    [JsonPropertyName("statuses")]
    public IReadOnlyList<ReportingStatus>? Statuses { get; init; }
}

public sealed class ReportingStatus
{
    [JsonPropertyName("id")]
    public required string Id { get; init; }

    [JsonPropertyName("rowLabel")]
    public required string RowLabel { get; init; }

    [JsonPropertyName("meaning")]
    public string? Meaning { get; init; }
}

public sealed class LosslessModeRules
{
    [JsonPropertyName("jpeg")]
    public LosslessJpegSettings? Jpeg { get; init; }

    /// <summary>
    /// This reuses PngSettings, so lossless PNG carries LossyIfLicensed as well. JPEG, WebP and
    /// AVIF use dedicated lossless types.
    /// </summary>
    [JsonPropertyName("png")]
    public PngSettings? Png { get; init; }

    [JsonPropertyName("webp")]
    public LosslessWebpSettings? Webp { get; init; }

    [JsonPropertyName("avif")]
    public LosslessAvifSettings? Avif { get; init; }
}

public sealed class LosslessJpegSettings
{
    [JsonPropertyName("method")]
    public string? Method { get; init; }

    [JsonPropertyName("progressive")]
    public bool Progressive { get; init; }

    [JsonPropertyName("note")]
    public string? Note { get; init; }
}

public sealed class LosslessWebpSettings
{
    [JsonPropertyName("lossless")]
    public bool Lossless { get; init; }

    [JsonPropertyName("quality")]
    public int Quality { get; init; }

    [JsonPropertyName("method")]
    public int Method { get; init; }

    [JsonPropertyName("exact")]
    public bool Exact { get; init; }
}

public sealed class LosslessAvifSettings
{
    [JsonPropertyName("lossless")]
    public bool Lossless { get; init; }

    [JsonPropertyName("quality")]
    public int Quality { get; init; }

    [JsonPropertyName("chromaSubsampling")]
    public ChromaSubsampling ChromaSubsampling { get; init; }

    [JsonPropertyName("speed")]
    public int Speed { get; init; }

    /// <summary>
    /// There is no initializer, so an absent key yields 0, not the 8 used in AvifSettings.
    /// </summary>
    [JsonPropertyName("bitDepth")]
    public int BitDepth { get; init; }
}

public sealed class CustomQualityRules
{
    [JsonPropertyName("scale")]
    public required string Scale { get; init; }

    /// <summary>
    /// Keys and values are kept as plain strings. Nothing here interprets them or checks them
    /// against the presets.
    /// </summary>
    [JsonPropertyName("mapping")]
    public IReadOnlyDictionary<string, string>? Mapping { get; init; }

    /// <summary>
    /// This is a plain bool, so an absent key reads as false.
    /// </summary>
    [JsonPropertyName("clampToTargetSizeBounds")]
    public bool ClampToTargetSizeBounds { get; init; }

    [JsonPropertyName("otherSettingsFrom")]
    public string? OtherSettingsFrom { get; init; }
}

public sealed class ConformanceRules
{
    [JsonPropertyName("testImageSet")]
    public required string TestImageSet { get; init; }

    [JsonPropertyName("perImageFacts")]
    public ConformanceFileRules? PerImageFacts { get; init; }

    [JsonPropertyName("expectations")]
    public ConformanceFileRules? Expectations { get; init; }

    [JsonPropertyName("similarity")]
    public ConformanceSimilarityRules? Similarity { get; init; }

    /// <summary>
    /// As a non-nullable double, an absent key reads as 0, which cannot be told apart from an
    /// explicit 0 tolerance.
    /// </summary>
    [JsonPropertyName("sizeTolerance")]
    public double SizeTolerance { get; init; }

    [JsonPropertyName("failBuildWhen")]
    public IReadOnlyList<string>? FailBuildWhen { get; init; }

    [JsonPropertyName("medianReductionTarget")]
    public ConformanceAggregateTarget? MedianReductionTarget { get; init; }

    [JsonPropertyName("speedTarget")]
    public ConformanceSpeedTarget? SpeedTarget { get; init; }

    [JsonPropertyName("reportedThroughput")]
    public ConformanceReportedThroughput? ReportedThroughput { get; init; }
}

public sealed class ConformanceSimilarityRules
{
    [JsonPropertyName("metric")]
    public string? Metric { get; init; }

    [JsonPropertyName("channel")]
    public string? Channel { get; init; }

    [JsonPropertyName("window")]
    public string? Window { get; init; }

    [JsonPropertyName("computedAt")]
    public string? ComputedAt { get; init; }

    /// <summary>
    /// This is null when the key is absent. Each entry pairs a string key with a minimum score as a
    /// double.
    /// </summary>
    [JsonPropertyName("minimum")]
    public IReadOnlyDictionary<string, double>? Minimum { get; init; }

    /// <summary>
    /// This reads as false when the key is absent, so an omitted flag counts the same as an
    /// explicit false.
    /// </summary>
    [JsonPropertyName("measured")]
    public bool Measured { get; init; }
}

public sealed class ConformanceAggregateTarget
{
    [JsonPropertyName("preset")]
    public string? Preset { get; init; }

    [JsonPropertyName("subset")]
    public string? Subset { get; init; }

    [JsonPropertyName("outputFormat")]
    public string? OutputFormat { get; init; }

    /// <summary>
    /// Being nullable, this lets an absent minimum be told apart from a stated 0 percent.
    /// </summary>
    [JsonPropertyName("minimumPercent")]
    public double? MinimumPercent { get; init; }

    [JsonPropertyName("measured")]
    public bool Measured { get; init; }

    [JsonPropertyName("measuredOn")]
    public string? MeasuredOn { get; init; }

    [JsonPropertyName("measurements")]
    public IReadOnlyList<ConformanceAggregateMeasurement>? Measurements { get; init; }

    [JsonPropertyName("measuredNote")]
    public string? MeasuredNote { get; init; }
}

public sealed class ConformanceAggregateMeasurement
{
    [JsonPropertyName("platform")]
    public string? Platform { get; init; }

    [JsonPropertyName("medianPercent")]
    public double? MedianPercent { get; init; }

    [JsonPropertyName("minPercent")]
    public double? MinPercent { get; init; }

    [JsonPropertyName("maxPercent")]
    public double? MaxPercent { get; init; }

    [JsonPropertyName("note")]
    public string? Note { get; init; }
}

public sealed class ConformanceSpeedTarget
{
    [JsonPropertyName("images")]
    public int? Images { get; init; }

    [JsonPropertyName("megapixels")]
    public double? Megapixels { get; init; }

    [JsonPropertyName("inputFormat")]
    public string? InputFormat { get; init; }

    [JsonPropertyName("outputFormat")]
    public string? OutputFormat { get; init; }

    [JsonPropertyName("preset")]
    public string? Preset { get; init; }

    [JsonPropertyName("maxSeconds")]
    public double? MaxSeconds { get; init; }

    [JsonPropertyName("hardware")]
    public string? Hardware { get; init; }

    [JsonPropertyName("measured")]
    public bool Measured { get; init; }

    [JsonPropertyName("measuredNote")]
    public string? MeasuredNote { get; init; }

    [JsonPropertyName("scopeNote")]
    public string? ScopeNote { get; init; }
}

public sealed class ConformanceReportedThroughput
{
    /// <summary>
    /// This is false when the key is missing.
    /// </summary>
    [JsonPropertyName("gates")]
    public bool Gates { get; init; }

    [JsonPropertyName("note")]
    public string? Note { get; init; }

    [JsonPropertyName("measurements")]
    public IReadOnlyList<ReportedThroughputMeasurement>? Measurements { get; init; }
}

public sealed class ReportedThroughputMeasurement
{
    [JsonPropertyName("platform")]
    public string? Platform { get; init; }

    [JsonPropertyName("path")]
    public string? Path { get; init; }

    [JsonPropertyName("preset")]
    public string? Preset { get; init; }

    [JsonPropertyName("source")]
    public string? Source { get; init; }

    [JsonPropertyName("filesPerSecond")]
    public double? FilesPerSecond { get; init; }

    [JsonPropertyName("note")]
    public string? Note { get; init; }
}

public sealed class ConformanceFileRules
{
    /// <summary>
    /// Path is the only required member, so a file-rules object without it does not deserialize.
    /// </summary>
    [JsonPropertyName("path")]
    public required string Path { get; init; }

    [JsonPropertyName("note")]
    public string? Note { get; init; }

    [JsonPropertyName("requiredFieldsPerPair")]
    public IReadOnlyList<string>? RequiredFieldsPerPair { get; init; }
}
