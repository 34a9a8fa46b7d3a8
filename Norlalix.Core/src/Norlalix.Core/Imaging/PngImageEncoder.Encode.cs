/*
 * Encodes as PNG through the native codec, in the same sequence as the other encoders: pick
 * metadata, pin buffers, build the image, encode, then Complete. Only Effort, the interlace choice
 * and the metadata flags reach the codec. request.Quality is not in the options; it is only
 * recorded as QualityUsed.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class PngImageEncoder
{
    private static unsafe EncodedImage Encode(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        using var progress = new NativeEncoderSupport.NativeProgress(cancellationToken);
        var (exif, xmp) = NativeEncoderSupport.OptionalBlocks(image, request.MetadataPolicy);

        // False for null or any other settings type, so interlacing is on only when PngSettings
        // asks for it.
        var interlace = request.FormatSettings is PngSettings { Interlace: true };
        var options = new PngOptions
        {
            StructSize = (uint)sizeof(PngOptions),
            Effort = request.Effort,
            Interlace = interlace ? 1 : 0,
            // No settings type carries this. Dropping an alpha channel that is
            // opaque everywhere, or colour that is gray everywhere, changes no
            // pixel, so it is always on.
            LosslessReductions = 1,
            WriteIcc = NativeEncoderSupport.WriteIccFlag(image),
            WriteOptionalMetadata = request.MetadataPolicy == MetadataPolicy.KeepOptional ? 1 : 0,
        };

        var buffer = default(CodecBuffer);
        int status;
        fixed (byte* pixels = image.Pixels.Span)
        fixed (byte* icc = image.IccProfile.Span)
        fixed (byte* exifBytes = exif.Span)
        fixed (byte* xmpBytes = xmp.Span)
        {
            var codecImage = NativeEncoderSupport.BuildImage(
                image, pixels, icc, image.IccProfile.Length, exifBytes, exif.Length, xmpBytes, xmp.Length);
            status = NativeCodecs.PngEncode(
                &codecImage, &options, &NativeEncoderSupport.NativeProgress.Report, progress.State, &buffer);
        }

        // The request's quality is reported as used, even though the PNG options never carried it.
        return NativeEncoderSupport.Complete(status, buffer, ImageFormat.Png, request.Quality, image, options.WriteIcc != 0);
    }
}
