/*
 * Turns a preset's AVIF settings into an encode request and runs the encode on a thread-pool task.
 * BuildRequest copies the quality, speed and chroma choices from the preset, and EncodeAsync hands
 * the image, request and thread limit to Encode.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class AvifImageEncoder : IImageEncoder
{
    public int MaxThreads { get; init; }
    public ImageFormat Format => ImageFormat.Avif;
    public bool SupportsLossless => true;

    public bool SupportsAlpha => true;
    public bool SupportsTargetSizeSearch => true;
    public bool IsThreadSafe => true;

    public EncodeRequest BuildRequest(Preset preset, PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(preset);
        ArgumentNullException.ThrowIfNull(catalog);
        return new EncodeRequest
        {
            Quality = preset.Avif.Quality,
            Lossless = false,
            Effort = preset.Avif.Speed,
            ChromaSubsampling = preset.Avif.ChromaSubsampling,
            MetadataPolicy = MetadataPolicy.KeepOptional,
            FormatSettings = preset.Avif,
        };
    }

    public Task<EncodedImage> EncodeAsync(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(image);
        ArgumentNullException.ThrowIfNull(request);
        // Checking here makes an already-cancelled token throw straight away, before any task is
        // queued.
        cancellationToken.ThrowIfCancellationRequested();
        // The lambda captures this local value instead of the encoder instance.
        var threads = MaxThreads;
        return Task.Run(() => Encode(image, request, threads, cancellationToken), cancellationToken);
    }
}
