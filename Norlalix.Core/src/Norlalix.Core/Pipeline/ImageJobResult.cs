using System;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// The outcome of processing one source file — everything the results list, the
/// summary, and the activity log need.
/// </summary>
public sealed record ImageJobResult
{
    /// <summary>The file as it was read.</summary>
    public required string SourcePath { get; init; }

    /// <summary>Where the file was written, or <c>null</c> when nothing was written
    /// (failed, or kept-the-original with nothing re-encoded).</summary>
    public string? OutputPath { get; init; }

    /// <summary>The source file's size before processing (0 if it could not be read).</summary>
    public required long OriginalBytes { get; init; }

    /// <summary>The size of what was written, or <see cref="OriginalBytes"/> when
    /// nothing was written.</summary>
    public required long OutputBytes { get; init; }

    /// <summary>What happened, in five-way terms. The reason for
    /// "kept" lives on <see cref="Message"/>.</summary>
    public required ProcessStatus Status { get; init; }

    /// <summary>The format actually written — the preset's, or the source's when the
    /// preset followed the source.</summary>
    public required ImageFormat OutputFormat { get; init; }

    /// <summary>The output's pixel size.</summary>
    public PixelSize OutputSize { get; init; }

    /// <summary>The source's pixel size.</summary>
    public PixelSize SourceSize { get; init; }

    /// <summary>The format the source file was detected to be.</summary>
    public ImageFormat SourceFormat { get; init; }

    /// <summary>What the colour rules said about this file, e.g. "kept profile" —
    /// null when nothing about the profile mattered.</summary>
    public string? ColourProfile { get; init; }

    /// <summary>A short, human-readable account of the outcome — the "why" behind an
    /// over-target or kept-the-original result.</summary>
    public string? Message { get; init; }

    /// <summary>How long this file took to process.</summary>
    public TimeSpan Duration { get; init; }

    /// <summary>Bytes saved relative to the original, or 0 when nothing was saved (a
    /// larger output, or nothing written).</summary>
    public long SavedBytes => Status is ProcessStatus.Saved or ProcessStatus.OverTarget
        ? Math.Max(0L, OriginalBytes - OutputBytes)
        : 0L;

    /// <summary>The fraction of the original size saved. 0 when nothing was saved.</summary>
    public double SavedFraction => OriginalBytes > 0 && Status is ProcessStatus.Saved or ProcessStatus.OverTarget
        ? (double)(OriginalBytes - OutputBytes) / OriginalBytes
        : 0.0;

    /// <summary>The fraction by which the output grew relative to a non-zero original
    /// (e.g. 0.45 = 45% larger), or <c>null</c> when this result is not a "larger"
    /// outcome or the original size is unknown.</summary>
    public double? GrowthFraction => Status == ProcessStatus.Larger && OriginalBytes > 0
        ? (double)(OutputBytes - OriginalBytes) / OriginalBytes
        : null;

    /// <summary>Whether the job did not fail.</summary>
    public bool DidWrite => Status != ProcessStatus.Failed;

    /// <summary>A stable id for the status, for the activity log and tooling.</summary>
    public string StatusId => Status switch
    {
        ProcessStatus.Saved => "saved",
        ProcessStatus.Kept => "kept",
        ProcessStatus.OverTarget => "over-target",
        ProcessStatus.Larger => "larger",
        ProcessStatus.Failed => "failed",
        _ => throw new ArgumentOutOfRangeException(nameof(Status), Status, "No specification status id is mapped for this value."),
    };
}
