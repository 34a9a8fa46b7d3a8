/*
 * Encodes a decoded image as AVIF through the native codec. It keeps the Exif and XMP blocks the
 * metadata policy allows and fills AvifOptions from the request. It then pins the pixel, ICC and
 * metadata spans and calls AvifEncode, passing a progress callback that stops the encoder once the
 * token is cancelled. The status and output buffer go to Complete, which throws on failure and
 * otherwise wraps the bytes in an EncodedImage.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class AvifImageEncoder
{
    private static unsafe EncodedImage Encode(DecodedImage image, EncodeRequest request, int maxThreads, CancellationToken cancellationToken)
    {
        // Disposed only when the method returns, so the flag and the cancellation registration
        // outlive the native call.
        using var progress = new NativeEncoderSupport.NativeProgress(cancellationToken);
        var (exif, xmp) = NativeEncoderSupport.OptionalBlocks(image, request.MetadataPolicy);

        // 0 lets the library choose the bit depth from the source.
        var bitDepth = request.FormatSettings switch
        {
            AvifSettings avif => avif.BitDepth,
            LosslessAvifSettings lossless => lossless.BitDepth,
            _ => 0,
        };

        var options = new AvifOptions
        {
            StructSize = (uint)sizeof(AvifOptions),
            Quality = (int)request.Quality,
            // Neither settings type carries these: alpha is kept exact, and
            // the image is not split into tiles.
            QualityAlpha = 100,
            AutoTiling = 0,
            Speed = request.Effort,
            Chroma = NativeEncoderSupport.ToNativeChroma(request.ChromaSubsampling),
            BitDepth = bitDepth,
            Lossless = request.Lossless ? 1 : 0,
            WriteIcc = NativeEncoderSupport.WriteIccFlag(image),
            WriteOptionalMetadata = request.MetadataPolicy == MetadataPolicy.KeepOptional ? 1 : 0,
            MaxThreads = maxThreads,
        };

        // Starts zeroed so that Complete can tell, from a null Data, whether the encoder allocated
        // anything.
        var buffer = default(CodecBuffer);
        int status;
        // The pointers are valid only inside these fixed blocks, so building the struct and
        // encoding must both happen within them. An empty span pins to a null pointer.
        fixed (byte* pixels = image.Pixels.Span)
        fixed (byte* icc = image.IccProfile.Span)
        fixed (byte* exifBytes = exif.Span)
        fixed (byte* xmpBytes = xmp.Span)
        {
            var codecImage = NativeEncoderSupport.BuildImage(
                image, pixels, icc, image.IccProfile.Length, exifBytes, exif.Length, xmpBytes, xmp.Length);
            status = NativeCodecs.AvifEncode(
                &codecImage, &options, &NativeEncoderSupport.NativeProgress.Report, progress.State, &buffer);
        }

        // HasIccProfile reports the flag that was sent, whether or not the library embedded
        // anything.
        return NativeEncoderSupport.Complete(status, buffer, ImageFormat.Avif, request.Quality, image, options.WriteIcc != 0);
    }
}
