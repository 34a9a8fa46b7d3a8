/*
 * Builds JPEG encode requests from presets, runs pixel encoding on thread-pool tasks, and also
 * re-saves existing JPEG bytes losslessly through the native codec library. Optimise pins the
 * input, lets the native side fill a CodecBuffer, and either frees that buffer on failure or hands
 * it to a NativeCodecBuffer inside the returned EncodedImage.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class JpegImageEncoder : IImageEncoder, ILosslessJpegOptimiser
{
    public ImageFormat Format => ImageFormat.Jpeg;
    public bool SupportsLossless => true;

    public bool SupportsAlpha => false;
    public bool SupportsTargetSizeSearch => true;
    public bool IsThreadSafe => true;

    public EncodeRequest BuildRequest(Preset preset, PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(preset);
        ArgumentNullException.ThrowIfNull(catalog);
        return new EncodeRequest
        {
            Quality = preset.Jpeg.Quality,
            Lossless = false,
            Effort = 0,
            ChromaSubsampling = preset.Jpeg.ChromaSubsampling,
            MetadataPolicy = MetadataPolicy.KeepOptional,
            FormatSettings = preset.Jpeg,
        };
    }

    public Task<EncodedImage> EncodeAsync(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(image);
        ArgumentNullException.ThrowIfNull(request);
        cancellationToken.ThrowIfCancellationRequested();
        return Task.Run(() => Encode(image, request, cancellationToken), cancellationToken);
    }

    public Task<EncodedImage> OptimiseAsync(ReadOnlyMemory<byte> original, bool progressive, CancellationToken cancellationToken)
    {
        // The token is checked only before queuing. Once Optimise has started it runs to
        // completion.
        cancellationToken.ThrowIfCancellationRequested();
        return Task.Run(() => Optimise(original, progressive), cancellationToken);
    }

    private static unsafe EncodedImage Optimise(ReadOnlyMemory<byte> original, bool progressive)
    {
        // Empty input is rejected here, before any pinning or native call.
        if (original.IsEmpty)
        {
            throw new ImageEncodeException(ImageFormat.Jpeg, "There were no bytes to optimise.");
        }

        var buffer = default(CodecBuffer);
        NativeCodecBuffer result;
        int rc;
        // The span is pinned so the native call gets a stable pointer for the length of the call.
        fixed (byte* source = &original.Span.GetPinnableReference())
        {
            rc = NativeCodecs.JpegOptimiseLossless(source, (ulong)original.Length, progressive ? 1 : 0, &buffer);
        }

        if (rc != 0)
        {
            // On failure the native side may still have allocated output. Freeing it here stops
            // that memory from leaking, since nothing else will own it.
            if (buffer.Data != null)
            {
                var copy = buffer;
                NativeCodecs.BufferFree(&copy);
            }

            throw new ImageEncodeException(ImageFormat.Jpeg, "Norlalix could not re-save this JPEG without changing its pixels.");
        }

        // From here the NativeCodecBuffer owns the native memory, and callers reach it through
        // EncodedImage.Buffer.
        result = new NativeCodecBuffer(buffer);
        return new EncodedImage
        {
            Buffer = result,
            ByteLength = result.Length,
            Format = ImageFormat.Jpeg,
            QualityUsed = double.NaN,
            Size = default,
            HasIccProfile = true,
        };
    }
}
