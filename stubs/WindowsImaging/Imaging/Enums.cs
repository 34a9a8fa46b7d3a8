// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the imaging enums, with the numeric values Windows gives them (only the members used).

namespace Windows.Graphics.Imaging;

public enum BitmapFlip
{
    None = 0,
    Horizontal = 1,
    Vertical = 2,
}

/// <summary>Rotation, clockwise.</summary>
public enum BitmapRotation
{
    None = 0,
    Clockwise90Degrees = 1,
    Clockwise180Degrees = 2,
    Clockwise270Degrees = 3,
}

public enum BitmapPixelFormat
{
    Unknown = 0,
    /// <summary>4 × 16-bit little-endian: R, G, B, A.</summary>
    Rgba16 = 12,
    /// <summary>One 16-bit little-endian grey value.</summary>
    Gray16 = 57,
    /// <summary>One 8-bit grey value.</summary>
    Gray8 = 62,
    /// <summary>4 × 8-bit: B, G, R, A.</summary>
    Bgra8 = 87,
}

public enum BitmapAlphaMode
{
    /// <summary>Colour values not multiplied by alpha.</summary>
    Straight = 1,
}

public enum ExifOrientationMode
{
    /// <summary>The file's orientation tag is not applied; only the given transform is.</summary>
    IgnoreExifOrientation = 0,
}

public enum ColorManagementMode
{
    /// <summary>Colour values as stored (a CMYK source is still turned into RGB, by plain arithmetic).</summary>
    DoNotColorManage = 0,
    /// <summary>Converted to sRGB through the file's embedded ICC profile.</summary>
    ColorManageToSRgb = 1,
}
