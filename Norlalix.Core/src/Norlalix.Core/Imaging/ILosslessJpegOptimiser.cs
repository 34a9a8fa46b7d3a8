using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Byte-preserving JPEG to JPEG optimisation: coefficient-exact transforms and lossless
/// optimisation passes that never touch a pixel. Not an <see cref="IImageEncoder"/> because
/// its input is the original coefficient data rather than pixel bytes, and because no
/// image data is re-quantised. The batch runner consumes the <see cref="EncodedImage"/>
/// directly and must not recompress it.
/// </summary>
public interface ILosslessJpegOptimiser
{
    /// <param name="progressive">
    /// Whether the output is progressive. A quality search passes false so every pass shares
    /// one decode; an Optimize-only operation passes true.
    /// </param>
    Task<EncodedImage> OptimiseAsync(ReadOnlyMemory<byte> original, bool progressive, CancellationToken cancellationToken);
}
