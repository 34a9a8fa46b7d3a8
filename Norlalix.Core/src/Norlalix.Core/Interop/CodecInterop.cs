/*
 * Declares the boundary to the native codec library. It holds a status enum, sequential-layout
 * structs for buffers, images and per-format encoder options, and P/Invoke entry points for AVIF
 * decoding, lossless JPEG optimisation, buffer release and library queries. Every pointer argument
 * refers to storage that the caller supplies.
 */
using System.Buffers;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Norlalix.Core.Io;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Interop;

/// <summary>
/// Zero is success and every failure value is negative, so one sign check separates success from
/// failure before the specific case is read.
/// </summary>
internal enum CodecStatus
{
    Ok = 0,
    InvalidArgument = -1,
    OutOfMemory = -2,
    EncodeFailed = -3,
    Unsupported = -4,
    Cancelled = -5,
    PixelLayout = -6,
}

/// <summary>
/// Sequential layout keeps the fields in declared order, so the struct lines up field by field with
/// the native definition it is passed to by pointer.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct CodecBuffer
{
    internal unsafe byte* Data;
    internal ulong Length;
    internal unsafe void* Opaque;
}

[StructLayout(LayoutKind.Sequential)]
internal struct CodecImage
{
    internal uint StructSize;
    internal uint Width;
    internal uint Height;
    /// <summary>
    /// Pixels are described by Width, Height and Stride, the byte count per row. Each metadata
    /// pointer below travels with its own length field.
    /// </summary>
    internal uint Stride;
    internal int Layout;
    internal unsafe byte* Pixels;
    internal unsafe byte* IccProfile;
    internal uint IccProfileLength;
    internal unsafe byte* Exif;
    internal uint ExifLength;
    internal unsafe byte* Xmp;
    internal uint XmpLength;
}

[StructLayout(LayoutKind.Sequential)]
internal struct JpegOptions
{
    internal uint StructSize;
    internal float Quality;
    internal int Chroma;
    /// <summary>
    /// Flags are int rather than bool, which keeps the struct blittable so it can cross the
    /// boundary without marshalling.
    /// </summary>
    internal int Progressive;
    internal int Trellis;
    internal int OptimizeScans;
    internal int QuantTable;
    internal int Smoothing;
    internal int WriteIcc;
    internal int WriteOptionalMetadata;
}

[StructLayout(LayoutKind.Sequential)]
internal struct PngOptions
{
    internal uint StructSize;
    internal int Effort;
    internal int Interlace;
    internal int LosslessReductions;
    internal int WriteIcc;
    internal int WriteOptionalMetadata;
}

[StructLayout(LayoutKind.Sequential)]
internal struct AvifOptions
{
    internal uint StructSize;
    internal int Quality;
    internal int QualityAlpha;
    internal int Speed;
    internal int Chroma;
    internal int BitDepth;
    internal int AutoTiling;
    internal int Lossless;
    internal int WriteIcc;
    internal int WriteOptionalMetadata;
    internal int MaxThreads;
}

[StructLayout(LayoutKind.Sequential)]
internal struct WebpOptions
{
    internal uint StructSize;
    internal int Quality;
    internal int Method;
    internal int AlphaQuality;
    internal int SharpYuv;
    internal int Lossless;
    internal int Exact;
    internal int WriteIcc;
    internal int WriteOptionalMetadata;
}

internal static partial class NativeCodecs
{
    /// <summary>
    /// Every import below binds to this single module name.
    /// </summary>
    internal const string LibraryName = "norlalix_codecs";

    /// <summary>
    /// ExactSpelling stops the runtime from trying suffixed variants of the entry point name.
    /// Pointer arguments must stay fixed in memory for the whole call.
    /// </summary>
    [DllImport(LibraryName, EntryPoint = "norlalix_avif_decode", ExactSpelling = true)]
    internal static extern unsafe int AvifDecode(
        byte* avifBytes,
        ulong avifLength,
        CodecBuffer* outPixels,
        uint* outWidth,
        uint* outHeight,
        uint* outStride,
        CodecBuffer* outIccProfile);

    /// <summary>
    /// Takes a pointer to the same CodecBuffer type that AvifDecode and JpegOptimiseLossless fill.
    /// </summary>
    [DllImport(LibraryName, EntryPoint = "norlalix_buffer_free", ExactSpelling = true)]
    internal static extern unsafe void BufferFree(CodecBuffer* buffer);

    [DllImport(LibraryName, EntryPoint = "norlalix_jpeg_optimise_lossless", ExactSpelling = true)]
    internal static extern unsafe int JpegOptimiseLossless(
        byte* jpegBytes,
        ulong jpegLength,
        int progressive,
        CodecBuffer* outBuffer);

    [DllImport(LibraryName, EntryPoint = "norlalix_version_string", ExactSpelling = true)]
    internal static extern unsafe int VersionString(byte* buffer, int bufferLength);

    [DllImport(LibraryName, EntryPoint = "norlalix_has_lossy_png", ExactSpelling = true)]
    internal static extern int HasLossyPng();
}
