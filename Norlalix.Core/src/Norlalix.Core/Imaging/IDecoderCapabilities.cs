/*
 * Reports which image formats can be decoded, explains unsupported ones, and can refresh that
 * information asynchronously.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public interface IDecoderCapabilities
{
    IReadOnlySet<ImageFormat> SupportedFormats { get; }

    bool CanDecode(ImageFormat format);

    string ExplainUnsupported(ImageFormat format);

    Task RefreshAsync(CancellationToken cancellationToken);
}
