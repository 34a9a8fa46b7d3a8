using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Internal choices made when turning a file into pixels.
/// </summary>
public sealed record DecodeOptions
{
    public required DecodeRules Rules { get; init; }
    public required ColorManagementRules ColorManagement { get; init; }
    public bool KeepOptionalMetadata { get; init; } = true;
}

/// <summary>
/// The result of inspecting an image without converting its pixels beyond the
/// first frame.
/// </summary>
public readonly record struct ImageProbe(
    ImageFormat Format,
    PixelSize Size,
    int FrameCount,
    bool HasAlphaChannel);
