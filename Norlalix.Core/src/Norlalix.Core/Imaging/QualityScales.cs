using Norlalix.Core.Interop;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Per-format quality scales and the bounds of the Target Size search.
/// </summary>
public static partial class QualityScales
{
    /// <summary>
    /// The per-job encode request. <see cref="CompressionKind.CustomQuality"/>
    /// maps the slider onto the format's quality scale;
    /// <see cref="CompressionKind.Lossless"/> switches to the format's lossless
    /// rule set.
    /// </summary>
    public static EncodeRequest ForJob(IImageEncoder encoder, BatchJob job, PresetCatalog catalog, MetadataPolicy metadata)
    {
        ArgumentNullException.ThrowIfNull(encoder);
        ArgumentNullException.ThrowIfNull(job);
        ArgumentNullException.ThrowIfNull(catalog);

        var request = encoder.BuildRequest(job.Preset, catalog) with { MetadataPolicy = metadata };
        switch (job.Compression.Kind)
        {
            case CompressionKind.CustomQuality when job.Compression.CustomQuality is { } slider:
                // The slider takes its other settings from the preset the
                // catalog's custom-quality rule names; falls back to the
                // chosen preset itself when none is named or found.
                var sharing = catalog.CustomQuality?.OtherSettingsFrom is { } share
                    ? catalog.FindPreset(share) ?? job.Preset
                    : job.Preset;
                var sharedFormat = encoder.BuildRequest(sharing, catalog) with { MetadataPolicy = metadata };
                return sharedFormat with
                {
                    Quality = MapCustomQuality(encoder.Format, slider, sharedFormat.Quality),
                };
            case CompressionKind.Lossless:
                // The lossless rule set, as a whole: its chroma
                // subsampling belongs to it.
                return WithLossless(request, encoder.Format, catalog);
            default:
                return request;
        }
    }

    /// <summary>
    /// Switches the request to lossless. Where the catalog has a lossless rule
    /// set for the format, its settings replace the request's; otherwise only
    /// the lossless flag is set.
    /// </summary>
    public static EncodeRequest WithLossless(EncodeRequest request, ImageFormat format, PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(catalog);

        var lossless = catalog.LosslessMode;
        return format switch
        {
            ImageFormat.Jpeg => request with
            {
                Lossless = true,
                FormatSettings = lossless?.Jpeg ?? request.FormatSettings,
            },
            ImageFormat.Png when lossless?.Png is { } pngMode => request with
            {
                Lossless = true,
                Effort = pngMode.Effort,
                FormatSettings = pngMode,
            },
            ImageFormat.Webp when lossless?.Webp is { } webpMode => request with
            {
                Lossless = true,
                Quality = webpMode.Quality,
                Effort = webpMode.Method,
                FormatSettings = webpMode,
            },
            ImageFormat.Avif when lossless?.Avif is { } avifMode => request with
            {
                Lossless = true,
                Quality = avifMode.Quality,
                Effort = avifMode.Speed,
                ChromaSubsampling = avifMode.ChromaSubsampling,
                FormatSettings = avifMode,
            },
            _ => request with { Lossless = true },
        };
    }

    /// <summary>
    /// Clamps a candidate quality to [<c>Floor</c>, <c>Ceiling</c>], snaps it
    /// to the nearest whole multiple of <c>Step</c>, and clamps it again. A
    /// missing floor or ceiling is replaced by the candidate itself; a missing
    /// or non-positive step leaves the clamped candidate as it is.
    /// </summary>
    public static double Quantise(double quality, TargetSizeBounds bounds)
    {
        ArgumentNullException.ThrowIfNull(bounds);
        var floor = bounds.Floor ?? quality;
        var ceiling = bounds.Ceiling ?? quality;
        var step = bounds.Step ?? 0d;

        var clamped = Math.Clamp(quality, Math.Min(floor, ceiling), Math.Max(floor, ceiling));
        if (step <= 0d)
        {
            return clamped;
        }

        // Snap in decimal so a stored step such as 0.02 does not pick up a
        // binary-rounding error.
        var stepDecimal = (decimal)step;
        // The floor may be above the ceiling, so the smaller of the two is
        // the lower limit.
        return Math.Clamp(
            (double)(Math.Round((decimal)clamped / stepDecimal, 0, MidpointRounding.AwayFromZero) * stepDecimal),
            Math.Min(floor, ceiling),
            Math.Max(floor, ceiling));
    }

    /// <summary>
    /// The format's Target Size entry, or <c>null</c> when the rules name no
    /// bounds for it.
    /// </summary>
    public static TargetSizeBounds? BoundsFor(ImageFormat format, TargetSizeRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);
        var id = ImageFormatInfo.ToSpecId(format);
        return id is not null && rules.Bounds.TryGetValue(id, out var bounds) ? bounds : null;
    }

    /// <summary>The quality floor of the Target Size search, or <c>null</c>
    /// when the format has no bounds, its bounds have no floor, or they cannot
    /// be searched.</summary>
    public static double? FloorFor(ImageFormat format, TargetSizeRules rules)
    {
        var bounds = BoundsFor(format, rules);
        return bounds is { Floor: { } floor } && IsSearchable(bounds) ? floor : null;
    }

    /// <summary>The upper bound on quality-probe encodes for <paramref name="format"/>:
    /// the rules' overall maximum, lowered by the format's own cap when it has
    /// one, and never below one.</summary>
    public static int IterationCapFor(ImageFormat format, TargetSizeRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);

        var cap = rules.MaxIterations;
        var id = ImageFormatInfo.ToSpecId(format);
        if (id is not null
            && rules.IterationCapByFormat is { } perFormatCaps
            && perFormatCaps.TryGetValue(id, out var perFormatCap))
        {
            cap = Math.Min(cap, perFormatCap);
        }

        return Math.Max(1, cap);
    }

    /// <summary>
    /// Maps a <see cref="CompressionKind.CustomQuality"/> slider value (1-100)
    /// onto the format's encoder quality: a fraction for JPEG, the value as it
    /// is for WebP and AVIF, and the preset's own quality for any other
    /// format. The result is not clamped here.
    /// </summary>
    public static double MapCustomQuality(ImageFormat format, int uiQuality, double presetQuality) => format switch
    {
        ImageFormat.Jpeg => uiQuality / 100d,
        ImageFormat.Webp or ImageFormat.Avif => uiQuality,
        _ => presetQuality,
    };
}
