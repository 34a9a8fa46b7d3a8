using System.Collections.ObjectModel;
using Norlalix.Core.Formatting;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.App.ViewModels;

/// <summary>
/// What Screen 3 shows after a batch has run.
/// </summary>
public sealed class BatchCompleteViewModel : ObservableBase
{
    private double _afterFraction;
    private string _originalTotal = string.Empty;
    private string _outputTotal = string.Empty;

    /// <summary>
    /// The short, plain explanation(s) shown under the big saved number. Every line here is a
    /// count of a STATUS THE CORE REPORTED, never a guess about what a file "feels" like.
    ///
    /// "Larger" gets its reason spelled out because someone who asked Norlalix to make files
    /// smaller will otherwise read a "larger" count as a contradiction. It is not a failure
    /// either — the user asked for a resize or a format change.
    /// </summary>
    public ObservableCollection<string> ExplanationLines { get; } = new();

    public ObservableCollection<FileRowViewModel> Rows { get; } = new();

    internal BatchCompleteViewModel()
    {}

    public required JobSettingsViewModel Settings { get; init; }

    /// <summary>
    /// Build the "saved" explanation lines from what the core reports — status tallies, never a
    /// guess. <paramref name="totalRequested"/> vs <c>results.Count</c> is the honest way to know
    /// this batch was cut short; <paramref name="targetSizeLabel"/> is the already-formatted size
    /// the user asked for, or null when they set none (then say that differently rather than
    /// inventing a number).
    /// </summary>
    public void BuildExplanationLines(IReadOnlyList<ImageJobResult> results,
        int totalRequested, string? targetSizeLabel)
    {
        ArgumentNullException.ThrowIfNull(results);

        ExplanationLines.Clear();

        var overTarget = 0; var larger = 0; var failed = 0;
        foreach (var r in results)
        {
            switch (r.Status)
            {
                case ProcessStatus.OverTarget: overTarget++; break;
                case ProcessStatus.Larger: larger++; break;
                case ProcessStatus.Failed: failed++; break;
            }
        }

        if (totalRequested > results.Count)
        {
            var done = results.Count;
            ExplanationLines.Add(done == 1
                ? "Cancelled. The 1 file already finished was kept."
                : $"Cancelled. The {done:N0} files already finished were kept.");
        }

        if (overTarget > 0)
        {
            var case1 = overTarget == 1;
            var target = targetSizeLabel is { Length: > 0 } ? targetSizeLabel : "the size you set";
            ExplanationLines.Add(case1
                ? $"1 file could not get under {target} — saved as small as Norlalix allows, rather than downscaled to fit."
                : $"{overTarget:N0} files could not get under {target} — saved as small as Norlalix allows, rather than downscaled to fit.");
        }

        if (larger > 0)
        {
            ExplanationLines.Add(larger == 1
                ? "1 file came out larger, because the resize or conversion you asked for was applied."
                : $"{larger:N0} files came out larger, because the resize or conversion you asked for was applied.");
        }

        if (failed > 0)
        {
            ExplanationLines.Add(failed == 1
                ? "1 could not be read."
                : $"{failed:N0} could not be read.");
        }
    }

    /// <summary>
    /// The first sentence an operator reads, decided by the OUTCOME rather than by whether
    /// anything shrank.
    ///
    /// <paramref name="totalRequested"/> together with <c>results.Count</c> is what makes this
    /// count honest after a cancelled batch: a user who picked 20,000 and stopped at 4,000 must be
    /// told "4,000 of 20,000", not "4,000" as though that had been the whole request.
    /// </summary>
    public ResultSentence BuildResultSentence(IReadOnlyList<ImageJobResult> results,
        int totalRequested)
    {
        ArgumentNullException.ThrowIfNull(results);

        var savedBytes = 0L;
        var originalBytes = 0L;
        var outputBytes = 0L;
        var larger = 0;
        var failedCount = 0;
        var writtenCount = 0;

        foreach (var result in results)
        {
            savedBytes += result.SavedBytes;
            originalBytes += result.OriginalBytes;
            outputBytes += result.OutputBytes;
            if (result.Status == ProcessStatus.Larger) larger++;
            if (result.Status == ProcessStatus.Failed) failedCount++;
            if (result.DidWrite) writtenCount++;
        }

        var picturesPart = totalRequested > writtenCount
            ? $"{writtenCount:N0} of {totalRequested:N0} images"
            : $"{writtenCount:N0} {(writtenCount == 1 ? "image" : "images")}";

        var tail = BuildTail(larger, failedCount, originalBytes, outputBytes);

        if (savedBytes > 0)
        {
            return new ResultSentence(
                Prefix: $"Saved ",
                Figure: ByteSize.Format(savedBytes),
                Suffix: $" across {picturesPart}.{tail}");
        }

        if (larger > 0)
        {
            // A resize or a format change is SUPPOSED to make some files larger; that is not a
            // failure and must never be spelled as "nothing happened".
            return new ResultSentence(
                Prefix: $"Processed {picturesPart}.{tail}",
                Figure: null,
                Suffix: string.Empty);
        }

        if (writtenCount == 0)
        {
            var reason = failedCount > 0
                ? $"Nothing was written. {failedCount:N0} {(failedCount == 1 ? "file" : "files")} could not be read."
                : "Nothing to do.";
            return new ResultSentence(reason, null, string.Empty);
        }

        return new ResultSentence(
            $"Nothing to save across {picturesPart} — they were already as small as Norlalix can make them." + tail,
            null, string.Empty);
    }

    private static string BuildTail(int larger, int failed, long originalBytes, long outputBytes)
    {
        var tail = string.Empty;

        if (larger > 0)
        {
            tail += $" {larger:N0} {(larger == 1 ? "is" : "are")} larger";

            if (originalBytes > 0 && outputBytes > originalBytes)
            {
                var growth = (double)(outputBytes - originalBytes) / originalBytes;
                tail += $" — the batch is {ByteSize.FormatPercent(growth)}% bigger overall";
            }

            tail += " — a resize or a format change can do that.";
        }

        if (failed > 0)
        {
            tail += $" {failed:N0} could not be read.";
        }

        return tail;
    }

    /// <summary>The before/after totals shown in the well, and where the bar's after-segment ends.</summary>
    public void ApplyTotals(IReadOnlyList<ImageJobResult> results)
    {
        ArgumentNullException.ThrowIfNull(results);

        long original = 0;
        long output = 0;
        foreach (var r in results)
        {
            original += r.OriginalBytes;
            output += r.OutputBytes;
        }

        OriginalTotal = ByteSize.Format(original);
        OutputTotal = ByteSize.Format(output);
        // The after-segment is the output's share of the original, clamped so a batch that grew
        // never draws past the full bar.
        AfterFraction = original > 0 ? Math.Clamp((double)output / original, 0d, 1d) : 0d;
    }

    public double AfterFraction { get => _afterFraction; private set => Set(ref _afterFraction, value); }
    public string OriginalTotal { get => _originalTotal; private set => Set(ref _originalTotal, value); }
    public string OutputTotal { get => _outputTotal; private set => Set(ref _outputTotal, value); }
}

/// <summary>
/// The result sentence, told back in three parts so the one figure can be bold without a second
/// TextBlock fighting the first over wrapping.
/// </summary>
/// <remarks>
/// <see cref="Figure"/> is the measurement; it is null when nothing was saved, and then the whole
/// sentence is in the Prefix.
/// </remarks>
public readonly record struct ResultSentence(string Prefix, string? Figure, string Suffix);
