// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the transform applied while pixels are read.

namespace Windows.Graphics.Imaging;

/// <summary>A flip and a clockwise rotation; the flip is applied first.</summary>
public sealed class BitmapTransform
{
    public BitmapFlip Flip { get; set; }

    public BitmapRotation Rotation { get; set; }
}
