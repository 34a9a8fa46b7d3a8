using Norlalix.Core.Pipeline;

namespace Norlalix.Core.Batch;

/// <summary>A folder-batch event.</summary>
public sealed record BatchEvent
{
    public required BatchEventKind Kind { get; init; }
    public BatchStarted? Started { get; init; }
    public ImageJobResult? Result { get; init; }
    public BatchProgress? Progress { get; init; }
    public BatchCompleted? Completed { get; init; }
}

/// <summary>Emitted once after the folder scan, before any work begins.</summary>
public readonly record struct BatchStarted(int TotalFiles, long TotalBytes, int SkippedUnsupported);

/// <summary>A periodic snapshot of batch progress. ETA is null until samples exist.</summary>
public readonly record struct BatchProgress
{
    public required int Completed { get; init; }
    public required int Total { get; init; }
    public int Saved { get; init; }
    public int Kept { get; init; }
    public int OverTarget { get; init; }
    public int Larger { get; init; }
    public int Failed { get; init; }
    public long OriginalBytes { get; init; }
    public long OutputBytes { get; init; }
    public long SavedBytes { get; init; }
    public TimeSpan Elapsed { get; init; }
    public string CurrentFileName { get; init; }

    public double Fraction => Total <= 0 ? 0 : (double)Completed / Total;

    public double AverageSavedFraction =>
        OriginalBytes <= 0 ? 0 : (double)SavedBytes / OriginalBytes;

    public TimeSpan? EstimatedTimeRemaining { get; init; }
}

/// <summary>Terminal event carrying the ordered per-image outcomes.</summary>
public readonly record struct BatchCompleted(
    IReadOnlyList<ImageJobResult> Results,
    bool WasCancelled,
    TimeSpan Elapsed);
