using System.Buffers;

namespace Norlalix.Core.Interop;

/// <summary>
/// Bytes that <c>norlalix_codecs</c> allocated, seen as memory. Disposing
/// hands them back to the library, once.
/// </summary>
internal sealed unsafe class NativeCodecBuffer : MemoryManager<byte>
{
    private CodecBuffer _buffer;
    private int _disposed;

    internal NativeCodecBuffer(CodecBuffer buffer)
    {
        try
        {
            Length = checked((int)buffer.Length);
        }
        catch (OverflowException)
        {
            NativeCodecs.BufferFree(&buffer);
            throw;
        }

        _buffer = buffer;
    }

    /// <summary>The number of bytes.</summary>
    internal int Length { get; }

    public override Span<byte> GetSpan()
    {
        ObjectDisposedException.ThrowIf(Volatile.Read(ref _disposed) != 0, this);
        return new Span<byte>(_buffer.Data, Length);
    }

    /// <summary>Native memory never moves, so pinning only hands out the address.</summary>
    public override MemoryHandle Pin(int elementIndex = 0) => new(_buffer.Data + elementIndex);

    public override void Unpin()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
        {
            return;
        }

        fixed (CodecBuffer* buffer = &_buffer)
        {
            NativeCodecs.BufferFree(buffer);
        }
    }
}
