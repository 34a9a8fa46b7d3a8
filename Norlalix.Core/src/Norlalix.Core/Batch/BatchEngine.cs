using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Channels;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Imaging;
using Norlalix.Core.Io;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Batch;

/// <summary>
/// Runs a batch with a bounded worker pool, bounded memory and totals that arrive during the run.
/// </summary>
public sealed class BatchEngine : IBatchEngine
{
    /// <summary>
    /// The assumed cost, in bytes, of a decode with no header to measure. It is generous on
    /// purpose: an unreadable header normally means a file that cannot be read at all, so
    /// reserving a large amount keeps this class of work away from everything else.
    /// </summary>
    public const long UnknownSizeCostBytes = 256L * 1024 * 1024;

    /// <summary>
    /// How often a progress event is sent unless the run overrides it.
    /// </summary>
    public static readonly TimeSpan DefaultProgressInterval = TimeSpan.FromMilliseconds(100);

    private readonly IImageSourceCollector _collector;
    private readonly IImagePipeline _pipeline;
    private readonly IDecoderCapabilities? _capabilities;
    private readonly IDiagnosticLog? _log;
    private readonly TimeSpan _progressInterval;
    private readonly Func<DateTime> _localClock;

    /// <summary>
    /// Builds an engine over the components that already exist. Nothing here starts work, and
    /// nothing talks to the user interface.
    /// </summary>
    public BatchEngine(
        IImageSourceCollector collector,
        IImagePipeline pipeline,
        IDecoderCapabilities? capabilities = null,
        IDiagnosticLog? log = null,
        TimeSpan? progressInterval = null,
        Func<DateTime>? localClock = null)
    {
        _collector = collector ?? throw new ArgumentNullException(nameof(collector));
        _pipeline = pipeline ?? throw new ArgumentNullException(nameof(pipeline));
        _capabilities = capabilities;
        _log = log;
        _progressInterval = progressInterval ?? DefaultProgressInterval;
        _localClock = localClock ?? (() => DateTime.Now);
    }

    /// <inheritdoc />
    public async IAsyncEnumerable<BatchEvent> RunAsync(
        BatchJob job,
        [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(job);

        // One watch for both the summary and the estimate: the number the operator sees and the
        // number the batch is judged by should be the same measurement.
        Stopwatch stopwatch = Stopwatch.StartNew();

        // The folder name is read once, at the start, so a run that ends after midnight still
        // has a single folder for everything it wrote.
        DateTime startedLocally = _localClock();

        ScanResult scan = await ScanAsync(job, cancellationToken).ConfigureAwait(false);

        yield return new BatchEvent
        {
            Kind = BatchEventKind.Started,
            Started = new BatchStarted(scan.Files.Count, scan.TotalBytes, scan.SkippedUnsupported),
        };

        if (scan.Files.Count == 0 || scan.WasCancelled)
        {
            // An empty run still says so, because the screen is waiting for an answer either way.
            yield return new BatchEvent
            {
                Kind = BatchEventKind.Finished,
                Completed = new BatchCompleted(
                    Array.Empty<ImageJobResult>(),
                    scan.WasCancelled,
                    stopwatch.Elapsed),
            };
            yield break;
        }

        job = WithBatchFolder(job, startedLocally);

        using WorkloadGovernor governor = WorkloadGovernor.Create(job.OutputFormat == ImageFormat.Avif);

        BatchProgressEstimator estimator = new();
        RunState state = new(scan.Files);

        Channel<ImageJobResult> results = Channel.CreateUnbounded<ImageJobResult>(new UnboundedChannelOptions
        {
            SingleReader = true,
            SingleWriter = false,
        });

        Task producing = ProduceAsync(
            job, scan.Files, governor, estimator, results.Writer, cancellationToken);

        using PeriodicTimer timer = new(_progressInterval);

        // Each wait is started once per loop pass and carried across it. Restarting a wait
        // every pass would lose a result that had already arrived but not yet been read.
        Task<bool> nextResult = results.Reader.WaitToReadAsync(CancellationToken.None).AsTask();
        Task<bool> nextTick = timer.WaitForNextTickAsync(CancellationToken.None).AsTask();
        bool stillProducing = true;

        while (stillProducing)
        {
            Task finished = await Task.WhenAny(nextResult, nextTick).ConfigureAwait(false);

            if (ReferenceEquals(finished, nextResult))
            {
                stillProducing = await nextResult.ConfigureAwait(false);

                while (results.Reader.TryRead(out ImageJobResult result))
                {
                    state.Add(result);
                    yield return new BatchEvent
                    {
                        Kind = BatchEventKind.FileFinished,
                        Result = result,
                    };
                }

                if (stillProducing)
                {
                    nextResult = results.Reader.WaitToReadAsync(CancellationToken.None).AsTask();
                }
            }
            else
            {
                await nextTick.ConfigureAwait(false);
                nextTick = timer.WaitForNextTickAsync(CancellationToken.None).AsTask();

                yield return new BatchEvent
                {
                    Kind = BatchEventKind.Progress,
                    Progress = state.Snapshot(estimator, governor.MaxDegreeOfParallelism, stopwatch.Elapsed),
                };
            }
        }

        Exception? failure = await ObserveAsync(producing).ConfigureAwait(false);
        if (failure is not null)
        {
            _log?.Write(
                DiagnosticLevel.Error,
                "The batch stopped unexpectedly.",
                failure);
        }

        yield return new BatchEvent
        {
            Kind = BatchEventKind.Progress,
            Progress = state.Snapshot(estimator, activeWorkers: 0, stopwatch.Elapsed),
        };

        yield return new BatchEvent
        {
            Kind = BatchEventKind.Finished,
            Completed = new BatchCompleted(
                state.Results,
                WasCancelled: cancellationToken.IsCancellationRequested || failure is not null,
                stopwatch.Elapsed),
        };
    }

    /// <summary>
    /// Gives a batch with nowhere to write its own folder before any file is processed, so the
    /// first save and the thousandth in the same batch land side by side rather than in
    /// whatever the directory happened to hold at that moment. A batch with a destination of
    /// its own is returned unchanged.
    /// </summary>
    internal BatchJob WithBatchFolder(BatchJob job, DateTime startedAt)
    {
        if (job.Destination.Mode != OutputMode.BatchFolder || !string.IsNullOrWhiteSpace(job.Destination.FolderPath))
        {
            return job;
        }

        string folder;
        try
        {
            folder = BatchOutputFolder.Create(job.Inputs, startedAt);
        }
        catch (Exception error) when (error is IOException or UnauthorizedAccessException)
        {
            // This happens before any file is processed, so there is no result to report it on;
            // the log is the only record of it.
            _log?.Write(
                DiagnosticLevel.Error,
                "The folder for this batch could not be created.",
                error);
            folder = BatchOutputFolder.Resolve(job.Inputs, startedAt);
        }

        return job with { Destination = job.Destination with { FolderPath = folder } };
    }

    /// <summary>
    /// Collects everything up front so the total and the remaining bytes are known before the
    /// first result, rather than growing while the run is in progress.
    /// </summary>
    private async Task<ScanResult> ScanAsync(BatchJob job, CancellationToken cancellationToken)
    {
        List<SourceFile> files = new();
        int skipped = 0;
        long totalBytes = 0;
        long totalPixels = 0;

        bool cancelled = false;
        string? destinationRoot = job.Destination is { Mode: OutputMode.Folder } destination
            ? SafeFullPath(destination.FolderPath!)
            : null;

        try
        {
            await foreach (SourceFile file in _collector.CollectAsync(job.Inputs, cancellationToken).ConfigureAwait(false))
            {
                // This guard only applies while the destination is the folder itself. Every
                // other output mode writes next to the original or into its own folder, and
                // nothing collected here is produced by this process beforehand, so none of
                // those batches can be feeding the very folder it reads.
                if (destinationRoot is not null && IsUnder(file.Path, destinationRoot))
                {
                    continue;
                }

                if (_capabilities is not null
                    && file.Probe is { } probed
                    && !_capabilities.CanDecode(probed.Format))
                {
                    skipped++;
                    continue;
                }

                files.Add(file);
                totalBytes += file.ByteLength;
                totalPixels += file.Probe?.Size.PixelCount ?? 0;
            }
        }
        catch (OperationCanceledException)
        {
            cancelled = true;
        }

        return new ScanResult(files, totalBytes, totalPixels, skipped, cancelled);
    }

    /// <summary>
    /// The batch's input set, gathered before any file is processed, and whether the scan
    /// finished or stopped at a cancellation point part-way through. A cancelled scan keeps
    /// what it had gathered: the folder may not have been fully enumerated yet, so this set is
    /// not known to be the whole of what the folder contains, but the results summary should
    /// still say how many files were found and that the run stopped.
    /// </summary>
    private sealed record ScanResult(
        IReadOnlyList<SourceFile> Files,
        long TotalBytes,
        long TotalPixels,
        int SkippedUnsupported,
        bool WasCancelled);

    /// <summary>
    /// Processes every file under the governor's gate and hands each outcome to the writer.
    /// The channel is unbounded, but the concurrency here is not: a worker only takes the
    /// next file once it has an admission, so the number of decodes in flight never exceeds
    /// the limit regardless of how fast anything downstream drains.
    /// </summary>
    private async Task ProduceAsync(
        BatchJob job,
        IReadOnlyList<SourceFile> files,
        IWorkloadGovernor governor,
        IBatchProgressEstimator estimator,
        ChannelWriter<ImageJobResult> writer,
        CancellationToken cancellationToken)
    {
        try
        {
            ParallelOptions options = new()
            {
                MaxDegreeOfParallelism = governor.MaxDegreeOfParallelism,
                CancellationToken = cancellationToken,
            };

            await Parallel.ForEachAsync(
                files,
                options,
                async (file, token) =>
                {
                    IDisposable lease = await governor.AcquireAsync(EstimateCost(governor, file), token).ConfigureAwait(false);
                    try
                    {
                        ImageJobResult result = await _pipeline.ProcessAsync(file, job, token).ConfigureAwait(false);
                        estimator.Record(file.ByteLength, file.Probe?.Size.PixelCount ?? 0, result.Duration);

                        // Completing the write matters even during cancellation: this result
                        // exists, and the summary should count it.
                        await writer.WriteAsync(result, CancellationToken.None).ConfigureAwait(false);
                    }
                    finally
                    {
                        lease?.Dispose();
                    }
                })
                .ConfigureAwait(false);
        }
        catch (OperationCanceledException)
        {
            // The consumer already knows the run ended this way; nothing further is owed.
        }
        finally
        {
            writer.Complete();
        }
    }

    private static long EstimateCost(IWorkloadGovernor governor, SourceFile file)
    {
        long pixels = file.Probe?.Size.PixelCount ?? 0;
        return pixels > 0
            ? governor.EstimateCost(pixels, 4, file.ByteLength)
            : UnknownSizeCostBytes;
    }

    private static async Task<Exception?> ObserveAsync(Task task)
    {
        try
        {
            await task.ConfigureAwait(false);
            return null;
        }
        catch (OperationCanceledException)
        {
            return null;
        }
        catch (Exception error)
        {
            return error;
        }
    }

    private static string? SafeFullPath(string path)
    {
        try
        {
            return Path.GetFullPath(path);
        }
        catch (Exception error) when (error is ArgumentException or NotSupportedException)
        {
            return null;
        }
    }

    private static bool IsUnder(string path, string root)
    {
        string? full = SafeFullPath(path);
        if (full is null)
        {
            return false;
        }

        string prefix = root.EndsWith(Path.DirectorySeparatorChar)
            ? root
            : root + Path.DirectorySeparatorChar;

        return full.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The running totals a progress event is built from. Only the loop that reads the
    /// results mutates this, so nothing here needs to be shared safely.
    /// </summary>
    private sealed class RunState
    {
        private readonly List<ImageJobResult> _results;
        private readonly Dictionary<string, long> _pixelsByPath;
        private readonly int _totalFiles;

        private long _remainingBytes;
        private long _remainingPixels;
        private int _saved;
        private int _kept;
        private int _overTarget;
        private int _larger;
        private int _failed;
        private long _originalBytes;
        private long _outputBytes;
        private long _savedBytes;
        private string? _lastFileName;

        internal RunState(IReadOnlyList<SourceFile> files)
        {
            _totalFiles = files.Count;
            _results = new List<ImageJobResult>(Math.Min(files.Count, 1024));
            _pixelsByPath = new Dictionary<string, long>(files.Count, StringComparer.OrdinalIgnoreCase);

            foreach (SourceFile file in files)
            {
                long pixels = file.Probe?.Size.PixelCount ?? 0;
                _remainingBytes += file.ByteLength;
                _remainingPixels += pixels;
                _pixelsByPath[file.Path] = pixels;
            }
        }

        internal IReadOnlyList<ImageJobResult> Results => _results;

        internal void Add(ImageJobResult result)
        {
            _results.Add(result);

            switch (result.Status)
            {
                case ProcessStatus.Saved: _saved++; break;
                case ProcessStatus.Kept: _kept++; break;
                case ProcessStatus.OverTarget: _overTarget++; break;
                case ProcessStatus.Larger: _larger++; break;
                default: _failed++; break;
            }

            _originalBytes += result.OriginalBytes;
            _outputBytes += result.OutputBytes;
            _savedBytes += result.SavedBytes;

            _remainingBytes = Math.Max(0, _remainingBytes - result.OriginalBytes);
            if (_pixelsByPath.Remove(result.SourcePath, out long pixels))
            {
                _remainingPixels = Math.Max(0, _remainingPixels - pixels);
            }

            _lastFileName = Path.GetFileName(result.SourcePath);
        }

        internal BatchProgress Snapshot(
            IBatchProgressEstimator estimator, int activeWorkers, TimeSpan elapsed)
        {
            return new BatchProgress
            {
                Completed = _results.Count,
                Total = _totalFiles,
                Saved = _saved,
                Kept = _kept,
                OverTarget = _overTarget,
                Larger = _larger,
                Failed = _failed,
                OriginalBytes = _originalBytes,
                OutputBytes = _outputBytes,
                SavedBytes = _savedBytes,
                Elapsed = elapsed,
                EstimatedTimeRemaining = activeWorkers <= 0
                    ? null
                    : estimator.Estimate(_remainingBytes, _remainingPixels, activeWorkers),
                CurrentFileName = _lastFileName,
            };
        }
    }
}
