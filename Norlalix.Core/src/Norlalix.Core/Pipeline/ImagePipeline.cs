#pragma warning disable CA1031 // The per-file boundary turns every failure into a failed row.

using System.Diagnostics;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Formatting;
using Norlalix.Core.Imaging;
using Norlalix.Core.Imaging.Metadata;
using Norlalix.Core.Io;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// Runs one file through decode, transform and encode, then writes the result: probe,
/// optional flatten, resize, encode and the atomic write.
/// </summary>
/// <remarks>
/// When the never-larger rule decides to keep the original, the source is copied verbatim.
/// Problems with the file itself and codec errors both end as a failed row, and the batch
/// continues.
/// </remarks>
public sealed class ImagePipeline : IImagePipeline
{
    private readonly IImageDecoder _decoder;
    private readonly IImageResizer _resizer;
    private readonly IResizePlanner _planner;
    private readonly IImageEncoderRegistry _encoders;
    private readonly ITargetSizeSearch _search;
    private readonly IOutputPathPlanner _paths;
    private readonly IOutputWriter _writer;
    private readonly PresetCatalog _catalog;
    private readonly IDiagnosticLog? _log;

    /// <param name="catalog">The policy compiled at build.</param>
    public ImagePipeline(
        IImageDecoder decoder,
        IImageResizer resizer,
        IResizePlanner planner,
        IImageEncoderRegistry encoders,
        ITargetSizeSearch search,
        IOutputPathPlanner paths,
        IOutputWriter writer,
        PresetCatalog catalog,
        IDiagnosticLog? log = null)
    {
        _decoder = decoder ?? throw new ArgumentNullException(nameof(decoder));
        _resizer = resizer ?? throw new ArgumentNullException(nameof(resizer));
        _planner = planner ?? throw new ArgumentNullException(nameof(planner));
        _encoders = encoders ?? throw new ArgumentNullException(nameof(encoders));
        _search = search ?? throw new ArgumentNullException(nameof(search));
        _paths = paths ?? throw new ArgumentNullException(nameof(paths));
        _writer = writer ?? throw new ArgumentNullException(nameof(writer));
        _catalog = catalog ?? throw new ArgumentNullException(nameof(catalog));
        _log = log;
    }

    /// <summary>The concrete Windows pipeline: WIC decode, the default encoders, and path and write.</summary>
    public static ImagePipeline CreateDefault(PresetCatalog catalog, IDiagnosticLog? log = null) =>
        new(
            new WicImageDecoder(log),
            new ImageResizer(log),
            ResizePlanner.Instance,
            ImageEncoderRegistry.CreateDefault(),
            TargetSizeSearch.Instance,
            OutputPathPlanner.Instance,
            AtomicOutputWriter.Instance,
            catalog,
            log);

    /// <summary>
    /// Metadata handling for one job: optional segments are stripped when the job asks for it
    /// or the catalog strips by default, and kept otherwise.
    /// </summary>
    public static MetadataPolicy MetadataPolicyFor(BatchJob job, MetadataRules rules)
    {
        ArgumentNullException.ThrowIfNull(job);
        ArgumentNullException.ThrowIfNull(rules);
        return job.StripMetadata || rules.StripByDefault
            ? MetadataPolicy.StripOptional
            : MetadataPolicy.KeepOptional;
    }

    /// <inheritdoc />
    public async Task<ImageJobResult> ProcessAsync(SourceFile source, BatchJob job, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(job);
        ArgumentException.ThrowIfNullOrWhiteSpace(source.Path);

        long started = Stopwatch.GetTimestamp();
        try
        {
            try
            {
                return await RunAsync(source, job, started, cancellationToken).ConfigureAwait(false);
            }
            catch (MultiFrameImageException exception)
            {
                // The copy is inside the outer try, so a failed write is a failed row here too.
                return await PassthroughAsync(source, job, started, exception.Message, cancellationToken).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException)
        {
            // Converting cancellation to a failed row would lie about how the file went.
            throw;
        }
        catch (NorlalixImageException exception)
        {
            _log?.Write(
                DiagnosticLevel.Error,
                Path.GetFileName(source.Path) + " failed: " + exception.Message,
                exception);
            return Failed(source, started, exception.Message);
        }
        catch (Exception exception) when (exception is IOException
            or UnauthorizedAccessException
            or NotSupportedException
            or OutOfMemoryException)
        {
            // The file moved, locked or changed underneath. That is about this file and
            // nothing else, so the batch continues and the fix is obvious from the row.
            _log?.Write(DiagnosticLevel.Error, Path.GetFileName(source.Path) + " could not be processed.", exception);
            return Failed(source, started, DescribeIoFailure(exception));
        }
    }

    private async Task<ImageJobResult> RunAsync(SourceFile source, BatchJob job, long started, CancellationToken cancellationToken)
    {
        // Read once and work from the same in-memory stream for the metadata read, the probe
        // and the decode.
        using PooledStream stream = await ReadFileAsync(source.Path, cancellationToken).ConfigureAwait(false);
        var original = stream.Memory;
        long originalBytes = OriginalByteCount(source, original.Length);
        ImageFileFacts facts = ImageFileReader.Read(original);
        stream.Position = 0;
        ImageProbe probe = source.Probe ?? await _decoder.ProbeAsync(stream, cancellationToken).ConfigureAwait(false);
        if (probe.FrameCount > 1)
        {
            throw new MultiFrameImageException(probe.FrameCount);
        }

        ConvertRules convert = _catalog.Convert;
        var outputFormat = _encoders.ResolveOutputFormat(probe.Format, job.OutputFormat, convert);
        IImageEncoder encoder = _encoders.Resolve(outputFormat);
        var metadata = MetadataPolicyFor(job, _catalog.Metadata);

        var plan = _planner.Plan(probe.Size, job.Resize, _catalog.Resize);

        // A lossless JPEG-to-JPEG job with nothing to resize and no orientation to apply is
        // optimised directly instead of being decoded and re-encoded.
        if (job.Compression.Kind == CompressionKind.Lossless
            && outputFormat == ImageFormat.Jpeg
            && probe.Format == ImageFormat.Jpeg
            && plan.IsNoOp
            && facts.Orientation == ExifOrientation.Normal
            && encoder is ILosslessJpegOptimiser optimiser)
        {
            return await LosslessJpegAsync(
                source, job, started, stream.Memory, originalBytes,
                probe, facts, metadata, optimiser, cancellationToken).ConfigureAwait(false);
        }

        // The decoder reads from the same stream: rewind it.
        stream.Position = 0;
        var decodeOptions = new DecodeOptions
        {
            Rules = _catalog.Decode,
            ColorManagement = _catalog.ColorManagement,
            KeepOptionalMetadata = metadata == MetadataPolicy.KeepOptional,
        };
        DecodedImage decoded = await _decoder.DecodeAsync(stream, decodeOptions, cancellationToken).ConfigureAwait(false);

        try
        {
            // Plan again against the decoded dimensions.
            plan = _planner.Plan(new PixelSize(decoded.PixelWidth, decoded.PixelHeight), job.Resize, _catalog.Resize);
            var request = job.NeverLargerRequestFor(decoded.SourceFormat, plan);

            DecodedImage? working = null;
            DecodedImage? resized = null;
            try
            {
                DecodedImage transform = decoded;
                if (decoded.HasTransparency && !ImageFormatInfo.SupportsAlpha(outputFormat, convert))
                {
                    // The output format cannot carry alpha, so translucent pixels are
                    // flattened onto the job's background colour.
                    Rgb24 background = job.FlattenBackground
                        ?? throw new BackgroundColourRequiredException();
                    working = await _resizer.FlattenAsync(decoded, background, cancellationToken).ConfigureAwait(false);
                    transform = working;
                }

                resized = await _resizer.ResizeAsync(transform, plan, _catalog.Resize, cancellationToken).ConfigureAwait(false);

                EncodeRequest encodeRequest = QualityScales.ForJob(encoder, job, _catalog, metadata);
                if (job.Compression.Kind == CompressionKind.Lossless
                    && outputFormat == ImageFormat.Jpeg
                    && QualityScales.BoundsFor(ImageFormat.Jpeg, _catalog.TargetSize)?.Ceiling is double ceiling)
                {
                    // Lossless JPEG output that could not take the optimiser path is encoded
                    // at the catalog's quality ceiling.
                    encodeRequest = encodeRequest with { Quality = ceiling, Lossless = false, FormatSettings = job.Preset.Jpeg };
                }

                EncodeOutcome outcome =
                    await EncodeAsync(resized, encoder, encodeRequest, job, outputFormat, request, originalBytes, cancellationToken).ConfigureAwait(false);
                using EncodedImage candidate = outcome.Encoded;

                NeverLargerDecision decision = NeverLargerRule.Decide(originalBytes, candidate.ByteLength, request, _catalog.Output.NeverLarger);

                return await DeliverAsync(
                    source, job, started, originalBytes, outputFormat, candidate, decision,
                    outcome.FitsBudget, outcome.BudgetBytes, outcome.Note,
                    new PixelSize(decoded.PixelWidth, decoded.PixelHeight),
                    decoded.SourceFormat,
                    decoded.IccProfile.Length > 0 ? "Embedded profile" : "sRGB",
                    cancellationToken).ConfigureAwait(false);
            }
            finally
            {
                if (!ReferenceEquals(resized, decoded) && !ReferenceEquals(resized, working))
                {
                    resized?.Dispose();
                }

                if (!ReferenceEquals(working, decoded))
                {
                    working?.Dispose();
                }
            }
        }
        finally
        {
            decoded.Dispose();
        }
    }

    private readonly record struct EncodeOutcome(EncodedImage Encoded, bool FitsBudget, long? BudgetBytes, string? Note);

    private async Task<EncodeOutcome> EncodeAsync(
        DecodedImage image,
        IImageEncoder encoder,
        EncodeRequest template,
        BatchJob job,
        ImageFormat resolvedFormat,
        NeverLargerRequest request,
        long originalBytes,
        CancellationToken cancellationToken)
    {
        var fitsBudget = true;
        long? budgetBytes = null;
        var overTarget = false;
        string? note = null;
        EncodedImage encoded;

        if (job.Compression.Kind == CompressionKind.TargetSize && job.Compression.TargetSizeBytes is { } target)
        {
            budgetBytes = target;
            TargetSizeResult searched = await _search.SearchAsync(image, encoder, template, target, _catalog.TargetSize, cancellationToken)
                .ConfigureAwait(false);
            encoded = searched.Encoded;
            fitsBudget = searched.FitsBudget;
            overTarget = searched.StoppedAtQualityFloor;
        }
        else
        {
            encoded = await encoder.EncodeAsync(image, template, cancellationToken).ConfigureAwait(false);
        }

        try
        {
            // An encode no smaller than the source gets one retry at the format's quality
            // floor, unless the search already stopped there or the rule does not allow it.
            if (encoded.ByteLength >= originalBytes && !overTarget
                && NeverLargerRule.AllowsFloorRetry(request, _catalog.Output.NeverLarger))
            {
                if (QualityScales.FloorFor(resolvedFormat, _catalog.TargetSize) is double floor)
                {
                    EncodedImage retry = await encoder.EncodeAsync(image, template with { Quality = floor }, cancellationToken)
                        .ConfigureAwait(false);

                    if (retry.ByteLength > 0 && retry.ByteLength < encoded.ByteLength)
                    {
                        encoded.Dispose();
                        encoded = retry;
                        if (budgetBytes is { } targetBytes)
                        {
                            fitsBudget = encoded.ByteLength <= targetBytes;
                        }
                    }
                    else
                    {
                        // Not smaller at the floor: the first encode stays.
                        retry.Dispose();
                    }
                }
            }

            if (!fitsBudget && budgetBytes is { } budget)
            {
                note = OverTargetMessage(encoded.ByteLength, budget);
            }

            return new EncodeOutcome(encoded, fitsBudget, budgetBytes, note);
        }
        catch
        {
            encoded.Dispose();
            throw;
        }
    }

    private async Task<ImageJobResult> DeliverAsync(
        SourceFile source,
        BatchJob job,
        long started,
        long originalBytes,
        ImageFormat resolvedFormat,
        EncodedImage candidate,
        NeverLargerDecision decision,
        bool fitsBudget,
        long? budget,
        string? note,
        PixelSize sourceSize,
        ImageFormat sourceFormat,
        string colourProfile,
        CancellationToken cancellationToken)
    {
        if (decision == NeverLargerDecision.KeepOriginal)
        {
            return await PassthroughAsync(source, job, started, note, cancellationToken).ConfigureAwait(false);
        }

        string output = _paths.Plan(source, job, resolvedFormat);
        long written = await _writer.WriteAsync(output, candidate.Bytes, cancellationToken).ConfigureAwait(false);

        ProcessStatus status = decision == NeverLargerDecision.WriteLarger
            ? ProcessStatus.Larger
            : !fitsBudget
                ? ProcessStatus.OverTarget
                : ProcessStatus.Saved;

        return new ImageJobResult
        {
            SourcePath = source.Path,
            OutputPath = output,
            OriginalBytes = originalBytes,
            OutputBytes = written,
            Status = status,
            OutputFormat = resolvedFormat,
            OutputSize = candidate.Size,
            SourceSize = sourceSize,
            SourceFormat = sourceFormat,
            ColourProfile = colourProfile,
            Message = note,
            Duration = Stopwatch.GetElapsedTime(started),
        };
    }

    /// <summary>
    /// Copies the source verbatim and reports it as kept. Used for multi-frame images and when
    /// the never-larger rule keeps the original.
    /// </summary>
    private async Task<ImageJobResult> PassthroughAsync(
        SourceFile source, BatchJob job, long started, string? message, CancellationToken cancellationToken)
    {
        ImageFormat format = ImageFormatInfo.FromExtension(source.Path);
        if (format == ImageFormat.Unknown && source.Probe is { } probe)
        {
            format = probe.Format;
        }

        if (format == ImageFormat.Unknown)
        {
            // The leading bytes are enough to recognise the format from its signature.
            await using (var file = new FileStream(source.Path, FileMode.Open, FileAccess.Read,
                FileShare.Read, bufferSize: 32, FileOptions.SequentialScan))
            {
                byte[] header = new byte[32];
                int read = await file.ReadAsync(header, cancellationToken).ConfigureAwait(false);
                ImageFileReader.TrySniffFormat(header.AsSpan(0, read), out format);
            }
        }

        string output = _paths.Plan(source, job, format);
        long written = await _writer.CopyOriginalAsync(source.Path, output, cancellationToken).ConfigureAwait(false);

        return new ImageJobResult
        {
            SourcePath = source.Path,
            OutputPath = output,
            OriginalBytes = OriginalByteCount(source, written),
            OutputBytes = written,
            Status = ProcessStatus.Kept,
            OutputFormat = format,
            OutputSize = source.Probe?.Size ?? default,
            Message = message,
            Duration = Stopwatch.GetElapsedTime(started),
        };
    }

    /// <summary>
    /// Lossless JPEG work: the optimiser rewrites the file without re-encoding the picture,
    /// then metadata is handled per the job's policy.
    /// </summary>
    private async Task<ImageJobResult> LosslessJpegAsync(
        SourceFile source,
        BatchJob job,
        long started,
        ReadOnlyMemory<byte> original,
        long originalBytes,
        ImageProbe probe,
        ImageFileFacts facts,
        MetadataPolicy metadata,
        ILosslessJpegOptimiser optimiser,
        CancellationToken cancellationToken)
    {
        var progressive = _catalog.LosslessMode?.Jpeg?.Progressive != false;
        using EncodedImage optimised = await optimiser.OptimiseAsync(original, progressive, cancellationToken).ConfigureAwait(false);

        ReadOnlyMemory<byte> bytes = optimised.Bytes;
        if (metadata == MetadataPolicy.StripOptional)
        {
            bytes = JpegSegments.StripOptionalMetadata(bytes);
        }
        else
        {
            // Optional metadata is kept, but the EXIF thumbnail is removed.
            bytes = JpegSegments.RemoveExifThumbnail(bytes);
        }

        var request = job.NeverLargerRequestFor(ImageFormat.Jpeg, new ResizePlan(probe.Size, true, 1d));
        NeverLargerDecision decision = NeverLargerRule.Decide(originalBytes, bytes.Length, request, _catalog.Output.NeverLarger);

        if (decision == NeverLargerDecision.KeepOriginal)
        {
            return await PassthroughAsync(source, job, started, null, cancellationToken).ConfigureAwait(false);
        }

        string output = _paths.Plan(source, job, ImageFormat.Jpeg);
        long written = await _writer.WriteAsync(output, bytes, cancellationToken).ConfigureAwait(false);

        return new ImageJobResult
        {
            SourcePath = source.Path,
            OutputPath = output,
            OriginalBytes = originalBytes,
            OutputBytes = written,
            Status = decision == NeverLargerDecision.WriteLarger ? ProcessStatus.Larger : ProcessStatus.Saved,
            OutputFormat = ImageFormat.Jpeg,
            OutputSize = facts.OrientedSize,
            Duration = Stopwatch.GetElapsedTime(started),
        };
    }

    /// <summary>
    /// The catalog's "smallest we managed" sentence, filled with the actual and the target size.
    /// </summary>
    private string OverTargetMessage(long actualBytes, long budgetBytes) =>
        (_catalog.TargetSize.OnFloorReached?.MessageTemplate ?? "Smallest at {actualSize} — target was {budgetSize}")
            .Replace("{actualSize}", ByteSize.Format(actualBytes), StringComparison.Ordinal)
            .Replace("{budgetSize}", ByteSize.Format(budgetBytes), StringComparison.Ordinal);

    /// <summary>
    /// The length the scanner measured when it listed the batch is the length the
    /// never-larger rule is measured against. A different length read now is only logged as a
    /// warning; the length read is used only when the file has no recorded length.
    /// </summary>
    private long OriginalByteCount(SourceFile source, long readLength)
    {
        if (source.ByteLength <= 0)
        {
            return readLength;
        }

        if (source.ByteLength != readLength)
        {
            _log?.Write(
                DiagnosticLevel.Warning,
                $"{Path.GetFileName(source.Path)} is {readLength:N0} bytes now and was {source.ByteLength:N0} bytes when " +
                "the batch was scanned. Using the scanned length, which is what the never-larger rule compares against.");
        }

        return source.ByteLength;
    }

    private static ImageJobResult Failed(SourceFile source, long started, string message) => new()
    {
        SourcePath = source.Path,
        OutputPath = null,
        OriginalBytes = Math.Max(0, source.ByteLength),
        OutputBytes = 0,
        Status = ProcessStatus.Failed,
        OutputFormat = source.Probe?.Format ?? ImageFormat.Unknown,
        Message = message,
        Duration = Stopwatch.GetElapsedTime(started),
    };

    private static string DescribeIoFailure(Exception exception) => exception switch
    {
        FileNotFoundException => "This file has been moved or deleted.",
        DirectoryNotFoundException => "The folder this file was in has gone.",
        UnauthorizedAccessException => "Norlalix does not have permission to read or write this file.",
        OutOfMemoryException => "There was not enough memory to process this image.",
        _ => "This file could not be read or written.",
    };

    /// <summary>
    /// Reads a whole file into a stream whose buffer is sized to the file length,
    /// taken from the open handle rather than from the directory entry the scanner saw.
    /// </summary>
    private static async Task<PooledStream> ReadFileAsync(string path, CancellationToken cancellationToken)
    {
        await using var file = new FileStream(path, new FileStreamOptions
        {
            Mode = FileMode.Open,
            Access = FileAccess.Read,
            Share = FileShare.Read,
            Options = FileOptions.SequentialScan | FileOptions.Asynchronous,
        });

        long length = file.Length;
        if (length > int.MaxValue)
        {
            throw new NotSupportedException("This file is larger than Norlalix can load.");
        }

        var stream = new PooledStream(capacity: (int)length);
        try
        {
            await file.CopyToAsync(stream, cancellationToken).ConfigureAwait(false);
            stream.Position = 0;
            return stream;
        }
        catch
        {
            stream.Dispose();
            throw;
        }
    }

    /// <summary>A memory stream sized to the file, whose buffer the pipeline reads without copying.</summary>
    private sealed class PooledStream(int capacity) : MemoryStream(capacity)
    {
        /// <summary>
        /// The bytes as read from disk — the stream's own buffer when it is exposed,
        /// otherwise a copy.
        /// </summary>
        internal ReadOnlyMemory<byte> Memory =>
            TryGetBuffer(out ArraySegment<byte> buffer)
                ? buffer.AsMemory(0, (int)Length)
                : ToArray();
    }
}
