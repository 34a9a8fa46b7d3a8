/*
 * Shared plumbing for the native encoders. Each encoder creates a NativeProgress, picks metadata
 * with OptionalBlocks and WriteIccFlag, and pins its buffers. It then fills a CodecImage with
 * BuildImage, calls its codec, and hands the status and buffer to Complete. Complete turns them
 * into an EncodedImage or an exception. WithKeptJpegSegments then rewrites JPEG output to carry
 * the source's IPTC and comment segments.
 */
using System.Buffers;
using System.Runtime.InteropServices;
using Norlalix.Core.Imaging.Metadata;
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

internal static class NativeEncoderSupport
{
    /// <summary>
    /// Only stores the pointers; the caller must keep them pinned until the native call returns. A
    /// block of zero or negative length is passed as a null pointer with length 0, so empty means
    /// absent.
    /// </summary>
    internal static unsafe CodecImage BuildImage(
        DecodedImage image,
        byte* pixels,
        byte* icc,
        int iccLength,
        byte* exif,
        int exifLength,
        byte* xmp,
        int xmpLength) => new()
        {
            StructSize = (uint)sizeof(CodecImage),
            Width = (uint)image.PixelWidth,
            Height = (uint)image.PixelHeight,
            Stride = (uint)image.Stride,
            Layout = (int)image.Layout,
            Pixels = pixels,
            IccProfile = iccLength > 0 ? icc : null,
            IccProfileLength = (uint)Math.Max(0, iccLength),
            Exif = exifLength > 0 ? exif : null,
            ExifLength = (uint)Math.Max(0, exifLength),
            Xmp = xmpLength > 0 ? xmp : null,
            XmpLength = (uint)Math.Max(0, xmpLength),
        };

    /// <summary>
    /// On success the native buffer is wrapped in a NativeCodecBuffer, which becomes the
    /// EncodedImage's Buffer.
    /// </summary>
    internal static unsafe EncodedImage Complete(
        int status,
        CodecBuffer buffer,
        ImageFormat format,
        double quality,
        DecodedImage image,
        bool wroteIcc)
    {
        if (status != 0)
        {
            // Every encoder frees its own buffer on failure; this covers one
            // that did not free what it allocated.
            if (buffer.Data != null)
            {
                var doomed = buffer;
                NativeCodecs.BufferFree(&doomed);
            }

            // Cancellation reported by the codec surfaces as the same exception type as token
            // cancellation, though this one carries no token.
            if ((CodecStatus)status == CodecStatus.Cancelled)
            {
                throw new OperationCanceledException();
            }

            throw new ImageEncodeException(format, DescribeStatus(status, format));
        }

        var owned = new NativeCodecBuffer(buffer);
        return new EncodedImage
        {
            Buffer = owned,
            ByteLength = owned.Length,
            Format = format,
            QualityUsed = quality,
            Size = new PixelSize(image.PixelWidth, image.PixelHeight),
            HasIccProfile = wroteIcc,
        };
    }

    private static string DescribeStatus(int status, ImageFormat format)
    {
        var name = ImageFormatInfo.DisplayName(format);
        // Unknown codes fall to the last arm, which shows the raw number: status 7 reads "… failed
        // (code 7)."
        return (CodecStatus)status switch
        {
            CodecStatus.InvalidArgument => $"Norlalix could not write this image as {name}.",
            CodecStatus.OutOfMemory => "There was not enough memory to write this image.",
            CodecStatus.EncodeFailed => $"Writing this image as {name} failed.",
            CodecStatus.Unsupported => $"This build of Norlalix cannot write {name} this way.",
            CodecStatus.PixelLayout => $"This image's pixel format cannot be written as {name}.",
            _ => $"Writing this image as {name} failed (code {status}).",
        };
    }

    /// <summary>
    /// Any other value maps to 0.
    /// </summary>
    internal static int ToNativeChroma(ChromaSubsampling subsampling) => subsampling switch
    {
        ChromaSubsampling.Chroma444 => 444,
        ChromaSubsampling.Chroma422 => 422,
        ChromaSubsampling.Chroma420 => 420,
        _ => 0,
    };

    /// <summary>
    /// Puts the source's IPTC and JPEG comment segments back into an encoded
    /// JPEG when the policy keeps all metadata.
    /// </summary>
    internal static EncodedImage WithKeptJpegSegments(EncodedImage encoded, DecodedImage image, MetadataPolicy policy)
    {
        // Any policy other than KeepOptional returns the same instance unchanged.
        if (policy != MetadataPolicy.KeepOptional)
        {
            return encoded;
        }

        // A missing key leaves a default, empty memory, so a missing block and an empty one are
        // treated alike.
        image.Metadata.TryGetValue("iptc", out var iptc);
        image.Metadata.TryGetValue("jpeg_comments", out var comments);
        if (iptc.IsEmpty && comments.IsEmpty)
        {
            return encoded;
        }

        var bytes = JpegSegments.InsertIptcAndComments(encoded.Bytes, iptc, comments);
        var kept = new EncodedImage
        {
            Buffer = new ArrayMemoryOwner(bytes),
            ByteLength = bytes.Length,
            Format = encoded.Format,
            QualityUsed = encoded.QualityUsed,
            Size = encoded.Size,
            HasIccProfile = encoded.HasIccProfile,
        };
        // The original is disposed only after its bytes are copied into the new array. The
        // returned image owns a managed array.
        encoded.Dispose();
        return kept;
    }

    internal static (ReadOnlyMemory<byte> Exif, ReadOnlyMemory<byte> Xmp) OptionalBlocks(DecodedImage image, MetadataPolicy policy)
    {
        // Only StripOptional drops the blocks. Any other policy hands them over, while each
        // encoder sets WriteOptionalMetadata only for KeepOptional.
        if (policy == MetadataPolicy.StripOptional)
        {
            return (ReadOnlyMemory<byte>.Empty, ReadOnlyMemory<byte>.Empty);
        }

        image.Metadata.TryGetValue("exif", out var exif);
        image.Metadata.TryGetValue("xmp", out var xmp);
        return (exif, xmp);
    }

    /// <summary>
    /// The flag depends only on whether the source has a profile, not on the metadata policy.
    /// </summary>
    internal static int WriteIccFlag(DecodedImage image) => !image.IccProfile.IsEmpty ? 1 : 0;

    /// <summary>
    /// Dispose is empty; the array is left to the garbage collector.
    /// </summary>
    private sealed class ArrayMemoryOwner : IMemoryOwner<byte>
    {
        private readonly byte[] _array;

        public ArrayMemoryOwner(byte[] array)
        {
            _array = array;
        }

        public Memory<byte> Memory => _array;

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A native flag that the encoder's progress callback reads to learn that
    /// the job was cancelled.
    /// </summary>
    internal sealed class NativeProgress : IDisposable
    {
        private readonly CancellationTokenRegistration _registration;
        private unsafe int* _flag;

        internal unsafe NativeProgress(CancellationToken cancellationToken)
        {
            // Native memory keeps the flag at a fixed address that the native callback can read.
            // If the token is already cancelled, Register runs the callback at once, so the flag
            // is 1 before encoding starts.
            _flag = (int*)NativeMemory.AllocZeroed(sizeof(int));
            _registration = cancellationToken.Register(state => *(int*)(nint)state! = 1, (nint)_flag);
        }

        internal unsafe void* State => _flag;

        /// <summary>Returns 0 to stop the encoder once cancelled, otherwise 1.</summary>
        [UnmanagedCallersOnly]
        internal static unsafe int Report(void* userData, uint permille)
            => userData != null && *(int*)userData != 0 ? 0 : 1;

        public unsafe void Dispose()
        {
            // The registration is disposed first: its Dispose waits for a running callback, so the
            // callback cannot write to freed memory.
            _registration.Dispose();
            if (_flag != null)
            {
                NativeMemory.Free(_flag);
                _flag = null;
            }
        }
    }
}
