namespace Norlalix.Core.Imaging;

/// <summary>
/// An image's width and height in pixels.
/// </summary>
public readonly record struct PixelSize(int Width, int Height)
{
    /// <summary>Width times height, counted without overflow.</summary>
    public long PixelCount => (long)Width * Height;
}

/// <summary>
/// A rectangle of pixels: its top-left corner and its size.
/// </summary>
public readonly record struct PixelRect(int X, int Y, int Width, int Height);
