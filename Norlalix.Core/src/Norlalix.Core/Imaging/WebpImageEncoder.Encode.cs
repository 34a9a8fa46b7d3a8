/*
 * Turns a decoded image into WebP bytes through the native library. The request and its format
 * settings fill a WebpOptions struct. The pixel, ICC, EXIF and XMP buffers are pinned while a
 * native image is built over them and WebpEncode runs. Complete then turns the status and the
 * filled buffer into the EncodedImage. The progress object, tied to the cancellation token, is
 * disposed only when the method returns, so its state outlives the native call.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class WebpImageEncoder
{
    private static unsafe EncodedImage Encode(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        using var progress = new NativeEncoderSupport.NativeProgress(cancellationToken);
        var (exif, xmp) = NativeEncoderSupport.OptionalBlocks(image, request.MetadataPolicy);

        // The lossless rule set carries no alpha quality; 100 keeps alpha exact.
        var (alphaQuality, exact) = request.FormatSettings switch
        {
            WebpSettings webp => (webp.AlphaQuality, webp.Exact),
            LosslessWebpSettings lossless => (100, lossless.Exact),
            _ => (100, false),
        };

        var options = new WebpOptions
        {
            StructSize = (uint)sizeof(WebpOptions),
            Quality = (int)request.Quality,
            Method = request.Effort,
            AlphaQuality = alphaQuality,
            // Neither settings type carries sharp YUV.
            SharpYuv = 0,
            Lossless = request.Lossless ? 1 : 0,
            Exact = exact ? 1 : 0,
            WriteIcc = NativeEncoderSupport.WriteIccFlag(image),
            WriteOptionalMetadata = request.MetadataPolicy == MetadataPolicy.KeepOptional ? 1 : 0,
        };

        // Starts empty; the native call fills it, and it is then handed to Complete along with the
        // status.
        var buffer = default(CodecBuffer);
        int status;
        // The pointers are valid only inside these fixed blocks, so the native image and the
        // encode call must both stay within them.
        fixed (byte* pixels = image.Pixels.Span)
        fixed (byte* icc = image.IccProfile.Span)
        fixed (byte* exifBytes = exif.Span)
        fixed (byte* xmpBytes = xmp.Span)
        {
            var codecImage = NativeEncoderSupport.BuildImage(
                image, pixels, icc, image.IccProfile.Length, exifBytes, exif.Length, xmpBytes, xmp.Length);
            status = NativeCodecs.WebpEncode(
                &codecImage, &options, &NativeEncoderSupport.NativeProgress.Report, progress.State, &buffer);
        }

        return NativeEncoderSupport.Complete(status, buffer, ImageFormat.Webp, request.Quality, image, options.WriteIcc != 0);
    }
}
