// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: an in-memory stream and a writer, just enough to carry a file's bytes to BitmapDecoder.

using Windows.Foundation;

namespace Windows.Storage.Streams;

/// <summary>A stream that can be written to.</summary>
public interface IOutputStream : IDisposable
{
    /// <summary>Writes the bytes at the stream's position and moves past them.</summary>
    internal void Write(byte[] bytes);
}

/// <summary>A stream with a position that can be written to and read from.</summary>
public interface IRandomAccessStream : IDisposable
{
    /// <summary>An output stream that writes into this stream, starting at <paramref name="position"/>.</summary>
    IOutputStream GetOutputStreamAt(ulong position);

    /// <summary>Moves the read position.</summary>
    void Seek(ulong position);

    /// <summary>A copy of the bytes from the read position to the end.</summary>
    internal byte[] ReadToEnd();
}

/// <summary>A random-access stream held in a byte array.</summary>
public sealed class InMemoryRandomAccessStream : IRandomAccessStream
{
    private byte[] _data = [];
    private int _length;
    private ulong _position;
    private bool _disposed;

    public IOutputStream GetOutputStreamAt(ulong position)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        return new OutputStream(this, position);
    }

    public void Seek(ulong position)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        _position = position;
    }

    public void Dispose()
    {
        _disposed = true;
        _data = [];
        _length = 0;
    }

    byte[] IRandomAccessStream.ReadToEnd()
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        var start = (int)Math.Min(_position, (ulong)_length);
        return _data.AsSpan(start, _length - start).ToArray();
    }

    private void WriteAt(ulong position, byte[] bytes)
    {
        ObjectDisposedException.ThrowIf(_disposed, this);
        var end = checked((int)position + bytes.Length);
        if (end > _data.Length)
        {
            Array.Resize(ref _data, Math.Max(end, _data.Length * 2));
        }

        bytes.CopyTo(_data, (int)position);
        _length = Math.Max(_length, end);
    }

    /// <summary>A writing view of the stream; closing it leaves the stream open.</summary>
    private sealed class OutputStream(InMemoryRandomAccessStream owner, ulong position) : IOutputStream
    {
        private ulong _position = position;

        void IOutputStream.Write(byte[] bytes)
        {
            owner.WriteAt(_position, bytes);
            _position += (ulong)bytes.Length;
        }

        public void Dispose()
        {
        }
    }
}

/// <summary>
/// Buffers bytes and stores them into an output stream. Disposing it closes the stream unless the
/// stream was detached first.
/// </summary>
public sealed class DataWriter : IDisposable
{
    private readonly List<byte> _pending = [];
    private IOutputStream? _stream;

    public DataWriter(IOutputStream outputStream)
    {
        ArgumentNullException.ThrowIfNull(outputStream);
        _stream = outputStream;
    }

    public void WriteBytes(byte[] value)
    {
        ArgumentNullException.ThrowIfNull(value);
        _pending.AddRange(value);
    }

    /// <summary>Writes the buffered bytes to the stream; the result is how many were written.</summary>
    public DataWriterStoreOperation StoreAsync()
    {
        var stream = _stream ?? throw new InvalidOperationException("The DataWriter has no stream.");
        var bytes = _pending.ToArray();
        _pending.Clear();
        stream.Write(bytes);
        return new DataWriterStoreOperation(Task.FromResult((uint)bytes.Length));
    }

    /// <summary>Lets go of the stream so that disposing the writer leaves it open.</summary>
    public IOutputStream DetachStream()
    {
        var stream = _stream ?? throw new InvalidOperationException("The DataWriter has no stream.");
        _stream = null;
        return stream;
    }

    public void Dispose()
    {
        _stream?.Dispose();
        _stream = null;
    }
}

/// <summary>The operation <see cref="DataWriter.StoreAsync"/> returns; its result is the byte count stored.</summary>
public sealed class DataWriterStoreOperation : IAsyncOperation<uint>
{
    private readonly Task<uint> _task;

    internal DataWriterStoreOperation(Task<uint> task) => _task = task;

    Task<uint> IAsyncOperation<uint>.Task => _task;
}
