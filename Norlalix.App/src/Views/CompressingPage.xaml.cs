using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Norlalix.App.Platform;
using Norlalix.App.ViewModels;
using Norlalix.Core.Batch;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Windows.Storage.Pickers;
using Windows.Storage;
using WinRTWindowNative = WinRT.Interop.WindowNative;
using WinRTInitializeWithWindow = WinRT.Interop.InitializeWithWindow;

namespace Norlalix.App.Views;

/// <summary>
/// The page that compresses the batch (Figma node 24:241). It runs the whole queue through the
/// engine, showing the overall fraction and running totals.
/// When the run completes it moves to the batch-complete results page.
/// </summary>
public sealed partial class CompressingPage : Page
{
    private static readonly TimeSpan RefreshInterval = TimeSpan.FromMilliseconds(100);

    // Progress events are posted from the engine thread onto the UI thread; UI-facing work runs
    // from a single coarse timer tick rather than from each posted action.
    private readonly object _gate = new();

    private CancellationTokenSource? _cancellation;
    private DispatcherTimer? _timer;

    // Progress events are produced faster than a bulk run renders them, so it keeps only the
    // latest one and lets the refresh tick pick it up; counts and the taskbar stay current without
    // one queued delegate per file.
    private BatchProgress _latest;
    private bool _pending;
    private Task? _consumer;
    private int _totalFiles;

    public CompressingPage()
    {
        InitializeComponent();
    }

    /// <summary>The process-progress view model this page compresses into.</summary>
    public CompressingViewModel ViewModel { get; private set; } = null!;

    // Changing the output size or destination mid-run could not move already-written outputs, so
    // the sidebar stays off for the whole process (Figma 24:241).
    public bool SidebarEnabled => false;

    private async void OnSidebarRequested(object sender, SidebarRequest request)
    {
        if (AppServices.Current?.Settings is not { } settings)
        {
            return;
        }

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

    private async Task ConfirmReplaceOriginalsAsync(JobSettingsViewModel settings)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = XamlRoot,
            Title = "Replace the original files?",
            Content = "Norlalix will write the compressed images over your originals. This cannot be undone.",
            PrimaryButtonText = "Replace",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close
        };
        if (await dialog.ShowAsync() == ContentDialogResult.Primary)
        {
            settings.DestinationMode = OutputMode.InPlace;
        }
    }

    /// <summary>Lets the user pick an output folder and sends the outputs there.</summary>
    private async Task ChooseOutputFolderAsync(JobSettingsViewModel settings)
    {
        var picker = new FolderPicker { SuggestedStartLocation = PickerLocationId.PicturesLibrary };
        picker.FileTypeFilter.Add("*");
        if ((App.Current as App)?.Window is { } window)
        {
            WinRTInitializeWithWindow.Initialize(picker, WinRTWindowNative.GetWindowHandle(window));
        }

        if (await picker.PickSingleFolderAsync() is { } folder)
        {
            settings.DestinationFolder = folder.Path;
            settings.DestinationMode = OutputMode.Folder;
        }
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        ViewModel = e.Parameter as CompressingViewModel ?? new CompressingViewModel();

        if (AppServices.Current is not { } services)
        {
            return;
        }

        _cancellation = new CancellationTokenSource();
        ViewModel.AttachCancellation(_cancellation);

        _timer = new DispatcherTimer { Interval = RefreshInterval };
        _timer.Tick += OnTick;
        _timer.Start();

        var job = services.Settings.BuildJob(CollectInputs(), services.Catalog);
        _consumer = ConsumeAsync(services, job, _cancellation.Token);
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        if (_timer is { } t)
        {
            t.Tick -= OnTick;
            t.Stop();
            _timer = null;
        }

        _cancellation?.Cancel();
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
        ViewModel.Cancel();
        (App.Current as App)?.Window?.DispatcherQueue.TryEnqueue(
            () => Taskbar?.SetState(TaskbarProgressState.Paused));
    }

    private Platform.ITaskbarProgress? Taskbar =>
        (App.Current as App)?.Window is MainWindow window ? window.Taskbar : null;

    private async Task ConsumeAsync(AppServices services, BatchJob job, CancellationToken token)
    {
        try
        {
            await foreach (var evt in services.Engine.RunAsync(job, token).ConfigureAwait(false))
            {
                switch (evt.Kind)
                {
                    case BatchEventKind.Started when evt.Started is { } started:
                        Post(() => OnStarted(started));
                        break;
                    case BatchEventKind.Progress when evt.Progress is { } progress:
                        lock (_gate)
                        {
                            _latest = progress;
                            _pending = true;
                        }

                        break;
                    case BatchEventKind.Finished when evt.Completed is { } completed:
                        Post(() => OnFinished(completed));
                        break;
                }
            }
        }
        finally
        {
            // Not disposed: the view model and OnNavigatedFrom may still cancel it on the UI thread.
            _cancellation = null;
        }
    }

    private void OnStarted(BatchStarted started)
    {
        _totalFiles = started.TotalFiles;
        // The window and the taskbar carry the batch size for the whole run.
        if ((App.Current as App)?.Window is MainWindow window)
        {
            window.UpdateBatchCount(_totalFiles);
        }

        ViewModel.Apply(new BatchProgress { Completed = 0, Total = started.TotalFiles });
        Taskbar?.SetState(TaskbarProgressState.Normal);
        Taskbar?.SetValue(0, Math.Max(1, started.TotalFiles));
    }

    private void OnTick(object? sender, object e)
    {
        BatchProgress snapshot;
        lock (_gate)
        {
            if (!_pending)
            {
                return;
            }

            _pending = false;
            snapshot = _latest;
        }

        ViewModel.Apply(snapshot);
        Taskbar?.SetValue(snapshot.Completed, Math.Max(1, snapshot.Total));
    }

    private void OnFinished(BatchCompleted completed)
    {
        if (_timer is { } t)
        {
            t.Tick -= OnTick;
            t.Stop();
            _timer = null;
        }

        // Draw the final position synchronously rather than leaving the bar part way, then move
        // straight on to the results page.
        BatchProgress final;
        lock (_gate)
        {
            final = _latest;
        }

        ViewModel.Apply(final);

        var failedCount = completed.Results.Count(result => result.Status == ProcessStatus.Failed);
        Taskbar?.SetState(failedCount > 0 ? TaskbarProgressState.Error : TaskbarProgressState.None);

        var results = new BatchCompleteViewModel { Settings = AppServices.Current!.Settings };
        results.ApplyTotals(completed.Results);
        Frame.Navigate(typeof(BatchCompletePage), new BatchCompleteNavigation(results, completed, _totalFiles));
    }

    private void Post(Action action)
    {
        // The engine's progress events arrive on a background thread; the data and timer
        // manipulation above run on the UI thread through the page's DispatcherQueue.
        DispatcherQueue.TryEnqueue(() => action());
    }

    /// <summary>Returns the files handed to the process, and empties the holding area so that a
    /// later process starts from a clean state.</summary>
    private static IReadOnlyList<string> CollectInputs()
    {
        return (Application.Current as App)?.TakePendingInputs() ?? [];
    }
}
