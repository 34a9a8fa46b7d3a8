using System.Buffers;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Decoded pixel storage rented from the shared pool and returned to it when
/// the image is disposed.
/// </summary>
internal sealed class PooledPixelBuffer : IMemoryOwner<byte>
{
    private readonly int _length;
    private byte[]? _array;

    private PooledPixelBuffer(byte[] array, int length)
    {
        _array = array;
        _length = length;
    }

    public Memory<byte> Memory
    {
        get
        {
            var array = _array;
            return array is null
                ? throw new ObjectDisposedException(nameof(PooledPixelBuffer))
                : array.AsMemory(0, _length);
        }
    }

    internal static PooledPixelBuffer Rent(int length)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(length);

        // The rented array may be larger than requested, so only the requested
        // length is cleared and exposed.
        var array = ArrayPool<byte>.Shared.Rent(length);
        Array.Clear(array, 0, length);
        return new PooledPixelBuffer(array, length);
    }

    public void Dispose()
    {
        var array = Interlocked.Exchange(ref _array, null);
        if (array is not null)
        {
            ArrayPool<byte>.Shared.Return(array);
        }
    }
}
