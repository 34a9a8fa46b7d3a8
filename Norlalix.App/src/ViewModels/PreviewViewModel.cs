using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Windows.Storage;

namespace Norlalix.App.ViewModels;

/// <summary>
/// The before/after slider's model: the file's original image against the image the engine wrote.
/// </summary>
/// <remarks>
/// <para>
/// Both sides are decoded the same way: a <see cref="BitmapImage"/> with <see cref="DecodePixelType.Physical"/> and a
/// <see cref="BitmapImage.DecodePixelWidth"/> matched to the display width, so a large original is sampled down once.
/// </para>
/// <para>
/// When <see cref="CanPreviewOutput"/> is false there is no "after" to decode and the only "after" is the sentence
/// saying why.
/// </para>
/// </remarks>
public sealed class PreviewViewModel : ObservableBase
{
    private ImageSource? _beforeImage;
    private ImageSource? _afterImage;
    private string _unavailableReason = string.Empty;

    /// <summary>
    /// The sentence explaining why an output can be larger than its input, used in the <c>Headline</c> for a larger result.
    /// </summary>
    public string GrowthReason { get; init; } = "A resize or a format change can do that.";

    internal PreviewViewModel()
    {
    }

    /// <summary>The row being previewed — source and output paths, the two sizes, and the status text.</summary>
    public required FileRowViewModel Row { get; init; }

    /// <summary>The original, or <see langword="null"/> when it could not be read.</summary>
    public ImageSource? BeforeImage
    {
        get => _beforeImage;
        private set => Set(ref _beforeImage, value);
    }

    /// <summary>
    /// What the engine wrote. <see langword="null"/> when the output does not exist or Windows cannot decode it.
    /// </summary>
    public ImageSource? AfterImage
    {
        get => _afterImage;
        private set => Set(ref _afterImage, value);
    }

    /// <summary>
    /// Why there is no output to show, or <see cref="string.Empty"/> when there is one.
    /// </summary>
    public string UnavailableReason
    {
        get => _unavailableReason;
        private set
        {
            if (Set(ref _unavailableReason, value))
            {
                Raise(nameof(CanPreviewOutput));
                Raise(nameof(OutputImageVisibility));
                Raise(nameof(UnavailableVisibility));
            }
        }
    }

    /// <summary>True when there is no reason against showing the output.</summary>
    public bool CanPreviewOutput => UnavailableReason.Length == 0;

    /// <summary>The slider's visibility, for the page's <c>x:Bind</c>.</summary>
    public Visibility OutputImageVisibility => CanPreviewOutput ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>The explanation's visibility, for the page's <c>x:Bind</c> — the inverse of <see cref="OutputImageVisibility"/>.</summary>
    public Visibility UnavailableVisibility => CanPreviewOutput ? Visibility.Collapsed : Visibility.Visible;

    /// <summary>
    /// The quiet line under the file name: for <see cref="ProcessStatus.Kept"/> it says that both sides are the
    /// same file; otherwise it is the row's status and a hint to drag the divider.
    /// </summary>
    public string Subtitle => Row.Status == ProcessStatus.Kept
        ? "The original bytes were written, so both sides are the same file."
        : $"{Row.StatusLabel}. Drag the divider to compare.";

    /// <summary>
    /// One sentence that says, in words, what happened to this picture.
    /// </summary>
    public string Headline
    {
        get
        {
            var summary = Row.OriginalSize + " to " + Row.OutputSize;
            var before = Row.OriginalDimensions;
            var after = Row.OutputDimensions;
            // The dimensions are mentioned only when both are known and they differ.
            var dimensions = before is { Length: > 0 } && after is { Length: > 0 } && !string.Equals(before, after, StringComparison.Ordinal)
                ? ", " + before + " to " + after
                : string.Empty;

            return Row.Status switch
            {
                ProcessStatus.Saved => $"{Row.FileName} — {summary}{dimensions}, {Row.StatusLabel.TrimStart('-', '−')} smaller.",
                ProcessStatus.Larger => $"{Row.FileName} — {summary}{dimensions}, {Row.StatusLabel.TrimStart('+')} larger. {GrowthReason}",
                ProcessStatus.Kept => Row.FileName + " — " + summary + ". Already as small as Norlalix can make it.",
                ProcessStatus.OverTarget => $"{Row.FileName} — {summary}{dimensions}. Smaller was not possible without {"going below the quality floor."}",
                _ => Row.FileName + " — this file could not be processed.",
            };
        }
    }

    /// <summary>
    /// Decodes both sides, or just the original when <paramref name="capabilities"/> says the output is unavailable —
    /// and records the sentence that says so.
    /// </summary>
    /// <param name="capabilities">The decoder snapshot used to decide whether the output can be shown.</param>
    /// <param name="displayWidthPixels">The width both sides are decoded to.</param>
    /// <param name="cancellationToken">
    /// One token for both decodes, cancelled when the user chooses another file mid-load.
    /// </param>
    public async Task LoadAsync(IDecoderCapabilities capabilities, int displayWidthPixels, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(capabilities);

        // A file the engine did not support has no output format to look up; otherwise the format is taken from the
        // output's extension, since only that reflects a format change.
        var format = Row.Status == ProcessStatus.Failed
            ? ImageFormat.Unknown
            : ImageFormatInfo.FromExtension(Row.OutputPath);

        bool canPreview = !string.IsNullOrEmpty(Row.OutputPath)
                       && format != ImageFormat.Unknown
                       && capabilities.CanDecode(format);

        UnavailableReason = canPreview
            ? string.Empty
            : (format == ImageFormat.Unknown ? null : capabilities.ExplainUnsupported(format))
              ?? "Windows cannot show this file, but the file itself is fine.";

        BeforeImage = await LoadImageAsync(Row.SourcePath, displayWidthPixels, cancellationToken).ConfigureAwait(true);
        if (canPreview)
        {
            AfterImage = await LoadImageAsync(Row.OutputPath, displayWidthPixels, cancellationToken).ConfigureAwait(true);
        }

        Raise(nameof(Headline));
    }

    /// <summary>
    /// Decodes one file at <paramref name="displayWidthPixels"/>, or returns <see langword="null"/> when it cannot be
    /// read. A file that is missing, inaccessible or has no codec sets <see cref="UnavailableReason"/>.
    /// </summary>
    private async Task<ImageSource?> LoadImageAsync(string path, int displayWidthPixels, CancellationToken cancellationToken)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }

        try
        {
            StorageFile file = await StorageFile.GetFileFromPathAsync(path).AsTask(cancellationToken);
            using var stream = await file.OpenReadAsync().AsTask(cancellationToken);

            var bitmap = new BitmapImage
            {
                DecodePixelWidth = Math.Max(1, displayWidthPixels),
                DecodePixelType = DecodePixelType.Physical,
            };
            await bitmap.SetSourceAsync(stream).AsTask(cancellationToken);
            return bitmap;
        }
        catch (OperationCanceledException)
        {
            // The user has moved on; whatever decoded is unwanted.
            return null;
        }
        catch (Exception exception) when (exception is
            FileNotFoundException or
            UnauthorizedAccessException or
            COMException)
        {
            UnavailableReason = "Windows cannot show this file, but the file itself is fine.";
            return null;
        }
    }
}
