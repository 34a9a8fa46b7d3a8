namespace Norlalix.App.Views;

using Norlalix.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Navigation;

/// <summary>
/// The one screen with every choice in it. Operation, resize, format, compression,
/// where the results go.
/// </summary>
public sealed partial class JobSetupPage : Page
{
    /// <summary>How large the crop preview may appear, in unscaled DIPs.</summary>
    private const double PreviewMaxWidth = 360d;
    private const double PreviewMaxHeight = 240d;

    // Resolved from the navigation parameter in OnNavigatedTo, or the app-wide instance.
    private AppServices? _services;
    private System.Threading.CancellationTokenSource? _previewLoad;

    // What the preview is currently showing. Null when there is nothing to preview
    // against.
    private Core.Pipeline.SourceFile? _previewSource;
    private string? _previewImagePath;

    public JobSettingsViewModel ViewModel { get; private set; } = new();

    public JobSetupPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Shows the queued inputs and reloads the preview for them, also when more
    /// arrive while this page is open.
    /// </summary>
    internal void RefreshInputs()
    {
        var inputs = PendingInputs();
        ApplyInputSummary(inputs);
        _previewSource = null;
        _ = LoadPreviewSourceAsync(inputs);
    }

    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        _services = e.Parameter as AppServices ?? AppServices.Current;
        if (_services is null)
        {
            return;
        }

        ViewModel = _services.Settings;
        Bindings.Update();
        ViewModel.PropertyChanged += OnSettingsChanged;
        UpdateValidation();
        RefreshInputs();
    }

    protected override void OnNavigatedFrom(NavigationEventArgs e)
    {
        base.OnNavigatedFrom(e);
        ViewModel.PropertyChanged -= OnSettingsChanged;
        _previewLoad?.Cancel();
    }

    /// <summary>
    /// What the previous page left waiting, read from the App.
    /// </summary>
    private static IReadOnlyList<string> PendingInputs() =>
        (Microsoft.UI.Xaml.Application.Current as App)?.PeekPendingInputs() ?? [];

    /// <summary>
    /// Says what the chosen files are, since no list of them is shown anywhere on
    /// this page. The folder name for one item; the parent folder and a count once
    /// there are several, since the first name then says very little.
    /// </summary>
    private void ApplyInputSummary(IReadOnlyList<string> inputs)
    {
        if (inputs.Count == 0)
        {
            InputTitle.Text = "Nothing chosen yet";
            InputDetail.Text = "Choose files or a folder to start.";
            return;
        }

        if (inputs.Count == 1)
        {
            var first = inputs[0];
            var isFolder = System.IO.Directory.Exists(first);
            var name = System.IO.Path.GetFileName(System.IO.Path.TrimEndingDirectorySeparator(first));
            InputTitle.Text = name is { Length: > 0 } ? name : first;
            InputDetail.Text = isFolder
                ? "Folder, subfolders included"
                : System.IO.Path.GetDirectoryName(first) ?? string.Empty;
            return;
        }

        InputTitle.Text = $"{inputs.Count:N0} items";
        InputDetail.Text = System.IO.Path.GetDirectoryName(
            System.IO.Path.TrimEndingDirectorySeparator(inputs[0])) ?? string.Empty;
    }

    private void OnSettingsChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        UpdateValidation();
        switch (e.PropertyName)
        {
            case nameof(JobSettingsViewModel.Operation)
                or nameof(JobSettingsViewModel.ResizeMode)
                or nameof(JobSettingsViewModel.ResizeRequest):
                UpdateCropPreview();
                break;
        }
    }

    private void UpdateValidation()
    {
        var problem = ViewModel.Validate();
        ValidationBar.Message = problem ?? string.Empty;
        ValidationBar.IsOpen = problem is not null;
    }

    /// <summary>
    /// Looks for the first image among what the user chose, to draw the crop preview
    /// against. Stops at the first one found; there is no need to walk a large
    /// folder to make a picture of one file.
    /// </summary>
    private async Task LoadPreviewSourceAsync(IReadOnlyList<string> inputs)
    {
        _previewLoad?.Cancel();
        _previewLoad = new System.Threading.CancellationTokenSource();
        var cancellation = _previewLoad.Token;

        var services = _services;
        if (services is null || inputs.Count == 0)
        {
            UpdateCropPreview();
            return;
        }

        try
        {
            await foreach (var source in services.Sources.CollectAsync(inputs, cancellation))
            {
                _previewSource = source;
                break;
            }

            if (cancellation.IsCancellationRequested || _previewSource is not { } source2)
            {
                UpdateCropPreview();
                return;
            }

            if (!string.Equals(_previewImagePath, source2.Path, StringComparison.OrdinalIgnoreCase))
            {
                var file = await Windows.Storage.StorageFile.GetFileFromPathAsync(source2.Path);
                using var stream = await file.OpenReadAsync();
                var image = new BitmapImage { DecodePixelWidth = 720 };
                await image.SetSourceAsync(stream);
                if (cancellation.IsCancellationRequested)
                {
                    return;
                }

                CropPreviewImage.Source = image;
                _previewImagePath = source2.Path;
            }
        }
        catch (OperationCanceledException)
        {
            return;
        }
        catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException
            or System.Runtime.InteropServices.COMException)
        {
            // The file has gone or could not be read; the preview then shows no image.
            services.Log.Write(Core.Diagnostics.DiagnosticLevel.Error,
                "The crop preview could not load the first image.", ex);
            CropPreviewImage.Source = null;
            _previewImagePath = null;
        }

        UpdateCropPreview();
    }

    /// <summary>
    /// Shows what the ‘crop to exact size’ choice will leave of the first image: the
    /// part kept, framed against the rest of the picture. Recomputed from the same
    /// planner the job uses, so the frame never disagrees with what gets produced.
    /// Hidden when there is no image to preview against.
    /// </summary>
    private void UpdateCropPreview()
    {
        var services = _services;
        if (services is null || !ViewModel.IsExactCrop)
        {
            return;
        }

        var box = new Core.Imaging.PixelSize(ViewModel.ExactWidth, ViewModel.ExactHeight);
        if (_previewSource is not { Probe: { } probe } || probe.Size.Width <= 0 || probe.Size.Height <= 0)
        {
            CropPreviewHost.Visibility = Visibility.Collapsed;
            CropPreviewCaption.Text =
                $"Every image is cropped from the centre to {box.Width:N0} × {box.Height:N0}.";
            return;
        }

        var source = probe.Size;
        var plan = Core.Imaging.ResizePlanner.Instance.Plan(
            source, Core.Imaging.ResizeRequest.ExactSize(box.Width, box.Height), services.Catalog.Resize);
        var region = Core.Imaging.ResizePlanner.KeptRegion(source, plan);

        // Scaled to fit the preview rather than shown at 1:1. A source larger than the
        // preview would otherwise blow the page out.
        var scale = Math.Min(PreviewMaxWidth / source.Width, PreviewMaxHeight / source.Height);
        var width = source.Width * scale;
        var height = source.Height * scale;

        CropPreviewHost.Visibility = Visibility.Visible;
        CropPreviewHost.Width = width;
        CropPreviewHost.Height = height;
        CropPreviewImage.Width = width;
        CropPreviewImage.Height = height;
        CropPreviewCanvas.Width = width;
        CropPreviewCanvas.Height = height;
        Canvas.SetLeft(CropFrame, region.X * scale);
        Canvas.SetTop(CropFrame, region.Y * scale);
        CropFrame.Width = Math.Max(1, region.Width * scale);
        CropFrame.Height = Math.Max(1, region.Height * scale);

        var name = System.IO.Path.GetFileName(_previewSource.Value.Path);
        CropPreviewCaption.Text = plan switch
        {
            { IsNoOp: true } =>
                $"{name}: already {source.Width:N0} × {source.Height:N0}, the shape of the box. "
              + "Kept as it is — never enlarged.",
            _ when plan.Target != box =>
                $"{name}: cropped to {plan.Target.Width:N0} × {plan.Target.Height:N0} — "
              + $"smaller than {box.Width:N0} × {box.Height:N0}, never enlarged.",
            _ => $"{name}: the framed area is kept and resized to {box.Width:N0} × {box.Height:N0}.",
        };
    }

    private void OnConfirmBackgroundColourClick(object sender, RoutedEventArgs e)
    {
        // Read once, here, rather than bound: the colour is part of the order, not
        // something the page keeps rendering from.
        var chosen = BackgroundColourPicker.Color;
        ViewModel.FlattenBackground =
            new Core.Imaging.Rgb24(chosen.R, chosen.G, chosen.B);
        BackgroundSwatch.Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(chosen);
        BackgroundColourFlyout.Hide();
    }

    private async void OnChooseFolderClick(object sender, RoutedEventArgs e)
    {
        if (Microsoft.UI.Xaml.Application.Current is not App app
            || app.Window is not { } window)
        {
            return;
        }

        var picker = new Windows.Storage.Pickers.FolderPicker
        {
            SuggestedStartLocation = Windows.Storage.Pickers.PickerLocationId.PicturesLibrary,
            FileTypeFilter = { "*" },
        };
        WinRT.Interop.InitializeWithWindow.Initialize(picker,
            WinRT.Interop.WindowNative.GetWindowHandle(window));

        var folder = await picker.PickSingleFolderAsync();
        if (folder is not null)
        {
            Windows.Storage.AccessCache.StorageApplicationPermissions.FutureAccessList.AddOrReplace(
                "norlalix-destination", folder);
            ViewModel.DestinationFolder = folder.Path;
        }
    }

    private void OnBackClick(object sender, RoutedEventArgs e)
    {
        (Microsoft.UI.Xaml.Application.Current as App)?.TakePendingInputs();
        Frame.Navigate(typeof(EmptyStatePage), _services);
    }

    private async void OnStartClick(object sender, RoutedEventArgs e)
    {
        UpdateValidation();
        var inputs = PendingInputs();
        if (ViewModel.Validate() is not null || inputs.Count == 0)
        {
            return;
        }

        // Asked once, here, rather than with each file as a batch runs through it.
        if (!await ConfirmCropAsync(inputs).ConfigureAwait(true))
        {
            return;
        }

        if (!await ConfirmBackgroundColourAsync().ConfigureAwait(true))
        {
            return;
        }

        (Microsoft.UI.Xaml.Application.Current as App)?.StartBatch();
    }

    /// <summary>
    /// Asks about cropping before a batch starts, but only when the order actually
    /// includes some. With no image anywhere the question has nothing to show.
    /// </summary>
    private async Task<bool> ConfirmCropAsync(IReadOnlyList<string> inputs)
    {
        if (!ViewModel.IsExactCrop || ViewModel.Operation != Core.Pipeline.Operation.Resize)
        {
            return true;
        }

        var first = FirstImage(inputs);
        if (first is null)
        {
            return true;
        }

        var count = CountImages(inputs);
        return await CropPreviewDialog.AskAsync(
                this, first, ViewModel.ExactWidth, ViewModel.ExactHeight, count)
            .ConfigureAwait(true);
    }

    /// <summary>
    /// Asks for a background colour before a batch starts, but only when the order
    /// actually needs one and no colour has been chosen yet.
    /// </summary>
    private async Task<bool> ConfirmBackgroundColourAsync()
    {
        if (!ViewModel.NeedsBackgroundColour || ViewModel.FlattenBackground is not null)
        {
            return true;
        }

        return await BackgroundColourDialog.AskAsync(this, ViewModel).ConfigureAwait(true);
    }

    /// <summary>The first image among what was chosen, or null if there is none.</summary>
    private static string? FirstImage(IReadOnlyList<string> inputs)
    {
        foreach (var item in inputs)
        {
            try
            {
                if (System.IO.File.Exists(item) && IsImage(item))
                {
                    return item;
                }

                if (!System.IO.Directory.Exists(item))
                {
                    continue;
                }

                foreach (var file in System.IO.Directory.EnumerateFiles(item, "*", System.IO.SearchOption.AllDirectories))
                {
                    if (IsImage(file))
                    {
                        return file;
                    }
                }
            }
            catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
            {
                // Not readable; another entry may still have an image.
            }
        }

        return null;
    }

    /// <summary>How many images the chosen items contain, for the dialog's line about what will happen.</summary>
    private static int CountImages(IReadOnlyList<string> inputs)
    {
        var count = 0;
        foreach (var item in inputs)
        {
            try
            {
                if (System.IO.File.Exists(item))
                {
                    if (IsImage(item))
                    {
                        count++;
                    }

                    continue;
                }

                if (!System.IO.Directory.Exists(item))
                {
                    continue;
                }

                foreach (var file in System.IO.Directory.EnumerateFiles(item, "*", System.IO.SearchOption.AllDirectories))
                {
                    if (IsImage(file))
                    {
                        count++;
                    }
                }
            }
            catch (Exception ex) when (ex is System.IO.IOException or UnauthorizedAccessException)
            {
            }
        }

        return Math.Max(1, count);
    }

    private static bool IsImage(string path) => Core.Imaging.ImageFormatInfo.FromExtension(path) != Core.Presets.ImageFormat.Unknown;
}
