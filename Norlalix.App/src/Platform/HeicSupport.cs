/*
 * Tracks which image formats the app reports as decodable. The set starts at a fixed baseline.
 * RefreshAsync probes HEIC and AVIF against the installed Windows imaging decoders and swaps in a
 * new set under a lock. CanDecode and ExplainUnsupported read that set: ExplainUnsupported gives
 * null for decodable formats and a user-facing message otherwise. ProbeSampleAsync is separate and
 * tries a real decode of a packaged file.
 */
using System.Runtime.InteropServices;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Windows.Graphics.Imaging;
using Windows.Storage;

namespace Norlalix.App.Platform;

/// <summary>
/// Finds out which image formats this machine can actually open.
/// </summary>
public sealed class HeicSupport : IDecoderCapabilities
{
    public const string HeicUnavailable =
        "HEIC needs the HEVC Video Extensions from Microsoft, which are not installed.";

    private readonly object _gate = new();
    /// <summary>
    /// Holds the baseline until the first refresh. After that the field is only replaced with a new
    /// set, never modified in place.
    /// </summary>
    private IReadOnlySet<ImageFormat> _supported = BaselineFormats();

    public IReadOnlySet<ImageFormat> SupportedFormats
    {
        get
        {
            // Pairs with the locked write in RefreshAsync so a reader sees either the old set or
            // the new one.
            lock (_gate)
            {
                return _supported;
            }
        }
    }

    public bool CanDecode(ImageFormat format) => SupportedFormats.Contains(format);

    public string? ExplainUnsupported(ImageFormat format)
    {
        if (CanDecode(format))
        {
            return null;
        }

        // HEIC gets the specific codec message; every other format gets a generic one built from
        // its display name.
        return format switch
        {
            ImageFormat.Heic => HeicUnavailable,
            var other => $"Norlalix cannot open {ImageFormatInfo.DisplayName(other)} files on this machine.",
        };
    }

    public async Task RefreshAsync(CancellationToken cancellationToken)
    {
        // Probing fills a fresh copy, so the published set only changes at the swap below.
        var formats = BaselineFormats().ToHashSet();

        // HEIC and AVIF each need a codec extension from the Store.
        foreach (ImageFormat format in new[] { ImageFormat.Heic, ImageFormat.Avif })
        {
            try
            {
                if (await CanDecodeAsync(format, cancellationToken).ConfigureAwait(false))
                {
                    formats.Add(format);
                }
            }
            catch (Exception exception) when (exception is not OperationCanceledException)
            {
                // A probe that fails the wrong way just leaves the format out.
            }
        }

        lock (_gate)
        {
            _supported = formats;
        }
    }

    /// <summary>
    /// Runs synchronously despite returning a Task. Support means any decoder lists a matching
    /// extension (case-insensitive); nothing is actually decoded.
    /// </summary>
    private static Task<bool> CanDecodeAsync(ImageFormat format, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();

        // Looks for any installed decoder that claims one of the format's file
        // extensions.
        IReadOnlyList<string> extensions = ImageFormatInfo.Extensions(format);

        foreach (BitmapCodecInformation decoder in BitmapDecoder.GetDecoderInformationEnumerator())
        {
            foreach (string extension in decoder.FileExtensions)
            {
                foreach (string candidate in extensions)
                {
                    if (string.Equals(extension, candidate, StringComparison.OrdinalIgnoreCase))
                    {
                        return Task.FromResult(true);
                    }
                }
            }
        }

        return Task.FromResult(false);
    }

    /// <summary>
    /// Proves a decoder can really parse a file that ships with the app,
    /// separate from <see cref="RefreshAsync"/> so a missing sample never
    /// records an "unsupported" answer.
    /// </summary>
    public static async Task<bool> ProbeSampleAsync(string samplePath, CancellationToken cancellationToken)
    {
        // A null or blank path throws before the try block. A string that is not a valid URI
        // throws UriFormatException, which is not caught.
        ArgumentException.ThrowIfNullOrWhiteSpace(samplePath);

        try
        {
            StorageFile file = await StorageFile
                .GetFileFromApplicationUriAsync(new Uri(samplePath))
                .AsTask(cancellationToken);

            using Windows.Storage.Streams.IRandomAccessStreamWithContentType stream = await file
                .OpenReadAsync()
                .AsTask(cancellationToken);

            await BitmapDecoder.CreateAsync(stream).AsTask(cancellationToken);
            return true;
        }
        catch (COMException)
        {
            // Only COM and missing-file errors map to false; cancellation and other exceptions
            // propagate to the caller.
            return false;
        }
        catch (FileNotFoundException)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns a new set on each call, so RefreshAsync's copy never shares state with the initial
    /// field value.
    /// </summary>
    private static IReadOnlySet<ImageFormat> BaselineFormats() =>
        new HashSet<ImageFormat>
        {
            ImageFormat.Jpeg,
            ImageFormat.Png,
            ImageFormat.Webp,
            ImageFormat.Gif,
            ImageFormat.Bmp,
            ImageFormat.Tiff,
        };
}
