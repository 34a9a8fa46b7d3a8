using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class JpegImageEncoder
{
    private static unsafe EncodedImage Encode(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        using var progress = new NativeEncoderSupport.NativeProgress(cancellationToken);
        var (exif, xmp) = NativeEncoderSupport.OptionalBlocks(image, request.MetadataPolicy);

        var progressive = request.FormatSettings switch
        {
            JpegSettings jpeg => jpeg.Progressive,
            LosslessJpegSettings lossless => lossless.Progressive,
            _ => false,
        };

        // JPEG cannot store pixels losslessly. A lossless request that reaches
        // the encoder (no quality ceiling in the catalog) gets the closest
        // thing: full quality with full-resolution colour. Quality is a 0-1
        // fraction.
        var quality = request.Lossless ? 1d : request.Quality;
        var options = new JpegOptions
        {
            StructSize = (uint)sizeof(JpegOptions),
            Quality = (float)quality,
            Chroma = request.Lossless ? 444 : NativeEncoderSupport.ToNativeChroma(request.ChromaSubsampling),
            Progressive = progressive ? 1 : 0,
            // Neither settings type carries these; libjpeg-turbo has no trellis
            // quantisation, scan optimisation or alternative tables.
            Trellis = 0,
            OptimizeScans = 0,
            QuantTable = 0,
            Smoothing = 0,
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
            status = NativeCodecs.JpegEncode(
                &codecImage, &options, &NativeEncoderSupport.NativeProgress.Report, progress.State, &buffer);
        }

        var encoded = NativeEncoderSupport.Complete(status, buffer, ImageFormat.Jpeg, quality, image, options.WriteIcc != 0);
        return NativeEncoderSupport.WithKeptJpegSegments(encoded, image, request.MetadataPolicy);
    }
}
