using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Decodes a raster image into premultiplied BGRA32.
///
/// Implementations own three guarantees that callers rely on and must not re-check:
/// the declared dimensions are validated against
/// <see cref="PixelBudget.MaximumPixels"/> before any pixel buffer is allocated;
/// EXIF orientation is applied to the returned pixels; and the reported source size
/// describes the image as stored, not as oriented.
///
/// Implementations must be safe to share across threads. Container, codec, frame and
/// metadata failures are reported as <see cref="ImageDecodeException"/> (or a more
/// specific <see cref="UnsupportedImageException"/>) rather than as platform exceptions.
/// </summary>
public interface IImageDecoder
{
    Task<DecodedImage> DecodeAsync(Stream source, DecodeOptions options, CancellationToken cancellationToken);

    /// <summary>Reads size and metadata without committing to a full pixel decode.</summary>
    Task<ImageProbe> ProbeAsync(Stream source, CancellationToken cancellationToken);
}
