/*
 * Builds a lookup from each output format to the single encoder that writes it, and refuses a
 * second encoder for a format already taken. Resolve returns that encoder or throws
 * UnsupportedImageFormatException, with a separate message for HEIC. ResolveOutputFormat picks the
 * format a conversion writes: an explicit request wins, then the rules' keep-original mapping,
 * then the source format if an encoder exists for it. The dictionary and SupportedOutputFormats
 * are filled once in the constructor and not changed afterwards.
 */
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Maps each output format to the one encoder that writes it.
/// </summary>
public sealed class ImageEncoderRegistry : IImageEncoderRegistry
{
    private readonly Dictionary<ImageFormat, IImageEncoder> _encoders;

    public ImageEncoderRegistry(IEnumerable<IImageEncoder> encoders)
    {
        ArgumentNullException.ThrowIfNull(encoders);

        _encoders = new Dictionary<ImageFormat, IImageEncoder>();
        foreach (var encoder in encoders)
        {
            // TryAdd returns false when an earlier encoder already holds this Format, so a
            // duplicate stops construction instead of replacing the earlier encoder.
            if (!_encoders.TryAdd(encoder.Format, encoder))
            {
                throw new ArgumentException(
                    $"Two encoders claim {encoder.Format}. One encoder per format: the " +
                    "registry is how the pipeline knows which library wrote a file.",
                    nameof(encoders));
            }
        }

        // The key set is copied once here, so it matches the dictionary only because no member
        // adds encoders later.
        SupportedOutputFormats = _encoders.Keys.ToHashSet();
    }

    /// <summary>
    /// A registry with the JPEG, PNG, WebP and AVIF encoders.
    /// </summary>
    public static ImageEncoderRegistry CreateDefault() =>
        new(
        [
            new JpegImageEncoder(),
            new PngImageEncoder(),
            new WebpImageEncoder(),
            new AvifImageEncoder(),
        ]);

    /// <inheritdoc />
    public IReadOnlySet<ImageFormat> SupportedOutputFormats { get; }

    /// <inheritdoc />
    public IImageEncoder Resolve(ImageFormat format)
    {
        if (_encoders.TryGetValue(format, out var encoder))
        {
            return encoder;
        }

        // HEIC gets its own message that names JPEG, and every other missing format gets a generic
        // message with its display name.
        var reason = format == ImageFormat.Heic
            ? "Norlalix does not write HEIC. HEIC files are saved as JPEG."
            : $"Norlalix has no encoder for {ImageFormatInfo.DisplayName(format)}.";

        throw new UnsupportedImageFormatException(reason, format);
    }

    /// <inheritdoc />
    public ImageFormat ResolveOutputFormat(ImageFormat sourceFormat, ImageFormat? requested, ConvertRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);

        // A requested format is returned as-is, even when no encoder is registered for it.
        if (requested is { } chosen)
        {
            return chosen;
        }

        var id = ImageFormatInfo.ToSpecId(sourceFormat)
            ?? throw new UnsupportedImageFormatException(
                "Norlalix could not identify this file's format.", sourceFormat);

        // This throws only when nothing was requested, because a requested format has already been
        // returned above.
        var mapping = rules.KeepOriginalMapping
            ?? throw new InvalidOperationException(
                "spec/presets.json is missing convert.keepOriginalMapping, which decides what " +
                "'keep original' writes for a container Norlalix cannot encode.");

        // A mapping entry takes priority over the source's own encoder. An entry whose target does
        // not parse falls through to the next check.
        if (mapping.TryGetValue(id, out var mapped)
            && ImageFormatInfo.TryParseSpecId(mapped, out var remapped))
        {
            return remapped;
        }

        // With no usable entry, the source format is kept if it can be written; with the default
        // registry, an unmapped PNG stays PNG.
        if (_encoders.ContainsKey(sourceFormat))
        {
            return sourceFormat;
        }

        throw new UnsupportedImageFormatException(
            $"'Keep original' has no mapping for {ImageFormatInfo.DisplayName(sourceFormat)}, and " +
            "Norlalix cannot write that format.", sourceFormat);
    }
}
