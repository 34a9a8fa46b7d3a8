using Norlalix.Core.Formatting;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Microsoft.UI.Xaml.Media;

namespace Norlalix.App.ViewModels;

/// <summary>
/// One file in Screen 3's list.
/// </summary>
public sealed class FileRowViewModel : ObservableBase
{
    // ============= IMMUTABLE WHOLE =============

    public required string FileName { get; init; }
    public required string SourcePath { get; init; }

    public string? OutputPath { get; init; }

    public string? OriginalDimensions { get; init; }
    public string? OutputDimensions { get; init; }
    public string? OriginalFormat { get; init; }
    public string? OutputFormatName { get; init; }
    public string? ColourProfile { get; init; }
    public required string OriginalSize { get; init; }
    public required string OutputSize { get; init; }
    public required ProcessStatus Status { get; init; }
    public required string StatusLabel { get; init; }
    public required Brush StatusBrush { get; init; }

    /// <summary>
    /// The resource key of the Norlalix brush a row's status word is drawn in — kept OUT of the
    /// status word itself.
    /// </summary>
    public static string StatusBrushKey(ProcessStatus status) => status switch
    {
        ProcessStatus.Saved      => "NorlalixSuccessBrush",
        ProcessStatus.Kept  => "NorlalixTextSecondaryBrush",
        ProcessStatus.OverTarget => "NorlalixTextSecondaryBrush",
        ProcessStatus.Larger       => "NorlalixTextSecondaryBrush",
        ProcessStatus.Failed     => "NorlalixDangerBrush",
        _ => throw new ArgumentOutOfRangeException(nameof(status), status,
            "No Norlalix brush is mapped for this status.")
    };

    /// <summary>
    /// Build <see cref="StatusLabel"/>: a <c>{percent}</c> row label is filled with the outcome's
    /// <c>ByteSize.FormatPercent(…)</c>, so a row reads with its number rather than leaving it out.
    ///
    /// The STATUS ID comes off the result itself, because <c>ImageJobResult.StatusId</c> already
    /// holds it — nothing to thread through or get wrong at the call site.
    /// </summary>
    public static string BuildStatusLabel(
        ImageJobResult result, Core.Presets.ReportingRules reporting)
    {
        ArgumentNullException.ThrowIfNull(result);
        ArgumentNullException.ThrowIfNull(reporting);

        var statusId = result.StatusId;

        var statuses = reporting.Statuses
            ?? throw new InvalidOperationException(
                "spec/presets.json has no output.reporting.statuses, so there are no row labels to use. " +
                "Inventing one would make this product label a file differently from the other two.");

        foreach (var status in statuses)
        {
            if (!string.Equals(status.Id, statusId, StringComparison.Ordinal)) continue;

            // "saved" fills {percent} with the saving; "larger" with the growth. Every OTHER label is
            // used verbatim.
            var valueText = statusId switch
            {
                "saved" => ByteSize.FormatPercent(result.SavedFraction),
                "larger" => ByteSize.FormatPercent(result.GrowthFraction ?? 0.0),
                _ => null,
            };

            return valueText is not null
                ? status.RowLabel.Replace("{percent}", valueText, StringComparison.Ordinal)
                : status.RowLabel;
        }

        throw new InvalidOperationException(
            $"spec/presets.json's output.reporting.statuses has no entry for '{statusId}', so there is no row " +
            "label for it. That is a specification error, not a reason to invent a label.");
    }

    /// <summary>
    /// Filled in after the row is already on screen — the list never waits for a picture; it stays
    /// null when there is none.
    /// </summary>
    public ImageSource? Thumbnail { get => _thumbnail; set => Set(ref _thumbnail, value); }

    private ImageSource? _thumbnail;
}
