/*
 * Maps a preset's WebP quality, lossless flag and method onto an encode request, and runs the
 * encode on a thread-pool task that can be cancelled before it starts.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class WebpImageEncoder : IImageEncoder
{
    public ImageFormat Format => ImageFormat.Webp;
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
            Quality = preset.Webp.Quality,
            Lossless = preset.Webp.Lossless,
            Effort = preset.Webp.Method,
            ChromaSubsampling = ChromaSubsampling.Auto,
            MetadataPolicy = MetadataPolicy.KeepOptional,
            FormatSettings = preset.Webp,
        };
    }

    public Task<EncodedImage> EncodeAsync(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(image);
        ArgumentNullException.ThrowIfNull(request);
        // An already-cancelled token throws straight away instead of returning a cancelled task.
        cancellationToken.ThrowIfCancellationRequested();
        return Task.Run(() => Encode(image, request, cancellationToken), cancellationToken);
    }
}
