/*
 * Decodes image files into pooled pixel buffers through the Windows Runtime imaging API. Both
 * public entry points first read the whole stream into memory and let ImageFileReader identify the
 * format and header facts, and only then copy the bytes into an in-memory random-access stream for
 * BitmapDecoder. Decoding checks frame count and pixel limit against the header facts and again
 * against what Windows reports. It then chooses a pixel layout and colour mode from the facts,
 * retries as 8-bit BGRA if that conversion fails, and copies the result into a rented buffer. That
 * buffer is scanned for real transparency and returned with filtered metadata and an ICC profile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Imaging.Metadata;
using Norlalix.Core.Presets;
using Windows.Foundation;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The normal decoder: Windows Imaging Component (spec/preset-spec.md section 5.1).
/// </summary>
public sealed class WicImageDecoder : IImageDecoder
{
    /// <summary>
    /// Optional sink; every use is null-conditional, so a null log simply drops warnings and notes.
    /// </summary>
    private readonly IDiagnosticLog? _log;
    /// <summary>
    /// Only its presence is consulted here: when null, ChooseProfile logs a warning for each CMYK
    /// decode.
    /// </summary>
    private readonly IRawCmykSource? _rawCmyk;

    public WicImageDecoder(IDiagnosticLog? log = null, IRawCmykSource? rawCmyk = null)
    {
        _log = log;
        _rawCmyk = rawCmyk;
    }

    /// <summary>
    /// Returns format, oriented size, frame count and alpha without decoding pixels; Windows is
    /// only opened when the header facts lack a usable size.
    /// </summary>
    public async Task<ImageProbe> ProbeAsync(Stream source, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(source);

        // File-format detection is this program's own logic, not WIC's.
        var bytes = await ReadAllAsync(source, cancellationToken).ConfigureAwait(false);
        var facts = ImageFileReader.Read(bytes);
        if (facts.Format == ImageFormat.Unknown)
        {
            throw new UnsupportedImageFormatException(
                "Norlalix does not recognise this file as an image.",
                ImageFormat.Unknown);
        }

        // A zero or negative dimension in either axis falls through to asking Windows for the
        // oriented size.
        if (facts.OrientedSize.Width > 0 && facts.OrientedSize.Height > 0)
        {
            // Enough to judge a size limit and plan the encoder; no point
            // spinning up a WIC pipeline.
            return facts.ToProbe();
        }

        using var stream = await ToRandomAccessStreamAsync(bytes, cancellationToken).ConfigureAwait(false);
        var decoder = await OpenAsync(stream, facts.Format, cancellationToken).ConfigureAwait(false);

        // A reported frame count of 0 becomes 1, while the alpha flag still comes from the header
        // facts rather than from Windows.
        return new ImageProbe(
            facts.Format,
            new PixelSize((int)decoder.OrientedPixelWidth, (int)decoder.OrientedPixelHeight),
            (int)Math.Max(1u, decoder.FrameCount),
            facts.HasAlphaChannel);
    }

    /// <summary>
    /// Order matters: recognise format, refuse multiple frames, check size limit, open decoder,
    /// recheck both, fetch pixels, then copy into a pooled buffer that the caller owns on success.
    /// </summary>
    public async Task<DecodedImage> DecodeAsync(Stream source, DecodeOptions options, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(options);

        var bytes = await ReadAllAsync(source, cancellationToken).ConfigureAwait(false);
        var facts = ImageFileReader.Read(bytes);
        if (facts.Format == ImageFormat.Unknown)
        {
            throw new UnsupportedImageFormatException(
                "Norlalix does not recognise this file as an image.",
                ImageFormat.Unknown);
        }

        // Multi-frame images are refused rather than silently taking frame 0.
        if (facts.FrameCount > 1)
        {
            throw new MultiFrameImageException(facts.FrameCount);
        }

        // Checked against the declared size before any pixels are decoded.
        var limit = options.Rules.MaxPixels;
        // A limit of zero or less disables the check. With limit 24,000,000, a 6000x4000 image
        // passes and a 6000x4001 one is refused.
        if (limit > 0 && facts.OrientedSize.PixelCount > limit)
        {
            throw new ImageTooLargeException(facts.OrientedSize.PixelCount, limit);
        }

        using var stream = await ToRandomAccessStreamAsync(bytes, cancellationToken).ConfigureAwait(false);
        var decoder = await OpenAsync(stream, facts.Format, cancellationToken).ConfigureAwait(false);

        // The decoder's own frame count is checked as well, so a container with more frames than
        // its header reported is still refused.
        if (decoder.FrameCount > 1)
        {
            throw new MultiFrameImageException((int)decoder.FrameCount);
        }

        // Raw dimensions are before the transform. A 4000x3000 image tagged with an axis-swapping
        // orientation ends up 3000x4000, matching what the BitmapTransform below produces.
        var rawWidth = (int)decoder.PixelWidth;
        var rawHeight = (int)decoder.PixelHeight;
        var swapsAxes = ExifBlock.SwapsAxes(facts.Orientation);
        int width = swapsAxes ? rawHeight : rawWidth;
        int height = swapsAxes ? rawWidth : rawHeight;

        // Second size check, now against the dimensions after any EXIF
        // transpose the caller will actually see (section 8.3).
        if (limit > 0 && (long)width * height > limit)
        {
            throw new ImageTooLargeException((long)width * height, limit);
        }

        // Both choices depend only on header facts, so they are made once and reused by the
        // fallback decode.
        var layout = ChooseLayout(facts);
        var colourMode = ChooseColorManagement(facts);

        PixelDataProvider pixelData;
        try
        {
            try
            {
                // Only non-BGRA8 requests get a second attempt; a BGRA8 failure, or a failure of
                // the retry, reaches the outer catch. Cancellation passes through both catches
                // unwrapped.
                pixelData = await GetPixelDataAsync(decoder, layout, colourMode, facts.Orientation, cancellationToken)
                    .ConfigureAwait(false);
            }
            catch (Exception error) when (error is not OperationCanceledException && layout != PixelLayout.Bgra8)
            {
                // A specific conversion Windows cannot satisfy is not a reason to
                // lose an image outright.
                _log?.Write(
                    DiagnosticLevel.Warning,
                    "Windows would not decode this image as " + layout + "; fell back to 8-bit BGRA. "
                    + "Bit depth or a greyscale encode may be lost.",
                    error);
                // Updating layout keeps the stride, transparency scan and returned Layout
                // consistent with what was actually decoded.
                layout = PixelLayout.Bgra8;
                pixelData = await GetPixelDataAsync(
                        decoder, layout, colourMode, facts.Orientation, cancellationToken)
                    .ConfigureAwait(false);
            }
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            // Damaged pixel data is this file's failure, as an unreadable header is above.
            throw new UnsupportedImageFormatException(
                $"Windows could not decode this {ImageFormatInfo.DisplayName(facts.Format)} file.", facts.Format, error);
        }

        // The rows are treated as tightly packed at width times bytes-per-pixel with no padding,
        // and a short array is refused before any copy.
        var raw = pixelData.DetachPixelData();
        var bytesPerPixel = ImageResizer.BytesPerPixel(layout);
        var rowBytes = width * bytesPerPixel;
        // Computed as long so the comparison itself cannot overflow for very large images.
        long needed = (long)rowBytes * height;
        if (raw.Length < needed)
        {
            throw new UnsupportedImageFormatException(
                "Windows returned fewer pixels than this image's dimensions require.", facts.Format);
        }

        var pixels = PooledPixelBuffer.Rent(rowBytes * height);
        try
        {
            raw.AsSpan(0, rowBytes * height).CopyTo(pixels.Memory.Span);

            // Scans the copied buffer, not the raw array, using the same stride that is reported
            // to the caller.
            var hasTransparency = HasTransparency(pixels.Memory.Span, width, height, rowBytes, layout);

            var metadata = BuildMetadata(facts, options.KeepOptionalMetadata);
            var profile = ChooseProfile(facts);

            return new DecodedImage
            {
                PixelWidth = width,
                PixelHeight = height,
                Layout = layout,
                Stride = rowBytes,
                Buffer = pixels,
                IccProfile = profile,
                HasTransparency = hasTransparency,
                SourceFormat = facts.Format,
                SourceOrientation = facts.Orientation,
                WasCmyk = facts.IsCmyk,
                Metadata = metadata,
            };
        }
        catch
        {
            pixels.Dispose();
            throw;
        }
    }

    /// <summary>
    /// Wraps every non-cancellation open failure in UnsupportedImageFormatException with the format
    /// attached, giving HEIC its own message about the missing codec extension.
    /// </summary>
    private static async Task<BitmapDecoder> OpenAsync(IRandomAccessStream stream, ImageFormat format, CancellationToken cancellationToken)
    {
        try
        {
            return await BitmapDecoder.CreateAsync(stream).AsTask(cancellationToken).ConfigureAwait(false);
        }
        catch (Exception error) when (error is not OperationCanceledException)
        {
            throw new UnsupportedImageFormatException(
                format == ImageFormat.Heic
                    ? "HEIC needs the HEVC Video Extensions from Microsoft, which are not installed."
                    : $"Windows could not open this {ImageFormatInfo.DisplayName(format)} file.",
                format,
                error);
        }
    }

    /// <summary>
    /// Deep means more than 8 bits per channel. A 16-bit grey file without alpha becomes Gray16,
    /// one with alpha becomes Rgba16, and any CMYK source becomes Bgra8 or Rgba16.
    /// </summary>
    private static PixelLayout ChooseLayout(ImageFileFacts facts)
    {
        // Grayscale is only kept as such when the source really is a single
        // greyscale channel.
        var deep = facts.BitsPerChannel > 8;
        if (facts.IsGrayscale && !facts.HasAlphaChannel && !facts.IsCmyk)
        {
            return deep ? PixelLayout.Gray16 : PixelLayout.Gray8;
        }

        return deep ? PixelLayout.Rgba16 : PixelLayout.Bgra8;
    }

    /// <summary>
    /// A CMYK file without an embedded profile is decoded with no colour management at all.
    /// </summary>
    private static ColorManagementMode ChooseColorManagement(ImageFileFacts facts)
    {
        // Only a CMYK source with an embedded profile is converted to sRGB by
        // Windows; everything else keeps its stored values, with its own
        // profile carried through.
        return facts.IsCmyk && !facts.IccProfile.IsEmpty
            ? ColorManagementMode.ColorManageToSRgb
            : ColorManagementMode.DoNotColorManage;
    }

    /// <summary>
    /// A non-CMYK source keeps its own profile, possibly empty. A CMYK source always gets the sRGB
    /// profile, whether or not it carried one.
    /// </summary>
    private ReadOnlyMemory<byte> ChooseProfile(ImageFileFacts facts)
    {
        if (!facts.IsCmyk)
        {
            return facts.IccProfile;
        }

        // WIC has no CMYK output format, so the pixels were converted by
        // Windows' own colour management and are tagged sRGB.
        if (_rawCmyk == null)
        {
            _log?.Write(
                DiagnosticLevel.Warning,
                "A CMYK image was converted by Windows rather than by the specification's fixed formula "
                + "(spec/preset-spec.md 5.3). The output is tagged sRGB and is correct to within a colour-management "
                + "tolerance, but it will not match the Mac and extension builds exactly.");
        }

        return SrgbIccProfile.Bytes;
    }

    // --- metadata (spec/preset-spec.md section 6) ---------------------------

    private ReadOnlyDictionary<string, ReadOnlyMemory<byte>> BuildMetadata(ImageFileFacts facts, bool keepOptional)
    {
        // Keys compare ordinally. With keepOptional false an empty dictionary is returned, so EXIF
        // is dropped along with everything else.
        var kept = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        if (!keepOptional)
        {
            // Everything optional is dropped.
            return new ReadOnlyDictionary<string, ReadOnlyMemory<byte>>(kept);
        }

        // Empty blocks are skipped; if a kind appears twice, the later block replaces the earlier
        // because assignment goes through the indexer.
        foreach (var (kind, value) in facts.MetadataBlocks)
        {
            if (value.IsEmpty)
            {
                continue;
            }

            // The stored EXIF block is the normalised one, not the source bytes. A note is logged
            // only when the file had a thumbnail and normalising reclaimed none of its bytes.
            if (kind == "exif")
            {
                // Kept, but normalised by ExifBlock.
                var result = ExifBlock.Normalise(value);
                kept[kind] = result.Block;
                if (facts.HasExifThumbnail && result.ThumbnailBytesReclaimed == 0)
                {
                    // Only worth a note rather than a user warning.
                    _log?.Write(
                        DiagnosticLevel.Information,
                        "An embedded EXIF thumbnail was unlinked but its bytes could not be reclaimed "
                        + "without relocating other metadata.");
                }

                continue;
            }

            kept[kind] = value;
        }

        return new ReadOnlyDictionary<string, ReadOnlyMemory<byte>>(kept);
    }

    // --- pixels -------------------------------------------------------------

    private static Task<PixelDataProvider> GetPixelDataAsync(
        BitmapDecoder decoder,
        PixelLayout layout,
        ColorManagementMode colourMode,
        ExifOrientation orientation,
        CancellationToken cancellationToken)
    {
        // Straight (not premultiplied) alpha. Orientation is applied via
        // BitmapTransform, and the EXIF tag is ignored so WIC does nothing of
        // its own on top.
        return decoder.GetPixelDataAsync(
                ToBitmapPixelFormat(layout),
                BitmapAlphaMode.Straight,
                ToBitmapTransform(orientation),
                ExifOrientationMode.IgnoreExifOrientation,
                colourMode)
            .AsTask(cancellationToken);
    }

    /// <summary>
    /// The rotation/flip that brings a raw <see cref="BitmapDecoder"/> output
    /// into the oriented frame (spec/preset-spec.md section 8.3).
    /// </summary>
    private static BitmapTransform ToBitmapTransform(ExifOrientation orientation)
    {
        // Unrecognised orientation values fall back to the identity transform. The two
        // mirror-diagonal cases combine a horizontal flip with a 270- or 90-degree rotation.
        return orientation switch
        {
            ExifOrientation.Normal => new BitmapTransform(),
            ExifOrientation.FlipHorizontal => new BitmapTransform { Flip = BitmapFlip.Horizontal },
            ExifOrientation.Rotate180 => new BitmapTransform { Rotation = BitmapRotation.Clockwise180Degrees },
            ExifOrientation.FlipVertical => new BitmapTransform { Flip = BitmapFlip.Vertical },
            ExifOrientation.Transpose => new BitmapTransform { Flip = BitmapFlip.Horizontal, Rotation = BitmapRotation.Clockwise270Degrees },
            ExifOrientation.Rotate90 => new BitmapTransform { Rotation = BitmapRotation.Clockwise90Degrees },
            ExifOrientation.Transverse => new BitmapTransform { Flip = BitmapFlip.Horizontal, Rotation = BitmapRotation.Clockwise90Degrees },
            ExifOrientation.Rotate270 => new BitmapTransform { Rotation = BitmapRotation.Clockwise270Degrees },
            _ => new BitmapTransform(),
        };
    }

    /// <summary>
    /// The WIC pixel format requested for each layout; both BGRA layouts
    /// request 32-bit BGRA8.
    /// </summary>
    private static BitmapPixelFormat ToBitmapPixelFormat(PixelLayout layout)
    {
        // Any layout not listed requests Bgra8, the same format the decode fallback uses.
        return layout switch
        {
            PixelLayout.Bgra8 or PixelLayout.Bgra8Premultiplied => BitmapPixelFormat.Bgra8,
            PixelLayout.Rgba16 => BitmapPixelFormat.Rgba16,
            PixelLayout.Gray8 => BitmapPixelFormat.Gray8,
            PixelLayout.Gray16 => BitmapPixelFormat.Gray16,
            _ => BitmapPixelFormat.Bgra8,
        };
    }

    /// <summary>
    /// Whether any pixel is actually less than fully opaque, rather than an
    /// alpha channel merely being present in the file.
    /// </summary>
    private static bool HasTransparency(ReadOnlySpan<byte> pixels, int width, int height, int stride, PixelLayout layout)
    {
        // Layouts without an alpha channel report false at once, without scanning.
        if (!ImageResizer.HasAlpha(layout))
        {
            return false;
        }

        var bytesPerPixel = ImageResizer.BytesPerPixel(layout);
        var deep = ImageResizer.Is16Bit(layout);
        var opaqueAlpha = deep ? 0xFFFF : 0xFF;
        // Alpha is the last channel of each pixel: byte 3 of a 4-byte pixel, or the final two
        // bytes in a 16-bit layout.
        var alphaOffset = bytesPerPixel - (deep ? 2 : 1);

        for (int row = 0; row < height; row++)
        {
            // Rows are located by stride, so the scan stays correct even if stride exceeds the
            // packed row width.
            var rowSpan = pixels.Slice(row * stride, width * bytesPerPixel);
            for (int x = 0; x < width; x++)
            {
                var index = x * bytesPerPixel + alphaOffset;
                // 16-bit alpha is read low byte first; bytes 0xFF then 0xFE give 0xFEFF, which is
                // below 0xFFFF and so counts as transparent.
                var alpha = deep ? rowSpan[index] | (rowSpan[index + 1] << 8) : rowSpan[index];
                if (alpha < opaqueAlpha)
                {
                    // Stops at the first non-opaque pixel; a fully opaque image is scanned to the
                    // last pixel.
                    return true;
                }
            }
        }

        return false;
    }

    private static async Task<ReadOnlyMemory<byte>> ReadAllAsync(Stream source, CancellationToken cancellationToken)
    {
        // Seekable streams are rewound so a previously read stream is consumed from the start;
        // non-seekable streams are read from wherever they currently are.
        if (source.CanSeek)
        {
            source.Position = 0;
        }

        // A MemoryStream that exposes its buffer is returned as a view over that buffer rather
        // than being copied.
        if (source is MemoryStream memory && memory.TryGetBuffer(out var existing))
        {
            return existing.AsMemory();
        }

        // Capacity is presized from Length, capped at int.MaxValue, to avoid repeated growth
        // during the copy.
        using var copy = source.CanSeek ? new MemoryStream((int)Math.Min(int.MaxValue, source.Length)) : new MemoryStream();
        await source.CopyToAsync(copy, cancellationToken).ConfigureAwait(false);
        // ToArray is only the fallback for when the buffer cannot be exposed.
        return copy.TryGetBuffer(out var buffer) ? buffer.AsMemory() : copy.ToArray();
    }

    private static async Task<InMemoryRandomAccessStream> ToRandomAccessStreamAsync(
        ReadOnlyMemory<byte> bytes,
        CancellationToken cancellationToken)
    {
        // The caller disposes the returned stream; on any failure here it is disposed before the
        // exception propagates.
        var stream = new InMemoryRandomAccessStream();
        try
        {
            using var writer = new DataWriter(stream.GetOutputStreamAt(0));
            // WriteBytes needs an array, so the memory is copied once more here.
            writer.WriteBytes(bytes.ToArray());
            await writer.StoreAsync().AsTask(cancellationToken).ConfigureAwait(false);
            // Detaching keeps disposal of the writer from closing the stream that is about to be
            // returned.
            writer.DetachStream();

            // Rewind so the decoder reads from the start.
            stream.Seek(0);
            return stream;
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }
}
