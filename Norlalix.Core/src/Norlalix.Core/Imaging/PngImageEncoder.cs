/*
 * Builds lossless PNG encode requests from a preset and runs the encode on a thread-pool task.
 * Only the preset's effort reaches the request, besides the settings object itself.
 */
using Norlalix.Core.Interop;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public sealed partial class PngImageEncoder : IImageEncoder
{
    public ImageFormat Format => ImageFormat.Png;
    public bool SupportsLossless => true;

    public bool SupportsAlpha => true;
    /// <summary>
    /// PNG output is always lossless here, so there is no quality value to search over for a target
    /// size.
    /// </summary>
    public bool SupportsTargetSizeSearch => false;
    public bool IsThreadSafe => true;

    public EncodeRequest BuildRequest(Preset preset, PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(preset);
        ArgumentNullException.ThrowIfNull(catalog);
        return new EncodeRequest
        {
            Quality = double.NaN,
            Lossless = true,
            Effort = preset.Png.Effort,
            ChromaSubsampling = ChromaSubsampling.Auto,
            MetadataPolicy = MetadataPolicy.KeepOptional,
            FormatSettings = preset.Png,
        };
    }

    public Task<EncodedImage> EncodeAsync(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(image);
        ArgumentNullException.ThrowIfNull(request);
        cancellationToken.ThrowIfCancellationRequested();
        return Task.Run(() => Encode(image, request, cancellationToken), cancellationToken);
    }
}
