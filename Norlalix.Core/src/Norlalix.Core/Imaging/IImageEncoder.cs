using Norlalix.Core.Presets;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Encodes premultiplied BGRA32 into one output format.
///
/// Encoders are stateless apart from construction-time capability probing, so one
/// instance is shared across the batch runner's worker tasks; see
/// <see cref="IsThreadSafe"/>.
/// </summary>
public interface IImageEncoder
{
    ImageFormat Format { get; }

    /// <summary>Whether the codec offers a zero-loss mode distinct from its quality scale.</summary>
    bool SupportsLossless { get; }

    /// <summary>Whether the container holds an alpha channel. False formats composite onto white.</summary>
    bool SupportsAlpha { get; }

    /// <summary>
    /// Whether the codec re-encodes between attempts (a quality search) rather than once.
    /// False only for the lossless JPEG path, so a caller deciding whether to mark a run
    /// "optimised" can ask the codec instead of hard-coding its format.
    /// </summary>
    bool SupportsTargetSizeSearch { get; }

    /// <summary>
    /// Whether one instance may run concurrently. OpenCV's ImageWriteAVIF chooses the AVIF
    /// codec from mutable global state, so AVIF is false rather than merely serialised.
    /// </summary>
    bool IsThreadSafe { get; }

    Task<EncodedImage> EncodeAsync(DecodedImage image, EncodeRequest request, CancellationToken cancellationToken);

    /// <summary>
    /// Converts a preset's values into one codec request, filling each unset value from
    /// the catalog. Colour settings survive as the request's surviving byte blocks: an
    /// embedded profile needs no declaration for an operation that re-encodes it, and a
    /// declaration here would only say what the request already carries, in a second place
    /// that could then disagree with it.
    /// </summary>
    EncodeRequest BuildRequest(Preset preset, PresetCatalog catalog);
}
