using System.Buffers;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The result of an encode.
/// </summary>
public sealed class EncodedImage : IDisposable
{
    /// <summary>
    /// The encoder's output buffer. Dispose the EncodedImage and the buffer goes back; copy what you
    /// need before then.
    /// </summary>
    public required IMemoryOwner<byte> Buffer { get; init; }

    /// <summary>Meaningful length inside <see cref="Buffer"/>.</summary>
    public required int ByteLength { get; init; }

    public ReadOnlyMemory<byte> Bytes => Buffer.Memory[..ByteLength];

    public required ImageFormat Format { get; init; }

    /// <summary>
    /// What the encoder actually ran at.
    /// </summary>
    public double QualityUsed { get; init; }

    /// <summary>The size actually written.</summary>
    public PixelSize Size { get; init; }

    public bool HasIccProfile { get; init; }

    public void Dispose() => Buffer.Dispose();
}
