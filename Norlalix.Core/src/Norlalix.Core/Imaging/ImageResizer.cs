/*
 * Resizes, crops and flattens decoded images on a pool thread. ResizeAsync and FlattenAsync check
 * their arguments, then hand the work to Task.Run. ResizeAndCrop resamples through Resize, which
 * runs a horizontal pass into a float intermediate and then a vertical pass into a pooled byte
 * buffer. It then copies the crop window out with Crop and disposes the resampled intermediate.
 * Flatten blends alpha layouts over a background colour converted into the image's ICC space, and
 * Resize, Crop and Flatten each return an image that owns a newly rented PooledPixelBuffer, which
 * is disposed if building that image throws.
 */
using System.Buffers.Binary;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Two-pass contribution-weighted resampling with the configured filter.
///
/// The image is separated into horizontal passes, written to a float buffer,
/// followed by vertical passes. Colour is premultiplied by alpha while it is
/// filtered, so transparent pixels do not bleed into their neighbours.
/// </summary>
public sealed class ImageResizer : IImageResizer
{
    /// <summary>
    /// Optional sink. Only Flatten writes to it, when the embedded profile cannot convert the
    /// background colour.
    /// </summary>
    private readonly IDiagnosticLog? _log;

    /// <summary>
    /// The filter cannot change after construction, so the weight tables Resize builds depend only
    /// on the source and target lengths.
    /// </summary>
    public ImageResizer(IDiagnosticLog? log = null, ResampleFilter filter = ResampleFilter.Lanczos3)
    {
        _log = log;
        Filter = filter;
    }

    public ResampleFilter Filter { get; }

    public Task<DecodedImage> ResizeAsync(DecodedImage source, ResizePlan plan, ResizeRules rules, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(rules);
        cancellationToken.ThrowIfCancellationRequested();
        // A no-op plan hands back the caller's own instance, so the result and the source are one
        // object and must be disposed only once.
        if (plan.IsNoOp)
        {
            return Task.FromResult(source);
        }
        // The token goes to Task.Run as well, so a cancellation before the delegate starts gives a
        // cancelled task without running any pixel work.
        return Task.Run(() => ResizeAndCrop(source, plan, cancellationToken), cancellationToken);
    }

    public Task<DecodedImage> FlattenAsync(DecodedImage source, Rgb24 background, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(source);
        cancellationToken.ThrowIfCancellationRequested();
        return Task.Run(() => Flatten(source, background, cancellationToken), cancellationToken);
    }

    private DecodedImage ResizeAndCrop(DecodedImage source, ResizePlan plan, CancellationToken cancellationToken)
    {
        var target = plan.ResampleTarget;
        // The flag is read only on the crop path. Without a crop, Resize runs even when the target
        // already equals the source size.
        var resampled = target != new PixelSize(source.PixelWidth, source.PixelHeight);
        if (plan.Crop is not { } crop)
        {
            return Resize(source, target, cancellationToken);
        }

        // Crop the resampled image, or the source if no resample was needed.
        var toCrop = resampled ? Resize(source, target, cancellationToken) : source;
        // Crop copies into its own buffer, so the resampled intermediate can be disposed whether
        // cropping succeeds or throws. The source is left to the caller.
        try
        {
            cancellationToken.ThrowIfCancellationRequested();
            return Crop(toCrop, crop);
        }
        finally
        {
            if (!ReferenceEquals(toCrop, source))
            {
                toCrop.Dispose();
            }
        }
    }

    internal static DecodedImage Crop(DecodedImage source, PixelRect crop)
    {
        ArgumentNullException.ThrowIfNull(source);
        // A 100x50 image with crop X=90, Width=20 is rejected because 90 + 20 = 110 exceeds the
        // width of 100.
        if (crop.X < 0 || crop.Y < 0 || crop.Width <= 0 || crop.Height <= 0
            || crop.X + crop.Width > source.PixelWidth || crop.Y + crop.Height > source.PixelHeight)
        {
            throw new ArgumentOutOfRangeException(nameof(crop), crop, "The crop region is not inside the image.");
        }

        var bytesPerPixel = BytesPerPixel(source.Layout);
        // Example: Bgra8 with crop X=10, Width=20 gives 4 bytes per pixel and rowBytes = 80, and
        // each row is read from (Y + row) * Stride + 40.
        var rowBytes = crop.Width * bytesPerPixel;
        var rented = PooledPixelBuffer.Rent(rowBytes * crop.Height);
        try
        {
            var sourceSpan = source.Pixels.Span;
            var destination = rented.Memory.Span;
            for (var row = 0; row < crop.Height; row++)
            {
                // Source rows are addressed by the source Stride, so any row padding is skipped.
                // Destination rows are packed back to back, which is why the new Stride is
                // rowBytes.
                sourceSpan.Slice((crop.Y + row) * source.Stride + (crop.X * bytesPerPixel), rowBytes)
                    .CopyTo(destination.Slice(row * rowBytes, rowBytes));
            }

            // Only size, stride and buffer are new. Profile, flags, format, orientation and
            // metadata are assigned from the source as they are.
            return new DecodedImage
            {
                PixelWidth = crop.Width,
                PixelHeight = crop.Height,
                Layout = source.Layout,
                Stride = rowBytes,
                Buffer = rented,
                IccProfile = source.IccProfile,
                HasTransparency = source.HasTransparency,
                SourceFormat = source.SourceFormat,
                SourceOrientation = source.SourceOrientation,
                WasCmyk = source.WasCmyk,
                Metadata = source.Metadata,
            };
        }
        catch
        {
            // The buffer goes back to the pool only when building the image fails. On success the
            // returned image holds it.
            rented.Dispose();
            throw;
        }
    }

    private DecodedImage Resize(DecodedImage source, PixelSize target, CancellationToken cancellationToken)
    {
        var layout = source.Layout;
        var channels = ChannelCount(layout);
        var sixteenBit = Is16Bit(layout);
        var hasAlpha = HasAlpha(layout);

        var sourceWidth = source.PixelWidth;
        var sourceHeight = source.PixelHeight;
        var targetWidth = target.Width;
        var targetHeight = target.Height;

        // Pass 1 — resample the rows to the target width.
        var horizontal = ResampleWeights.Build(sourceWidth, targetWidth, Filter);
        // Both tables are built before any allocation. For each output index they give a first
        // source index (Starts), a tap count (Counts) and MaxCount weight slots. ApplyWeights uses
        // the horizontal table, and the pass-2 loop uses the vertical one.
        var vertical = ResampleWeights.Build(sourceHeight, targetHeight, Filter);

        // The float buffers are indexed with int; reject an intermediate larger
        // than that before allocating it.
        var intermediateCount = (long)targetWidth * sourceHeight * channels;
        if (intermediateCount > int.MaxValue)
        {
            // Example: a 40000-wide target over 20000 source rows with 4 channels needs 3.2
            // billion floats, which exceeds int.MaxValue, so this throws before any allocation.
            throw new ImageTooLargeException(source.PixelCount, int.MaxValue / channels);
        }

        // Source row y of the horizontal pass lives at offset y * targetWidth * channels, so pass
        // 2 can slice whole rows by index.
        var intermediate = new float[(int)intermediateCount];
        // One buffer is reused for every source row. ReadRow overwrites all of it, so it needs no
        // clearing.
        var row = new float[sourceWidth * channels];
        for (var y = 0; y < sourceHeight; y++)
        {
            // The token is checked only on every 64th row, which keeps the check out of the hot
            // path.
            if ((y & 63) == 0)
            {
                cancellationToken.ThrowIfCancellationRequested();
            }

            // ReadRow leaves colour in raw sample units but scales alpha to 0..1. Premultiplying
            // therefore keeps colour within the sample range.
            ReadRow(source, y, channels, sixteenBit, row);
            // Already-premultiplied Bgra8 skips both Premultiply and Unpremultiply, so its output
            // stays premultiplied.
            if (hasAlpha && layout != PixelLayout.Bgra8Premultiplied)
            {
                // Filtering the channels independently lets an invisible white
                // pixel drag the colour of its visible neighbours. Premultiply
                // first so cutout edges stay correct.
                Premultiply(row, channels, sourceWidth);
            }

            var rowSpan = intermediate.AsSpan(y * targetWidth * channels, targetWidth * channels);
            // ApplyWeights fills exactly targetWidth pixels of this slice from the full-width
            // source row.
            ApplyWeights(row, channels, horizontal, rowSpan);
        }

        // Pass 2 — resample the columns to the target height.
        var outputBytesPerPixel = channels * (sixteenBit ? 2 : 1);
        var outputStride = targetWidth * outputBytesPerPixel;
        // The output is packed with no padding: stride = targetWidth * channels * bytes per
        // channel, for example 8 bytes per pixel for Rgba16.
        var rented = PooledPixelBuffer.Rent(outputStride * targetHeight);
        try
        {
            // One output row is built here. It is cleared each time because the taps below add
            // into it.
            var column = new float[targetWidth * channels];

            for (var outputRow = 0; outputRow < targetHeight; outputRow++)
            {
                if ((outputRow & 63) == 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                Array.Clear(column);
                // firstTap is a source row index, and because of pass 1 it is also a row index
                // into the intermediate.
                var firstTap = vertical.Starts[outputRow];
                var tapCount = vertical.Counts[outputRow];
                for (var tap = 0; tap < tapCount; tap++)
                {
                    // Weights are stored MaxCount per output row. A zero weight is skipped, which
                    // saves a full-row multiply-add.
                    var weight = vertical.Weights[(outputRow * vertical.MaxCount) + tap];
                    if (weight == 0f)
                    {
                        continue;
                    }

                    var intermediateRow = intermediate.AsSpan((firstTap + tap) * targetWidth * channels, targetWidth * channels);
                    for (var i = 0; i < column.Length; i++)
                    {
                        column[i] += intermediateRow[i] * weight;
                    }
                }

                if (hasAlpha && layout != PixelLayout.Bgra8Premultiplied)
                {
                    // Straight colour is restored only after both passes, so the whole filter
                    // operated on premultiplied values.
                    Unpremultiply(column, channels, targetWidth);
                }

                // WriteRow scales alpha back to the sample range, then rounds and clamps every
                // channel.
                WriteRow(rented.Memory.Span, outputRow, outputStride, channels, sixteenBit, column);
            }

            return new DecodedImage
            {
                PixelWidth = targetWidth,
                PixelHeight = targetHeight,
                Layout = layout,
                Stride = outputStride,
                Buffer = rented,
                IccProfile = source.IccProfile,
                HasTransparency = source.HasTransparency,
                SourceFormat = source.SourceFormat,
                SourceOrientation = source.SourceOrientation,
                WasCmyk = source.WasCmyk,
                Metadata = source.Metadata,
            };
        }
        catch
        {
            rented.Dispose();
            throw;
        }
    }

    private DecodedImage Flatten(DecodedImage source, Rgb24 background, CancellationToken cancellationToken)
    {
        // A layout without alpha is returned as the same instance, with no new buffer.
        if (!HasAlpha(source.Layout))
        {
            return source;
        }

        // The background is picked in sRGB. The pixels are in the embedded ICC
        // profile's space when there is one, so the background is converted
        // into that space first.
        if (!source.IccProfile.IsEmpty)
        {
            // A null result means the profile could not convert the colour. The sRGB background is
            // then kept and a warning is logged.
            var converted = IccColour.SrgbToProfile(background, source.IccProfile.Span);
            if (converted is { } profileColour)
            {
                background = profileColour;
            }
            else
            {
                _log?.Write(DiagnosticLevel.Warning, "Flattened an image whose colour profile Norlalix cannot read (a LUT-based profile) against the sRGB background as picked. The flat area may not match the colour exactly.");
            }
        }

        var channels = ChannelCount(source.Layout); // includes alpha
        var sixteenBit = Is16Bit(source.Layout);
        var bytesPerChannel = sixteenBit ? 2 : 1;
        var outputBytesPerPixel = channels * bytesPerChannel;
        // The output uses the same pixel size and packed rows, so the per-pixel sourceOffset also
        // indexes the destination row.
        var outputStride = source.PixelWidth * outputBytesPerPixel;
        var rented = PooledPixelBuffer.Rent(outputStride * source.PixelHeight);
        try
        {
            var destination = rented.Memory.Span;
            var sourceSpan = source.Pixels.Span;
            var maximum = sixteenBit ? 65535 : 255;
            var premultiplied = source.Layout == PixelLayout.Bgra8Premultiplied;
            // The background array below follows this order: B, G, R for the two Bgra8 layouts and
            // R, G, B for Rgba16. In 16-bit it is scaled by 257, so 255 maps exactly to 65535.
            var bgra = source.Layout is PixelLayout.Bgra8 or PixelLayout.Bgra8Premultiplied;

            // Background channels in the pixel format's channel order.
            var backgroundChannels = sixteenBit
                ? new[] { (bgra ? background.B : background.R) * 257, background.G * 257, (bgra ? background.R : background.B) * 257 }
                : new int[] { bgra ? background.B : background.R, background.G, bgra ? background.R : background.B };

            for (var y = 0; y < source.PixelHeight; y++)
            {
                if ((y & 63) == 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                }

                // The source row is sliced by the source Stride, so padded input still lines up
                // pixel for pixel.
                var sourceRow = sourceSpan.Slice(y * source.Stride, source.PixelWidth * channels * bytesPerChannel);
                var destinationRow = destination.Slice(y * outputStride, source.PixelWidth * outputBytesPerPixel);
                for (var x = 0; x < source.PixelWidth; x++)
                {
                    var sourceOffset = x * channels * bytesPerChannel;
                    // Alpha is the last channel and is read as a raw sample from 0 to maximum, not
                    // as a fraction.
                    var alpha = ReadChannel(sourceRow, sourceOffset, channels - 1, sixteenBit);
                    for (var colour = 0; colour < channels - 1; colour++)
                    {
                        var value = ReadChannel(sourceRow, sourceOffset, colour, sixteenBit);
                        // Premultiplied: P + B*(max - A)/max. Straight:
                        // (C*A + B*(max - A)) / max, rounded to nearest rather
                        // than truncated.
                        var blended = premultiplied
                            ? value + ((((long)backgroundChannels[colour] * (maximum - alpha)) + (maximum / 2)) / maximum)
                            : (((long)value * alpha) + ((long)backgroundChannels[colour] * (maximum - alpha)) + (maximum / 2)) / maximum;
                        // Example, straight 8-bit: C=200, A=128, B=255 gives (25600 + 32385 + 127)
                        // / 255 = 227. Premultiplied P=100 with the same alpha and background
                        // gives 100 + 127 = 227.
                        WriteChannel(destinationRow, sourceOffset, colour, sixteenBit, (int)Math.Clamp(blended, 0, maximum));
                    }

                    // Every output pixel is opaque.
                    WriteChannel(destinationRow, sourceOffset, channels - 1, sixteenBit, maximum);
                }
            }

            // With full alpha, premultiplied and straight values coincide, so the premultiplied
            // layout is relabelled Bgra8 and transparency is cleared.
            return new DecodedImage
            {
                PixelWidth = source.PixelWidth,
                PixelHeight = source.PixelHeight,
                Layout = source.Layout == PixelLayout.Bgra8Premultiplied ? PixelLayout.Bgra8 : source.Layout,
                Stride = outputStride,
                Buffer = rented,
                IccProfile = source.IccProfile,
                HasTransparency = false,
                SourceFormat = source.SourceFormat,
                SourceOrientation = source.SourceOrientation,
                WasCmyk = source.WasCmyk,
                Metadata = source.Metadata,
            };
        }
        catch
        {
            rented.Dispose();
            throw;
        }
    }

    /// <summary>
    /// For each output pixel and channel, sums taps from Starts[output] onward with the weights at
    /// output * MaxCount. The destination must hold Starts.Length * channels floats.
    /// </summary>
    private static void ApplyWeights(float[] sourceRow, int channels, ResampleWeights weights, Span<float> destination)
    {
        for (var output = 0; output < weights.Starts.Length; output++)
        {
            var start = weights.Starts[output];
            var count = weights.Counts[output];
            var offset = output * weights.MaxCount;
            var destinationOffset = output * channels;
            for (var channel = 0; channel < channels; channel++)
            {
                var sum = 0f;
                for (var tap = 0; tap < count; tap++)
                {
                    sum += sourceRow[((start + tap) * channels) + channel] * weights.Weights[offset + tap];
                }
                destination[destinationOffset + channel] = sum;
            }
        }
    }

    /// <summary>
    /// Expects alpha in 0..1 as ReadRow leaves it. For example, colour 200 with alpha 0.5 becomes
    /// 100.
    /// </summary>
    private static void Premultiply(float[] row, int channels, int width)
    {
        for (var x = 0; x < width; x++)
        {
            var offset = x * channels;
            var alpha = row[offset + channels - 1];
            for (var colour = 0; colour < channels - 1; colour++)
            {
                row[offset + colour] *= alpha;
            }
        }
    }

    private static void Unpremultiply(float[] row, int channels, int width)
    {
        for (var x = 0; x < width; x++)
        {
            var offset = x * channels;
            var alpha = row[offset + channels - 1];
            // Near-zero alpha forces colour to 0 instead of dividing by a tiny value, which would
            // blow colour far outside the range before clamping.
            if (alpha <= 0.0001f)
            {
                for (var colour = 0; colour < channels - 1; colour++)
                {
                    row[offset + colour] = 0f;
                }
                continue;
            }

            for (var colour = 0; colour < channels - 1; colour++)
            {
                row[offset + colour] /= alpha;
            }
        }
    }

    /// <summary>
    /// Converts one source row into interleaved floats. Only the 4-channel layouts carry alpha, and
    /// alpha is scaled to 0..1 while colour keeps its raw units.
    /// </summary>
    private static void ReadRow(DecodedImage source, int y, int channels, bool sixteenBit, float[] row)
    {
        var bytesPerChannel = sixteenBit ? 2 : 1;
        var span = source.Pixels.Span.Slice(y * source.Stride, source.PixelWidth * channels * bytesPerChannel);
        if (sixteenBit)
        {
            for (var i = 0; i < row.Length; i++)
            {
                // 16-bit samples are little-endian, which matches WriteRow and WriteChannel.
                row[i] = BinaryPrimitives.ReadUInt16LittleEndian(span[(i * 2)..]);
            }
            // Alpha in the last channel either way (Bgra8/Rgba16).
            if (channels == 4)
            {
                for (var x = 0; x < source.PixelWidth; x++)
                {
                    // For example, raw alpha 65535 becomes 1.0 and 32768 becomes about 0.5.
                    row[(x * channels) + 3] /= 65535f;
                }
            }
            return;
        }
        for (var i = 0; i < row.Length; i++)
        {
            row[i] = span[i];
        }
        if (channels == 4)
        {
            for (var x = 0; x < source.PixelWidth; x++)
            {
                row[(x * channels) + 3] /= 255f;
            }
        }
    }

    /// <summary>
    /// Inverse of ReadRow: alpha is multiplied back by 255 or 65535, and every value is rounded
    /// half away from zero, then clamped to 0..maximum.
    /// </summary>
    private static void WriteRow(Span<byte> destination, int y, int stride, int channels, bool sixteenBit, float[] row)
    {
        var bytesPerChannel = sixteenBit ? 2 : 1;
        var span = destination.Slice(y * stride, (row.Length / channels) * channels * bytesPerChannel);
        var maximum = sixteenBit ? 65535f : 255f;
        for (var i = 0; i < row.Length; i++)
        {
            // Example: alpha 0.5 in 8-bit becomes 127.5, which rounds to 128. Colour values are
            // already in sample units.
            var value = channels == 4 && i % channels == 3 ? row[i] * maximum : row[i];
            var clamped = (int)Math.Clamp(MathF.Round(value, MidpointRounding.AwayFromZero), 0, maximum);
            if (sixteenBit)
            {
                span[i * 2] = (byte)(clamped & 0xFF);
                span[(i * 2) + 1] = (byte)((clamped >> 8) & 0xFF);
                continue;
            }
            span[i] = (byte)clamped;
        }
    }

    /// <summary>
    /// Reads one channel at a byte offset, assembling 16-bit values low byte first.
    /// </summary>
    private static int ReadChannel(ReadOnlySpan<byte> row, int offset, int channel, bool sixteenBit)
        => sixteenBit
            ? row[offset + (channel * 2)] | (row[offset + (channel * 2) + 1] << 8)
            : row[offset + channel];

    private static void WriteChannel(Span<byte> row, int offset, int channel, bool sixteenBit, int value)
    {
        if (sixteenBit)
        {
            row[offset + (channel * 2)] = (byte)(value & 0xFF);
            row[offset + (channel * 2) + 1] = (byte)((value >> 8) & 0xFF);
            return;
        }
        row[offset + channel] = (byte)value;
    }

    /// <summary>
    /// Any layout not listed throws. Every helper below relies on this, so adding a layout means
    /// extending this switch.
    /// </summary>
    public static int ChannelCount(PixelLayout layout) => layout switch
    {
        PixelLayout.Gray8 or PixelLayout.Gray16 => 1,
        PixelLayout.Rgb8 => 3,
        PixelLayout.Bgra8 or PixelLayout.Bgra8Premultiplied or PixelLayout.Rgba16 => 4,
        _ => throw new ArgumentOutOfRangeException(nameof(layout), layout, "No channel count is defined for this pixel layout."),
    };

    public static bool Is16Bit(PixelLayout layout) => layout is PixelLayout.Gray16 or PixelLayout.Rgba16;

    public static bool HasAlpha(PixelLayout layout) =>
        layout is PixelLayout.Bgra8 or PixelLayout.Bgra8Premultiplied or PixelLayout.Rgba16;

    /// <summary>
    /// For example, Rgba16 is 4 channels times 2 bytes = 8, and Rgb8 is 3.
    /// </summary>
    public static int BytesPerPixel(PixelLayout layout) => ChannelCount(layout) * (Is16Bit(layout) ? 2 : 1);
}
