using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// How a format is spelled everywhere else: the preset JSON, the "keep original" remap table, file
/// extensions and the UI.
/// </summary>
public static class ImageFormatInfo
{
    public const string StaticGifId = "gif-static";
    public const string KeepOriginalId = "keep-original";

    /// <summary>
    /// The <c>formats</c> key used by <c>spec/presets.json</c>, or <c>null</c> for a format that has none.
    /// </summary>
    public static string? ToSpecId(ImageFormat format) => format switch
    {
        ImageFormat.Jpeg => "jpeg",
        ImageFormat.Png => "png",
        ImageFormat.Webp => "webp",
        ImageFormat.Avif => "avif",
        ImageFormat.Gif => StaticGifId,
        ImageFormat.Bmp => "bmp",
        ImageFormat.Tiff => "tiff",
        ImageFormat.Heic => "heic",
        _ => null,
    };

    /// <summary>
    /// Accepts the spec ids (<c>jpeg</c>, <c>webp</c>) and their aliases (<c>jpg</c>,
    /// <c>gif-animated</c>, <c>tiff-multi-page</c>).
    /// </summary>
    public static bool TryParseSpecId(string id, out ImageFormat format)
    {
        format = ImageFormat.Unknown;

        if (string.IsNullOrWhiteSpace(id))
        {
            return false;
        }

        switch (id.Trim().ToLowerInvariant())
        {
            case "jpeg" or "jpg":
                format = ImageFormat.Jpeg; return true;
            case "png":
                format = ImageFormat.Png; return true;
            case "webp":
                format = ImageFormat.Webp; return true;
            case "avif":
                format = ImageFormat.Avif; return true;
            case "gif" or StaticGifId or "gif-animated":
                format = ImageFormat.Gif; return true;
            case "bmp":
                format = ImageFormat.Bmp; return true;
            case "tiff" or "tif" or "tiff-multi-page":
                format = ImageFormat.Tiff; return true;
            case "heic" or "heif" or "heic-when-hevc-extension-installed":
                format = ImageFormat.Heic; return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The dot-prefixed extension a written file uses. Not a set of all accepted extensions: that is
    /// <see cref="Extensions" />.
    /// </summary>
    public static string Extension(ImageFormat format) => format switch
    {
        ImageFormat.Jpeg => ".jpg",
        ImageFormat.Png => ".png",
        ImageFormat.Webp => ".webp",
        ImageFormat.Avif => ".avif",
        ImageFormat.Gif => ".gif",
        ImageFormat.Bmp => ".bmp",
        ImageFormat.Tiff => ".tif",
        ImageFormat.Heic => ".heic",
        _ => throw new ArgumentOutOfRangeException(nameof(format), format, "No file extension is defined for this format."),
    };

    /// <summary>Dot-prefixed, lower-case, and <i>every</i> extension the format reads under.</summary>
    public static IReadOnlyList<string> Extensions(ImageFormat format) => format switch
    {
        ImageFormat.Jpeg => [".jpg", ".jpeg", ".jpe", ".jfif"],
        ImageFormat.Png => [".png"],
        ImageFormat.Webp => [".webp"],
        ImageFormat.Avif => [".avif"],
        ImageFormat.Gif => [".gif"],
        ImageFormat.Bmp => [".bmp", ".dib"],
        ImageFormat.Tiff => [".tif", ".tiff"],
        ImageFormat.Heic => [".heic", ".heif", ".hif"],
        _ => [],
    };

    /// <summary>
    /// The name the UI shows for a format; <c>"Unknown"</c> for <see cref="ImageFormat.Unknown"/>.
    /// </summary>
    public static string DisplayName(ImageFormat format) => format switch
    {
        ImageFormat.Jpeg => "JPEG",
        ImageFormat.Png => "PNG",
        ImageFormat.Webp => "WebP",
        ImageFormat.Avif => "AVIF",
        ImageFormat.Gif => "GIF",
        ImageFormat.Bmp => "BMP",
        ImageFormat.Tiff => "TIFF",
        ImageFormat.Heic => "HEIC",
        _ => "Unknown",
    };

    /// <summary>Whether the format can carry transparency, and therefore needs no background colour for a transparent source.</summary>
    /// <remarks>
    /// Membership in <c>formatsWithAlpha</c> is the definition.
    /// </remarks>
    public static bool SupportsAlpha(ImageFormat format, ConvertRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);
        var alpha = rules.FormatsWithAlpha
            ?? throw new InvalidOperationException(
                "spec/presets.json is missing convert.formatsWithAlpha, which decides whether a " +
                "transparent source needs a background colour.");
        if (ToSpecId(format) is not { } id)
        {
            return false;
        }

        for (var i = 0; i < alpha.Count; i++)
        {
            if (string.Equals(alpha[i], id, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The <see cref="ImageFormat"/> a file's <b>extension</b> names, for callers that have a path but
    /// not bytes to sniff. This is the cheap answer that does not read the file.
    /// </summary>
    /// <returns>
    /// <see cref="ImageFormat.Unknown"/> for an extension no known format uses.
    /// </returns>
    public static ImageFormat FromExtension(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return ImageFormat.Unknown;
        }

        var extension = Path.GetExtension(path);
        if (extension.Length == 0)
        {
            return ImageFormat.Unknown;
        }

        foreach (var format in DisplayOrder)
        {
            foreach (var known in Extensions(format))
            {
                if (string.Equals(extension, known, StringComparison.OrdinalIgnoreCase))
                {
                    return format;
                }
            }
        }

        return ImageFormat.Unknown;
    }

    /// <summary>Every format in display order.</summary>
    public static IReadOnlyList<ImageFormat> DisplayOrder { get; } =
    [
        ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Webp, ImageFormat.Avif,
        ImageFormat.Gif, ImageFormat.Bmp, ImageFormat.Tiff, ImageFormat.Heic,
    ];
}
