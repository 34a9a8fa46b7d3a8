using System.Runtime.InteropServices;

namespace Norlalix.Core.Interop;

/// <summary>
/// The encode exports of <c>norlalix_codecs</c>. Each takes the image, its
/// format's options, a progress callback that returns 0 to ask for a stop, and
/// the buffer the library allocates for the output; that buffer is freed with
/// <see cref="BufferFree"/>.
/// </summary>
internal static partial class NativeCodecs
{
    [DllImport(LibraryName, EntryPoint = "norlalix_jpeg_encode", ExactSpelling = true)]
    internal static extern unsafe int JpegEncode(
        CodecImage* image,
        JpegOptions* options,
        delegate* unmanaged<void*, uint, int> progress,
        void* progressUserData,
        CodecBuffer* outEncoded);

    [DllImport(LibraryName, EntryPoint = "norlalix_png_encode", ExactSpelling = true)]
    internal static extern unsafe int PngEncode(
        CodecImage* image,
        PngOptions* options,
        delegate* unmanaged<void*, uint, int> progress,
        void* progressUserData,
        CodecBuffer* outEncoded);

    [DllImport(LibraryName, EntryPoint = "norlalix_webp_encode", ExactSpelling = true)]
    internal static extern unsafe int WebpEncode(
        CodecImage* image,
        WebpOptions* options,
        delegate* unmanaged<void*, uint, int> progress,
        void* progressUserData,
        CodecBuffer* outEncoded);

    [DllImport(LibraryName, EntryPoint = "norlalix_avif_encode", ExactSpelling = true)]
    internal static extern unsafe int AvifEncode(
        CodecImage* image,
        AvifOptions* options,
        delegate* unmanaged<void*, uint, int> progress,
        void* progressUserData,
        CodecBuffer* outEncoded);
}
