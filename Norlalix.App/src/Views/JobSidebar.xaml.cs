/*
 * A user control whose three flyout menus are rebuilt from the settings view model each time they
 * open. Choices that need nothing more, such as a preset, a format, a resize mode or a job, are
 * written straight into the view model. Choices that need a dialog or a decision made elsewhere
 * only raise Requested with a SidebarRequest. The view model is taken from AppServices at
 * construction, or is a fresh one when there are none, and Bind can swap it later.
 */
using Norlalix.App.ViewModels;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Norlalix.App.Views;

public sealed partial class JobSidebar : UserControl
{
    public JobSidebar()
    {
        // Set before InitializeComponent so a view model already exists when the markup loads.
        ViewModel = AppServices.Current?.Settings ?? new JobSettingsViewModel();
        InitializeComponent();
        // Menus are rebuilt on every opening rather than once, so the preset list and the radio
        // checks follow changes made since the last open.
        CompressFlyout.Opening += (_, _) => BuildCompressMenu();
        ConvertFlyout.Opening += (_, _) => BuildConvertMenu();
        ResizeFlyout.Opening += (_, _) => BuildResizeMenu();
    }

    public event EventHandler<SidebarRequest>? Requested;

    public JobSettingsViewModel ViewModel { get; private set; }

    public void Bind(JobSettingsViewModel settings)
    {
        ArgumentNullException.ThrowIfNull(settings);
        ViewModel = settings;
        // ViewModel raises no change notification of its own, so the bindings are re-evaluated by
        // hand against the new instance.
        Bindings.Update();
    }

    private void BuildCompressMenu()
    {
        CompressFlyout.Items.Clear();
        for (var i = 0; i < ViewModel.Presets.Count; i++)
        {
            // A per-iteration copy for the click handler; capturing i itself would give every item
            // the loop's final value, Presets.Count.
            var index = i;
            var item = new RadioMenuFlyoutItem
            {
                Text = ViewModel.Presets[i].Name,
                IsChecked = ViewModel.Compression == CompressionKind.Preset && ViewModel.PresetIndex == index,
            };
            item.Click += (_, _) =>
            {
                // The kind is set as well as the index, so picking a preset also leaves any other
                // compression kind.
                ViewModel.Compression = CompressionKind.Preset;
                ViewModel.PresetIndex = index;
            };
            CompressFlyout.Items.Add(item);
        }

        CompressFlyout.Items.Add(new MenuFlyoutSeparator());
        // These two entries change nothing here; they only raise Requested, and a subscriber
        // decides what follows.
        AddRequest(CompressFlyout, "Under size…", SidebarRequest.CompressionTargetSize);
        AddRequest(CompressFlyout, "Custom quality…", SidebarRequest.CompressionCustomQuality);
        var lossless = new RadioMenuFlyoutItem
        {
            Text = "Lossless",
            IsChecked = ViewModel.Compression == CompressionKind.Lossless,
        };
        // Unlike the two requests above, Lossless is applied directly to the view model.
        lossless.Click += (_, _) => ViewModel.Compression = CompressionKind.Lossless;
        CompressFlyout.Items.Add(lossless);
    }

    private void BuildConvertMenu()
    {
        ConvertFlyout.Items.Clear();
        foreach (var format in ViewModel.OutputFormats)
        {
            var selected = format.Format;
            var item = new RadioMenuFlyoutItem
            {
                Text = format.Name,
                IsChecked = ViewModel.ConvertFormat == selected,
            };
            item.Click += (_, _) => ViewModel.ConvertFormat = selected;
            ConvertFlyout.Items.Add(item);
        }
    }

    private void BuildResizeMenu()
    {
        ResizeFlyout.Items.Clear();
        foreach (var mode in ViewModel.ResizeModes)
        {
            var selected = mode.Mode;
            var item = new RadioMenuFlyoutItem
            {
                Text = mode.Name,
                IsChecked = ViewModel.ResizeMode == selected,
            };
            item.Click += (_, _) => ViewModel.ResizeMode = selected;
            ResizeFlyout.Items.Add(item);
        }

        ResizeFlyout.Items.Add(new MenuFlyoutSeparator());
        AddRequest(ResizeFlyout, "Custom size…", SidebarRequest.ResizeCustom);
    }

    /// <summary>
    /// Adds a plain item, so it never shows a check. Its click is forwarded to Requested, and
    /// nothing happens when nobody subscribes.
    /// </summary>
    private void AddRequest(MenuFlyout flyout, string text, SidebarRequest request)
    {
        var item = new MenuFlyoutItem { Text = text };
        item.Click += (_, _) => Requested?.Invoke(this, request);
        flyout.Items.Add(item);
    }

    private void OnJobCompress(object sender, RoutedEventArgs e) => ViewModel.Operation = Operation.Compress;
    private void OnJobConvert(object sender, RoutedEventArgs e) => ViewModel.Operation = Operation.Convert;
    private void OnJobResize(object sender, RoutedEventArgs e) => ViewModel.Operation = Operation.Resize;

    /// <summary>
    /// Only the new-folder destination is set here. Replacing originals and choosing a folder leave
    /// DestinationMode alone and are raised as requests.
    /// </summary>
    private void OnSaveToNewFolder(object sender, RoutedEventArgs e) =>
        ViewModel.DestinationMode = OutputMode.BatchFolder;

    private void OnSaveToReplace(object sender, RoutedEventArgs e) =>
        Requested?.Invoke(this, SidebarRequest.ReplaceOriginals);

    private void OnSaveToChooseFolder(object sender, RoutedEventArgs e) =>
        Requested?.Invoke(this, SidebarRequest.ChooseFolder);

    private void OnAdvancedClick(object sender, RoutedEventArgs e) =>
        Requested?.Invoke(this, SidebarRequest.Advanced);
}
