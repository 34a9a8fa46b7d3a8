using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Reads the sample values of an uninverted CMYK JPEG.
///
/// WPF's codec reports Pbgra32 for these Adobe files and paints them as photographic
/// negatives, and neither the native binder nor its decoder interface can supply the
/// fourth plane, so the composition is undone here instead.
///
/// Returns null rather than throwing when the file is a normal JPEG, is inverted, or
/// declines JPEG at all. The service depends on WIC rather than the codec NuGet package,
/// and a stream WIC refuses — the shape DecodeAsync is given — declines with no failure
/// at all, so no exception type distinguishes "refused" from "could not tell". The
/// caller therefore runs this speculatively on every source and treats null as the
/// answer; reporting refusals would only contradict the path that makes the correction.
/// </summary>
public interface IRawCmykSource
{
    Task<RawCmykFrame?> TryReadAsync(Stream source, CancellationToken cancellationToken);
}

/// <summary>
/// The C, M, Y and K samples of one frame, four bytes a pixel, uninverted.
/// </summary>
public sealed record RawCmykFrame(int Width, int Height, ReadOnlyMemory<byte> Samples);
