/*
 * Fakes a compression batch so the running and done views have data to show. RunAsync first yields
 * a Started event with totals computed up front. Then, for each file, it waits PerFile, gets a
 * made-up result from Build, adds it to the counts and byte sums, and yields FileFinished. At most
 * every 100 ms it also yields a Progress snapshot. It ends with a Finished event that holds every
 * result and whether cancellation was requested. Build gives fixed indices special statuses and
 * all other indices Saved; FakePath puts every path under one temp folder.
 */
using Norlalix.Core.Batch;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.App.Platform;

/// <summary>
/// Shows the running page something that looks like a real compression run.
/// </summary>
/// <remarks>
/// None of the files exist; the results are made up. That keeps the Running
/// and Done XAML editable in the designer without dragging a genuine photo
/// folder in.
/// </remarks>
internal sealed class DesignTimeBatchEngine : IBatchEngine
{
    /// <summary>
    /// Number of fake files; 320 unless set in an initializer.
    /// </summary>
    public int TotalFiles { get; init; } = 320;

    /// <summary>
    /// Delay per file, which also drives the remaining-time estimate.
    /// </summary>
    public TimeSpan PerFile { get; init; } = TimeSpan.FromMilliseconds(40);

    public async IAsyncEnumerable<BatchEvent> RunAsync(
        BatchJob job,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(job);

        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        // A fixed seed makes the random savings repeat identically on every run.
        var random = new Random(20260103);

        var results = new List<ImageJobResult>(TotalFiles);
        long totalBytes = 0;
        // Must use the same size formula as Build: file i is 1,200,000 + 2000·i bytes, so 320
        // files total 384,000,000 + 2000·51,040 = 486,080,000.
        for (int i = 0; i < TotalFiles; i++)
        {
            totalBytes += 1200000 + (i * 2000);
        }
        yield return new BatchEvent
        {
            Kind = BatchEventKind.Started,
            Started = new(TotalFiles, totalBytes, 3),
        };

        // Starting at zero makes the first finished file always report progress.
        var nextProgress = TimeSpan.Zero;
        long savedBytes = 0;
        long originalBytes = 0;
        long outputBytes = 0;
        // Indexed by the ProcessStatus value, so it only holds statuses whose values are 0 through
        // 4; any other value would throw IndexOutOfRangeException.
        var counts = new int[5];

        // Cancellation ends the loop either here between files or during the delay below.
        for (int index = 0; index < TotalFiles && !cancellationToken.IsCancellationRequested; index++)
        {
            try
            {
                await Task.Delay(PerFile, cancellationToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Breaking instead of rethrowing lets the Finished event still be yielded after a
                // cancel.
                break;
            }

            ImageJobResult result = Build(index, random);
            results.Add(result);
            counts[(int)result.Status]++;
            savedBytes += result.SavedBytes;
            originalBytes += result.OriginalBytes;
            outputBytes += result.OutputBytes;

            yield return new BatchEvent { Kind = BatchEventKind.FileFinished, Result = result };

            if (stopwatch.Elapsed >= nextProgress)
            {
                // Throttles progress to one report per 100 ms; at 40 ms per file that is roughly
                // every third file.
                nextProgress = stopwatch.Elapsed + TimeSpan.FromMilliseconds(100);
                yield return new BatchEvent
                {
                    Kind = BatchEventKind.Progress,
                    Progress = new BatchProgress
                    {
                        Completed = results.Count,
                        Total = TotalFiles,
                        Saved = counts[(int)ProcessStatus.Saved],
                        Kept = counts[(int)ProcessStatus.Kept],
                        OverTarget = counts[(int)ProcessStatus.OverTarget],
                        Larger = counts[(int)ProcessStatus.Larger],
                        Failed = counts[(int)ProcessStatus.Failed],
                        OriginalBytes = originalBytes,
                        OutputBytes = outputBytes,
                        SavedBytes = savedBytes,
                        Elapsed = stopwatch.Elapsed,
                        CurrentFileName = Path.GetFileName(result.SourcePath),
                        EstimatedTimeRemaining = results.Count > 8
                            ? PerFile * (TotalFiles - results.Count)
                            : null,
                    },
                };
            }
        }

        // Always emitted, cancelled or not; the cancelled flag is read from the token at this
        // moment.
        yield return new BatchEvent
        {
            Kind = BatchEventKind.Finished,
            Completed = new BatchCompleted(
                results, cancellationToken.IsCancellationRequested, stopwatch.Elapsed),
        };
    }

    /// <summary>
    /// Indices 3, 7, 9, 11 and 13 give one example of each special case. NextDouble is only called
    /// in the default branch, and there the saving falls between 0.55 and 0.90.
    /// </summary>
    private static ImageJobResult Build(int index, Random random)
    {
        long original = 1_200_000 + (index * 2000);

        return index switch
        {
            3 => Kept(index, original),
            7 => OverTarget(index, original),
            9 => Larger(index, original),
            11 => Failed(index, original),
            13 => Saved(index, original, 0.68, name: "a-really-rather-long-holiday-photo-file-name-from-a-camera.jpg"),
            _ => Saved(index, original, 0.55 + (random.NextDouble() * 0.35), name: null),
        };
    }

    private static ImageJobResult Saved(int index, long originalBytes, double saving, string? name = null)
    {
        // Output is the original size times one minus the saving: index 13 is 1,226,000 × 0.32 =
        // 392,320 bytes.
        long output = (long)(originalBytes * (1 - saving));
        return new ImageJobResult
        {
            SourcePath = FakePath(index, name ?? $"photo-{index:D4}.jpg"),
            OutputPath = FakePath(index, name ?? $"photo-{index:D4}.jpg", output: true),
            OriginalBytes = originalBytes,
            OutputBytes = output,
            Status = ProcessStatus.Saved,
            OutputFormat = ImageFormat.Jpeg,
            OutputSize = new PixelSize(1600, 1067),
            Duration = TimeSpan.FromMilliseconds(38),
        };
    }

    private static ImageJobResult Kept(int index, long originalBytes) => new()
    {
        SourcePath = FakePath(index, $"already-tiny-{index:D4}.png"),
        OutputPath = FakePath(index, $"already-tiny-{index:D4}.png", output: true),
        OriginalBytes = originalBytes,
        OutputBytes = originalBytes,
        Status = ProcessStatus.Kept,
        OutputFormat = ImageFormat.Png,
        OutputSize = new PixelSize(512, 512),
        Duration = TimeSpan.FromMilliseconds(12),
    };

    private static ImageJobResult OverTarget(int index, long originalBytes) => new()
    {
        SourcePath = FakePath(index, $"screenshot-{index:D4}.png"),
        OutputPath = FakePath(index, $"screenshot-{index:D4}.png", output: true),
        OriginalBytes = originalBytes,
        OutputBytes = 320_000,
        Status = ProcessStatus.OverTarget,
        OutputFormat = ImageFormat.Png,
        OutputSize = new PixelSize(2560, 1440),
        Message = "Smallest at 320 KB — target was 200 KB",
        Duration = TimeSpan.FromMilliseconds(64),
    };

    /// <summary>
    /// Output is 1.29 times the original, so index 9 goes from 1,218,000 to 1,571,220 bytes, and
    /// its output path switches to .webp.
    /// </summary>
    private static ImageJobResult Larger(int index, long originalBytes) => new()
    {
        SourcePath = FakePath(index, $"logo-{index:D4}.png"),
        OutputPath = FakePath(index, $"logo-{index:D4}.webp", output: true),
        OriginalBytes = originalBytes,
        OutputBytes = (long)(originalBytes * 1.29),
        Status = ProcessStatus.Larger,
        OutputFormat = ImageFormat.Webp,
        OutputSize = new PixelSize(4000, 4000),
        Duration = TimeSpan.FromMilliseconds(180),
    };

    /// <summary>
    /// A failed file has no output path and zero output bytes.
    /// </summary>
    private static ImageJobResult Failed(int index, long originalBytes) => new()
    {
        SourcePath = FakePath(index, $"truncated-{index:D4}.jpg"),
        OutputPath = null,
        OriginalBytes = originalBytes,
        OutputBytes = 0,
        Status = ProcessStatus.Failed,
        OutputFormat = ImageFormat.Unknown,
        Message = "This file could not be read.",
        Duration = TimeSpan.FromMilliseconds(4),
    };

    /// <summary>
    /// The index is not used; source and output paths differ only in the folder between the temp
    /// root and the name.
    /// </summary>
    private static string FakePath(int index, string name, bool output = false) =>
        Path.Combine(
            Path.GetTempPath(),
            "norlalix-design-time",
            output ? "Pictures-norlalix" : "Pictures",
            name);
}
