using Norlalix.Core.Batch;
using Norlalix.Core.Formatting;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.App.ViewModels;

/// <summary>
/// Screen 2 of 3 — "Compressing".
///
/// A progress bar, "6 of 12", "About a minute left", the saving so far, the average saving, and
/// notes for the things that refused to shrink — deliberately "6 of 12", never a fake percentage.
///
/// Written against <see cref="BatchProgress"/> alone. Nothing here touches the disk.
/// </summary>
public sealed class CompressingViewModel : ObservableBase
{
    private string _headline = string.Empty;
    private string _timeRemaining = string.Empty;
    private string _savedSoFar = string.Empty;
    private string _averageSaving = string.Empty;
    private string _outputSize = string.Empty;
    private double _fraction;
    private bool _canCancel = true;
    private string _cancelButtonText = "Cancel";
    private string _notes = string.Empty;
    private CancellationTokenSource? _cancellation;

    /// <summary>
    /// The word the headline starts with; "Compressing" unless set otherwise before the batch starts.
    /// </summary>
    public string Verb { get; init; } = "Compressing";

    public string Headline { get => _headline; private set => Set(ref _headline, value); }
    public string TimeRemaining { get => _timeRemaining; private set => Set(ref _timeRemaining, value); }
    public string SavedSoFar { get => _savedSoFar; private set => Set(ref _savedSoFar, value); }
    public string AverageSaving { get => _averageSaving; private set => Set(ref _averageSaving, value); }
    public string OutputSize { get => _outputSize; private set => Set(ref _outputSize, value); }

    /// <summary>0 to 1, for the progress bar.</summary>
    public double Fraction { get => _fraction; private set => Set(ref _fraction, value); }

    public bool CanCancel { get => _canCancel; private set => Set(ref _canCancel, value); }
    public string CancelButtonText { get => _cancelButtonText; private set => Set(ref _cancelButtonText, value); }

    public void Apply(BatchProgress progress)
    {
        Headline = $"{Verb} {progress.Completed:N0} of {progress.Total:N0}";
        TimeRemaining = Describe(progress.EstimatedTimeRemaining);
        SavedSoFar = ByteSize.Format(progress.SavedBytes);
        AverageSaving = progress.AverageSavedFraction > 0
            ? $"−{ByteSize.FormatPercent(progress.AverageSavedFraction)}%"
            : "0%";
        OutputSize = ByteSize.Format(progress.OutputBytes);
        Fraction = progress.Fraction;
        Notes = BuildNotes(progress);
    }

    /// <summary>
    /// The notes line under "Compressing 48 of 120". Each clause is dropped when its count is
    /// zero, so a run where every file shrank shows no notes at all rather than a zero line.
    /// </summary>
    public string Notes { get => _notes; private set => Set(ref _notes, value); }

    private static string BuildNotes(BatchProgress progress)
    {
        var parts = new List<string>(3);
        if (progress.Kept > 0)
        {
            parts.Add($"{progress.Kept:N0} already as small as Norlalix can make them");
        }

        if (progress.Larger > 0)
        {
            parts.Add($"{progress.Larger:N0} larger — a resize or a format change can do that");
        }

        if (progress.OverTarget > 0)
        {
            parts.Add($"{progress.OverTarget:N0} over the size you asked for");
        }

        if (progress.Failed > 0)
        {
            parts.Add($"{progress.Failed:N0} could not be read");
        }

        return string.Join(" · ", parts);
    }

    private static string Describe(TimeSpan? remaining)
    {
        if (remaining is not { } time || time <= TimeSpan.Zero)
        {
            return string.Empty;
        }

        if (time < TimeSpan.FromSeconds(45))
        {
            return "Less than a minute left";
        }

        if (time < TimeSpan.FromMinutes(90))
        {
            var minutes = (int)Math.Round(time.TotalMinutes, MidpointRounding.AwayFromZero);
            return minutes > 1 ? $"About {minutes} minutes left" : "About a minute left";
        }

        var hours = (int)Math.Round(time.TotalHours, MidpointRounding.AwayFromZero);
        return hours > 1 ? $"About {hours} hours left" : "About an hour left";
    }

    /// <summary>
    /// Disables the button: a second click must not reach a cancellation that has already been
    /// requested, and the "Cancelling…" label says why the screen has stopped moving.
    /// </summary>
    public void Cancel()
    {
        CanCancel = false;
        CancelButtonText = "Cancelling…";
        _cancellation?.Cancel();
    }

    public void AttachCancellation(CancellationTokenSource cancellation)
    {
        _cancellation = cancellation;
        CanCancel = true;
        CancelButtonText = "Cancel";
    }
}
