using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Norlalix.App.ViewModels;
using Norlalix.Core.Batch;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Formatting;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using static Norlalix.Design.Tokens;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.System;
using WinRT;

namespace Norlalix.App.Views;

/// <summary>After-Bar, results table and the one positive flourish, per 5.7.</summary>
public sealed partial class BatchCompletePage : Page
{
    bool _dialogOpen;
    int _totalRequested;

    // 7.7: the number of finished batches and whether the rating prompt has been offered,
    // both kept in local settings.
    const string ReviewCountKey = "review.successfulBatches";
    const string ReviewAskedKey = "review.asked";

    // The comma key, which has no named VirtualKey member.
    const VirtualKey CommaKey = (VirtualKey)188;

    /// <summary>The sidebar stays usable on the result page.</summary>
    public bool SidebarEnabled => true;

    async void OnSidebarRequested(object sender, SidebarRequest request)
    {
        JobSettingsViewModel? settings = AppServices.Current?.Settings;
        if (settings is null) return;
        switch (request)
        {
            case SidebarRequest.CompressionTargetSize:
                await CompressionDialog.ShowForAsync(this, settings, CompressionKind.TargetSize);
                break;
            case SidebarRequest.CompressionCustomQuality:
                await CompressionDialog.ShowForAsync(this, settings, CompressionKind.CustomQuality);
                break;
            case SidebarRequest.ResizeCustom:
                await ResizeDialog.ShowForAsync(this, settings);
                break;
            case SidebarRequest.Advanced:
                await AdvancedDialog.ShowForAsync(this, settings);
                break;
            case SidebarRequest.ReplaceOriginals:
                await ConfirmReplaceOriginalsAsync(settings);
                break;
            case SidebarRequest.ChooseFolder:
                await ChooseOutputFolderAsync(settings);
                break;
        }
    }

    /// <summary>
    /// Replacing the originals is destructive, so it is confirmed first: a dismissed or cancelled
    /// dialog leaves the destination mode exactly where it was.
    /// </summary>
    async Task ConfirmReplaceOriginalsAsync(JobSettingsViewModel settings)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = XamlRoot,
            Title = "Replace the original files?",
            Content = "Norlalix will write the compressed images over your originals. This cannot be undone.",
            PrimaryButtonText = "Replace",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        if (await dialog.ShowAsync() == ContentDialogResult.Primary)
            settings.DestinationMode = OutputMode.InPlace;
    }

    async Task ChooseOutputFolderAsync(JobSettingsViewModel settings)
    {
        var picker = new FolderPicker { SuggestedStartLocation = PickerLocationId.PicturesLibrary };
        picker.FileTypeFilter.Add("*");
        Microsoft.UI.Xaml.Window? window = (Microsoft.UI.Xaml.Application.Current as App)?.Window;
        if (window is not null) WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(window));
        StorageFolder? folder = await picker.PickSingleFolderAsync();
        if (folder is null) return;
        settings.DestinationFolder = folder.Path;
        settings.DestinationMode = OutputMode.Folder;
    }

    public BatchCompletePage()
    {
        InitializeComponent();
        KeyboardAccelerator advancedAccelerator = new()
        {
            Key = CommaKey,
            Modifiers = VirtualKeyModifiers.Control,
        };
        advancedAccelerator.Invoked += OnAdvancedAccelerator;
        KeyboardAccelerators.Add(advancedAccelerator);
    }

    public BatchCompleteViewModel ViewModel { get; private set; } = null!;

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        if (e.Parameter is not BatchCompleteNavigation navigation) return;
        ViewModel = navigation.ViewModel;
        BatchCompleted completed = navigation.Completed;
        // 5.7: the sentence names the number asked for, read from the request, and never
        // fewer than the results returned.
        _totalRequested = Math.Max(navigation.TotalRequested, completed.Results.Count);

        BuildRows(completed.Results);
        ApplyResultSentence(completed.Results);
        BuildExplanationList(completed.Results);
        ApplyAfterBar();
        _ = MaybeAskForReviewAsync(completed.Results.Sum(result => result.SavedBytes));
    }

    /// <summary>
    /// 7.7: count each finished batch and, when the count calls for it, ask once whether to
    /// rate Norlalix in the Store. Whatever the answer, the question is not offered again.
    /// </summary>
    async System.Threading.Tasks.Task MaybeAskForReviewAsync(long savedBytes)
    {
        try
        {
            Windows.Storage.ApplicationDataContainer store = Windows.Storage.ApplicationData.Current.LocalSettings;
            var stored = store.Values[ReviewCountKey];
            int successfulBatches = stored is int count ? count : 0;
            bool asked = store.Values[ReviewAskedKey] is true;

            (int nextCount, bool nextAsked, bool offer) = ReviewPrompt.BatchFinished(successfulBatches, asked, savedBytes);
            store.Values[ReviewCountKey] = nextCount;
            store.Values[ReviewAskedKey] = nextAsked;
            if (!offer) return;

            // Let the result page settle before a dialog opens over it.
            await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(1.5));
            if (XamlRoot is null) return;
            var dialog = new ContentDialog
            {
                XamlRoot = XamlRoot,
                Title = "Rate Norlalix",
                Content = "Norlalix has saved space on three batches now. A rating in the Microsoft Store helps other people find it.",
                PrimaryButtonText = "Rate Norlalix",
                CloseButtonText = "Not now",
                DefaultButton = ContentDialogButton.None,
            };
            if (await dialog.ShowAsync() != ContentDialogResult.Primary) return;

            string familyName = Windows.ApplicationModel.Package.Current.Id.FamilyName;
            await Windows.System.Launcher.LaunchUriAsync(
                new Uri($"ms-windows-store://review/?PFN={Uri.EscapeDataString(familyName)}"));
        }
        catch (Exception exception) when (exception is not OutOfMemoryException)
        {
            // The result page is already on screen; an unavailable Store costs nothing visible.
        }
    }

    /// <summary>
    /// The explanation lines under the result sentence (5.7), one text block each.
    /// </summary>
    void BuildExplanationList(IReadOnlyList<ImageJobResult> results)
    {
        ViewModel.BuildExplanationLines(results, _totalRequested,
            AppServices.Current?.Settings.TargetSizeBytes is { } target && target > 0
                ? ByteSize.Format(target) : null);
        ExplanationList.Children.Clear();
        foreach (string line in ViewModel.ExplanationLines)
        {
            ExplanationList.Children.Add(new TextBlock
            {
                Style = (Style)Microsoft.UI.Xaml.Application.Current.Resources["NorlalixBodySecondaryTextStyle"],
                Text = line,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 4),
            });
        }
    }

    void BuildRows(IReadOnlyList<ImageJobResult> results)
    {
        ViewModel.Rows.Clear();
        ReportingRules? reporting = AppServices.Current?.Catalog.Output.Reporting;
        foreach (ImageJobResult result in results)
        {
            ViewModel.Rows.Add(new FileRowViewModel
            {
                FileName = System.IO.Path.GetFileName(result.SourcePath),
                SourcePath = result.SourcePath,
                OutputPath = result.OutputPath,
                OriginalSize = ByteSize.Format(result.OriginalBytes),
                OutputSize = ByteSize.Format(result.OutputBytes),
                OutputDimensions = result.OutputSize.Width > 0
                    ? $"{result.OutputSize.Width:N0} × {result.OutputSize.Height:N0}"
                    : null,
                OriginalDimensions = result.SourceSize.Width > 0
                    ? $"{result.SourceSize.Width:N0} × {result.SourceSize.Height:N0}"
                    : null,
                OriginalFormat = result.SourceFormat != ImageFormat.Unknown
                    ? ImageFormatInfo.DisplayName(result.SourceFormat) : null,
                OutputFormatName = ImageFormatInfo.DisplayName(result.OutputFormat),
                ColourProfile = result.ColourProfile,
                Status = result.Status,
                // Without reporting rules to word the label, the row carries the stable status id.
                StatusLabel = reporting is null ? result.StatusId : FileRowViewModel.BuildStatusLabel(result, reporting),
                StatusBrush = ResolveBrush(FileRowViewModel.StatusBrushKey(result.Status)),
            });
        }
    }

    /// <summary>
    /// 5.7 second state: the outcome speaks, with the figure set in the one emphasis.
    /// </summary>
    void ApplyResultSentence(IReadOnlyList<ImageJobResult> results)
    {
        ResultSentence sentence = ViewModel.BuildResultSentence(results, _totalRequested);
        ResultSentence.Blocks.Clear();
        var paragraph = new Paragraph();
        paragraph.Inlines.Add(new Run { Text = sentence.Prefix });
        if (sentence.Figure is { Length: > 0 })
        {
            paragraph.Inlines.Add(new Run { Text = sentence.Figure, Foreground = ResolveBrush("NorlalixSuccessBrush") });
            paragraph.Inlines.Add(new Run { Text = sentence.Suffix });
        }
        ResultSentence.Blocks.Add(paragraph);
    }

    void ApplyAfterBar()
    {
        AfterBarTrack.SizeChanged += (_, _) => SizeAfterBar();
        SizeAfterBar();
    }

    void SizeAfterBar()
    {
        // How much the files weigh after the run, as a share of the track.
        AfterBarFill.Width = Math.Max(0, AfterBarTrack.ActualWidth * ViewModel.AfterFraction);
    }

    void OnRowPrepared(ItemsRepeater sender, ItemsRepeaterElementPreparedEventArgs args)
    {
        if (sender.ItemsSourceView?.GetAt(args.Index) is not FileRowViewModel row) return;
        if (args.Element is FrameworkElement element) element.Tag = row;

        if (row.Thumbnail is not null) return;
        string? path = row.OutputPath is { Length: > 0 } output ? output : row.SourcePath;
        if (path is not { Length: > 0 } || !File.Exists(path)) return;
        try
        {
            row.Thumbnail = new BitmapImage { DecodePixelWidth = 80, UriSource = new Uri(path) };
        }
        catch (Exception)
        {
            // The typed glyph stands in; a row is never blocked by a thumbnail.
        }
    }

    void OnRowClearing(ItemsRepeater sender, ItemsRepeaterElementClearingEventArgs args)
    {
        // The recycle pass releases the decoded pixels with the element (7.2).
        if (args.Element is FrameworkElement element)
        {
            if (element.Tag is FileRowViewModel row) row.Thumbnail = null;
            element.Tag = null;
        }
    }

    void OnNewBatchAccelerator(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
    {
        args.Handled = true;
        OnNewBatchClick(sender, new RoutedEventArgs());
    }

    void OnRevealAccelerator(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
    {
        args.Handled = true;
        OnShowInExplorerClick(sender, new RoutedEventArgs());
    }

    async void OnAdvancedAccelerator(KeyboardAccelerator sender, KeyboardAcceleratorInvokedEventArgs args)
    {
        args.Handled = true;
        JobSettingsViewModel? settings = AppServices.Current?.Settings;
        if (settings is not null) await AdvancedDialog.ShowForAsync(this, settings);
    }

    void OnNewBatchClick(object sender, RoutedEventArgs e)
    {
        // New batch is the options-first call to action (5.1); it releases the rows.
        foreach (FileRowViewModel row in ViewModel.Rows) row.Thumbnail = null;
        ViewModel.Rows.Clear();

        // The shell returns to the idle batch workspace (5.1): each press is a new, empty
        // batch, while the remembered settings carry over untouched. Files held over from
        // file associations or a duplicate launch take that batch instead, already loaded (3.2).
        var window = (Microsoft.UI.Xaml.Application.Current as App)?.Window as MainWindow;
        if (window is not null)
        {
            window.ShowIdle();
            if ((Microsoft.UI.Xaml.Application.Current as App)?.PeekPendingInputs().Count > 0)
            {
                window.ShowSetup();
                return;
            }
        }

        Frame.Navigate(typeof(EmptyStatePage), AppServices.Current);
    }

    async void OnShowInExplorerClick(object sender, RoutedEventArgs e)
    {
        // The folder is revealed with the first result selected. Revealing is a request,
        // never a delete: a stale folder says nothing (5.9).
        string? path = ViewModel.Rows.FirstOrDefault(row => row.OutputPath is { Length: > 0 })?.OutputPath;
        if (path is null) return;
        string? folder = Path.GetDirectoryName(path);
        if (string.IsNullOrEmpty(folder)) return;
        try
        {
            StorageFolder storageFolder = await StorageFolder.GetFolderFromPathAsync(folder);
            var options = new FolderLauncherOptions();
            options.ItemsToSelect.Add(await StorageFile.GetFileFromPathAsync(path));
            await Launcher.LaunchFolderAsync(storageFolder, options);
        }
        catch (Exception exception) when (exception is FileNotFoundException
            or UnauthorizedAccessException or ArgumentException)
        {
            AppServices.Current?.Log.Write(DiagnosticLevel.Error, "The output folder could not be opened.", exception);
        }
    }

    async void OnRowClick(object sender, RoutedEventArgs e)
    {
        if (_dialogOpen) return;
        if (sender is not FrameworkElement { Tag: FileRowViewModel row }) return;
        // A failed file, or one without an output, opens no preview (5.9).
        if (row.Status == ProcessStatus.Failed || row.OutputPath is null) return;
        _dialogOpen = true;
        try { await PreviewDialog.ShowForAsync(this, row); }
        finally { _dialogOpen = false; }
    }

    /// <summary>
    /// Brush keys drawn from the token document resolve through application resources and
    /// fall back to a matching constant, so a dropped build never paints a row transparent.
    /// </summary>
    static Brush ResolveBrush(string key)
    {
        if (Microsoft.UI.Xaml.Application.Current.Resources.TryGetValue(key, out object? resource)
            && resource is Brush brush) return brush;
        return Microsoft.UI.Xaml.Application.Current.Resources.TryGetValue("NorlalixTextPrimaryBrush", out object? fallback)
            && fallback is Brush fallbackBrush ? fallbackBrush : new SolidColorBrush(Palette.TextPrimary);
    }
}
