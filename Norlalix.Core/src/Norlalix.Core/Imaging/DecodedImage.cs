using System.Buffers;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Pixels in memory, tightly packed rows in <see cref="Layout"/>, with what the
/// source said about them. Disposing returns the pixel buffer.
/// </summary>
public sealed class DecodedImage : IDisposable
{
    public int PixelWidth { get; init; }
    public int PixelHeight { get; init; }
    public PixelLayout Layout { get; init; }

    /// <summary>Bytes per row.</summary>
    public int Stride { get; init; }

    public required IMemoryOwner<byte> Buffer { get; init; }

    /// <summary>The <see cref="Stride"/> × <see cref="PixelHeight"/> bytes of <see cref="Buffer"/>.</summary>
    public ReadOnlyMemory<byte> Pixels => Buffer.Memory[..(Stride * PixelHeight)];

    public long PixelCount => (long)PixelWidth * PixelHeight;
    public ReadOnlyMemory<byte> IccProfile { get; init; }

    /// <summary>Some pixel's alpha is below full.</summary>
    public bool HasTransparency { get; init; }

    public ImageFormat SourceFormat { get; init; }
    public ExifOrientation SourceOrientation { get; init; }
    public bool WasCmyk { get; init; }

    /// <summary>Metadata blocks by <see cref="Metadata.MetadataBlockNames"/> name.</summary>
    public IReadOnlyDictionary<string, ReadOnlyMemory<byte>> Metadata { get; init; } =
        new Dictionary<string, ReadOnlyMemory<byte>>();

    public void Dispose() => Buffer.Dispose();
}
