/*
 * Declares the enums for resize modes, chroma subsampling, image formats, pixel layouts, per-file
 * outcomes and EXIF orientation. It also declares the interface that loads a preset catalog,
 * either with no argument or from UTF-8 JSON bytes.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using Norlalix.Core.Pipeline;

namespace Norlalix.Core.Presets;

public enum ResizeMode
{
    None = 0,
    Width = 1,
    Height = 2,
    LongestEdge = 3,
    Percentage = 4,
    ExactCrop = 5,
}

public enum ChromaSubsampling
{
    Auto = 0,
    Chroma444 = 1,
    Chroma422 = 2,
    Chroma420 = 3,
}

public enum ImageFormat
{
    Unknown = 0,
    Jpeg = 1,
    Png = 2,
    Webp = 3,
    Avif = 4,
    Gif = 5,
    Bmp = 6,
    Tiff = 7,
    Heic = 8,
    Keep = 9,
}

public enum PixelLayout
{
    Unknown = 0,
    Bgra8 = 1,
    Bgra8Premultiplied = 2,
    Rgb8 = 3,
    Gray8 = 4,
    Rgba16 = 5,
    Gray16 = 6,
}

public enum ProcessStatus
{
    Saved = 0,
    Kept = 1,
    OverTarget = 2,
    Larger = 3,
    Failed = 4,
}

/// <summary>
/// Members are the EXIF orientation tag's values 1 to 8; with no zero member, a default value
/// matches no name.
/// </summary>
public enum ExifOrientation
{
    Normal = 1,
    FlipHorizontal = 2,
    Rotate180 = 3,
    FlipVertical = 4,
    Transpose = 5,
    Rotate90 = 6,
    Transverse = 7,
    Rotate270 = 8,
}

public interface IPresetCatalogLoader
{
    PresetCatalog Load();

    PresetCatalog Load(ReadOnlySpan<byte> utf8Json);
}
