// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the decoded pixels that BitmapDecoder.GetPixelDataAsync returns.

namespace Windows.Graphics.Imaging;

public sealed class PixelDataProvider
{
    private readonly byte[] _pixels;

    internal PixelDataProvider(byte[] pixels) => _pixels = pixels;

    /// <summary>The pixels, rows tightly packed, in the format that was asked for.</summary>
    public byte[] DetachPixelData() => _pixels;
}
