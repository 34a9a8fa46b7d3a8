using System.Runtime.InteropServices;
using Norlalix.App.Platform;
using Norlalix.App.ViewModels;
using Norlalix.App.Views;
using static Norlalix.Design.Tokens;
using Microsoft.UI;
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.UI.ViewManagement;

namespace Norlalix.App;

public sealed partial class MainWindow : Window
{
    private readonly UISettings _uiSettings = new();
    private ITaskbarProgress? _taskbar;

    // The batch's own name, shown in the title while it runs; empty between batches.
    private string _batchName = string.Empty;

    public MainWindow()
    {
        InitializeComponent();
        TitleBarRow.Height = new GridLength(40);
        ConfigureTitleBar();
        ConfigureBackdrop();
        ContentFrame.Navigate(typeof(EmptyStatePage), AppServices.Current);
    }

    internal ITaskbarProgress Taskbar => _taskbar ??= new TaskbarProgress(WinRT.Interop.WindowNative.GetWindowHandle(this));

    // The figure is corrected once it is final; without this the title would keep the count
    // it was opened with.
    internal void UpdateBatchCount(int totalFiles)
    {
        if (_batchName is { Length: > 0 } && totalFiles > 0)
        {
            SetTitle($"{_batchName} — {Images(totalFiles)}");
        }
    }

    private static string Images(int count) => count == 1 ? "1 image" : $"{count:N0} images";

    private void SetTitle(string text)
    {
        Title = text is "Norlalix" ? text : $"{text} — Norlalix";
        AppTitleText.Text = text;
    }

    internal void ShowCompressing(int totalFiles, string sourceName = "")
    {
        // The figure the title opens with counts the requested inputs, not the images;
        // UpdateBatchCount corrects it once the real total is known.
        var verb = AppServices.Current?.Settings.ProgressVerb ?? "Compressing";
        var viewModel = new CompressingViewModel { Verb = verb };
        _batchName = sourceName;
        SetTitle(sourceName is { Length: > 0 }
            ? sourceName
            : totalFiles > 0 ? $"{verb} {Images(totalFiles)}" : verb);
        Taskbar.SetState(TaskbarProgressState.Normal);
        Taskbar.SetValue(0, Math.Max(1, totalFiles));
        ContentFrame.Navigate(typeof(CompressingPage), viewModel);
    }

    internal void ShowSetup()
    {
        // Another launch joined the batch that is running; its files are already queued.
        if (ContentFrame.Content is CompressingPage)
        {
            return;
        }

        // The setup page is already showing, so only its list of inputs needs to follow.
        if (ContentFrame.Content is JobSetupPage page)
        {
            page.RefreshInputs();
            return;
        }

        ContentFrame.Navigate(typeof(JobSetupPage), AppServices.Current);
    }

    internal void ShowIdle()
    {
        _batchName = string.Empty;
        SetTitle("Norlalix");
        Taskbar.SetState(TaskbarProgressState.None);
    }

    // Custom title bar painted by the app, with the OS drawing only the caption buttons over
    // their transparent backgrounds.
    private void ConfigureTitleBar()
    {
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(AppTitleBar);

        if (AppWindowTitleBar.IsCustomizationSupported())
        {
            var bar = AppWindow.TitleBar;
            bar.ButtonBackgroundColor = Colors.Transparent;
            bar.ButtonInactiveBackgroundColor = Colors.Transparent;
            bar.ButtonForegroundColor = Palette.TextPrimary;
            bar.ButtonHoverBackgroundColor = Palette.BgRaised;
        }

        // The caption buttons overlay the window's top corner in physical pixels, and the
        // inset they take moves with the window's DPI, so it is measured rather than hardcoded.
        MeasureCaptionButtons();
        AppWindow.Changed += (_, _) => MeasureCaptionButtons();

        // Once the content has loaded, the inset is measured again and whenever the root changes.
        if (Content is FrameworkElement root)
        {
            root.Loaded += (_, _) =>
            {
                MeasureCaptionButtons();
                root.XamlRoot.Changed += (_, _) => MeasureCaptionButtons();
            };
        }
    }

    // The inset arrives in physical pixels, so it is divided by the rasterization scale to
    // give the column's width in layout units.
    private void MeasureCaptionButtons()
    {
        try
        {
            var scale = Content?.XamlRoot?.RasterizationScale ?? 1.0;
            if (scale <= 0)
            {
                return;
            }

            // The larger of the two insets is the width the caption buttons overlay.
            var titleBar = AppWindow.TitleBar;
            var insetPixels = Math.Max(titleBar.RightInset, titleBar.LeftInset);

            if (insetPixels > 0)
            {
                CaptionButtonColumn.Width = new GridLength(insetPixels / scale);
            }
        }
        catch (Exception error) when (error is InvalidOperationException or COMException)
        {
            // The title bar could not report its insets, so there is nothing to measure.
        }
    }

    // Mica where it is supported and effects are enabled; the opaque window brush elsewhere.
    private void ConfigureBackdrop()
    {
        ApplyBackdrop();
        _uiSettings.AdvancedEffectsEnabledChanged += (_, _) => RootGrid.DispatcherQueue.TryEnqueue(ApplyBackdrop);
    }

    private void ApplyBackdrop()
    {
        if (MicaController.IsSupported() && _uiSettings.AdvancedEffectsEnabled)
        {
            SystemBackdrop = new MicaBackdrop();
            RootGrid.Background = null;
            return;
        }

        SystemBackdrop = null;
        if (Application.Current.Resources.TryGetValue("NorlalixBgWindowBrush", out var bg)
            && bg is Brush brush)
        {
            RootGrid.Background = brush;
        }
    }
}
