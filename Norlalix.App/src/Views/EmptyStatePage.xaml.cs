/*
 * Gives the user three ways to start a job from an empty state: dropping items onto the page,
 * picking files, or picking a folder. Every route collects file-system paths and passes them
 * through Start to App.HandleActivatedFiles. The view model comes from AppServices.Current at
 * construction and is replaced on navigation when the settings instance differs. The convert and
 * resize flyouts are rebuilt each time they open, from the view model's current settings. Both
 * pickers need the app window's handle, so they can only be opened once App.Window exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Norlalix.App.ViewModels;
using Norlalix.Core.Pipeline;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using Storage = Windows.Storage;
using DataTransfer = Windows.ApplicationModel.DataTransfer;

namespace Norlalix.App.Views;

/// <summary>The page shown before any files exist: drop zone, controls, menus.</summary>
public sealed partial class EmptyStatePage : Page
{
    /// <summary>Creates the page together with its view model.</summary>
    public EmptyStatePage()
    {
        // If no services exist yet, ViewModel stays null until OnNavigatedTo supplies one.
        AppServices? services = AppServices.Current;
        if (services is not null)
        {
            this.ViewModel = new EmptyStateViewModel { Settings = services.Settings };
        }

        this.InitializeComponent();

        // Menus are built fresh when opened, so radio state is always current
        // and configured output formats are discovered at the moment of use.
        this.ConvertFlyout.Opening += (_, _) => BuildConvertMenu();
        this.ResizeFlyout.Opening += (_, _) => BuildResizeMenu();
    }

    /// <summary>Gets the view model for the page.</summary>
    public EmptyStateViewModel ViewModel { get; private set; }

    /// <inheritdoc />
    protected override void OnNavigatedTo(NavigationEventArgs e)
    {
        base.OnNavigatedTo(e);
        // A services object passed as the navigation parameter takes precedence over the global
        // AppServices.Current.
        AppServices? services = e.Parameter as AppServices ?? AppServices.Current;
        if (services is null)
        {
            return;
        }

        // This compares by reference, so navigating again with the same settings instance keeps
        // the existing view model and its state.
        if (this.ViewModel is null || !ReferenceEquals(this.ViewModel.Settings, services.Settings))
        {
            this.ViewModel = new EmptyStateViewModel { Settings = services.Settings };
        }

        this.ViewModel.Refresh(services.Capabilities);
        // ViewModel raises no change notification, so the compiled x:Bind bindings are refreshed
        // explicitly after it may have been replaced or refreshed.
        this.Bindings.Update();
    }

    private async void OnCompressionSegmentChanged(
        object sender,
        SelectionChangedEventArgs e)
    {
        if (sender is not RadioButtons segment || this.ViewModel?.Settings is not { } settings)
        {
            return;
        }

        // Segment indexes below Presets.Count are named presets. Any later index opens the dialog.
        // For example, with three presets, indexes 0 to 2 return here and index 3 shows the
        // target-size dialog.
        if (segment.SelectedIndex < settings.Presets.Count)
        {
            return; // a named preset: leave the quality alone
        }

        await CompressionDialog.ShowForAsync(this, settings, CompressionKind.TargetSize);
    }

    private void BuildConvertMenu()
    {
        this.ConvertFlyout.Items.Clear();
        JobSettingsViewModel settings = this.ViewModel.Settings;
        // Choosing "Keep original" sets the operation back to Compress rather than picking a
        // format.
        MenuFlyoutItem keep = new() { Text = "Keep original" };
        keep.Click += (_, _) => settings.Operation = Operation.Compress;
        this.ConvertFlyout.Items.Add(keep);
        this.ConvertFlyout.Items.Add(new MenuFlyoutSeparator());
        // Each output format gets a radio item, and only the item matching the current
        // ConvertFormat starts checked.
        foreach (FormatChoice choice in settings.OutputFormats)
        {
            // Captured per iteration: a local reused across iterations would be
            // shared by every item's click closure.
            Norlalix.Core.Presets.ImageFormat format = choice.Format;
            RadioMenuFlyoutItem item = new()
            {
                Text = choice.Name,
                IsChecked = settings.ConvertFormat == format,
            };
            item.Click += (_, _) => settings.ConvertFormat = format;
            this.ConvertFlyout.Items.Add(item);
        }
    }

    private void BuildResizeMenu()
    {
        this.ResizeFlyout.Items.Clear();
        JobSettingsViewModel settings = this.ViewModel.Settings;
        // The radio items for resize modes come first. The custom-size entry is appended after a
        // separator.
        foreach (ResizeModeChoice choice in settings.ResizeModes)
        {
            // Captured per iteration: a local reused across iterations would be
            // shared by every item's click closure.
            Norlalix.Core.Presets.ResizeMode mode = choice.Mode;
            RadioMenuFlyoutItem item = new()
            {
                Text = choice.Name,
                IsChecked = settings.ResizeMode == mode,
            };
            item.Click += (_, _) => settings.ResizeMode = mode;
            this.ResizeFlyout.Items.Add(item);
        }

        this.ResizeFlyout.Items.Add(new MenuFlyoutSeparator());
        MenuFlyoutItem custom = new() { Text = "Custom size…" };
        // The dialog receives the same settings object that the radio items change.
        custom.Click += async (_, _) => await ResizeDialog.ShowForAsync(this, settings);
        this.ResizeFlyout.Items.Add(custom);
    }

    private void OnDragOver(object sender, DragEventArgs e)
    {
        // Only drags that carry storage items are accepted. Anything else gets None, so the cursor
        // shows that a drop is refused.
        if (!e.DataView.Contains(DataTransfer.StandardDataFormats.StorageItems))
        {
            e.AcceptedOperation = DataTransfer.DataPackageOperation.None;
            return;
        }

        e.AcceptedOperation = DataTransfer.DataPackageOperation.Copy;
        e.DragUIOverride.Caption = "Add to Norlalix";
        e.DragUIOverride.IsCaptionVisible = true;
        e.DragUIOverride.IsGlyphVisible = false;
        // The DraggingOver state is undone by OnDragLeave or OnDrop, and both switch back to
        // NotDragging.
        VisualStateManager.GoToState(this, "DraggingOver", useTransitions: true);
    }

    private void OnDragLeave(object sender, DragEventArgs e)
    {
        VisualStateManager.GoToState(this, "NotDragging", useTransitions: true);
    }

    private async void OnDrop(object sender, DragEventArgs e)
    {
        VisualStateManager.GoToState(this, "NotDragging", useTransitions: true);
        if (!e.DataView.Contains(DataTransfer.StandardDataFormats.StorageItems))
        {
            return;
        }

        // The data package is only valid inside this handler; the deferral buys
        // time for the paths to be read before that window closes.
        DragOperationDeferral deferral = e.GetDeferral();
        try
        {
            IReadOnlyList<Storage.IStorageItem> items =
                await e.DataView.GetStorageItemsAsync();
            // The list is sized to the item count, though items without a path are left out of it.
            List<string> paths = new(items.Count);
            foreach (Storage.IStorageItem item in items)
            {
                // Storage items with an empty or null Path are skipped, so only real file-system
                // locations reach Start.
                if (!string.IsNullOrEmpty(item.Path))
                {
                    paths.Add(item.Path);
                }
            }

            // If every item was skipped, Start receives an empty list and does nothing.
            this.Start(paths);
        }
        catch (Exception ex) when (ex is System.Runtime.InteropServices.COMException
            or UnauthorizedAccessException)
        {
            // Only COM and access failures are caught. They are logged as a warning and the drop
            // is ignored, while other exception types are not caught here.
            AppServices.Current?.Log.Write(
                Norlalix.Core.Diagnostics.DiagnosticLevel.Warning,
                "A drop could not be read.",
                ex);
        }
        finally
        {
            // The deferral is completed in finally, so the drag operation is released after
            // success and after a logged failure alike.
            deferral.Complete();
        }
    }

    private async void OnChooseFilesClick(object sender, RoutedEventArgs e)
    {
        Storage.Pickers.FileOpenPicker picker = new()
        {
            ViewMode = Storage.Pickers.PickerViewMode.Thumbnail,
            SuggestedStartLocation = Storage.Pickers.PickerLocationId.PicturesLibrary,
        };
        Norlalix.Core.Imaging.IDecoderCapabilities? capabilities = AppServices.Current?.Capabilities;
        // The filter is built in display order. When capabilities are unknown (null), every
        // format's extensions are offered, not only the decodable ones.
        foreach (Norlalix.Core.Presets.ImageFormat format in Norlalix.Core.Imaging.ImageFormatInfo.DisplayOrder)
        {
            if (capabilities is not null && !capabilities.CanDecode(format))
            {
                continue;
            }

            foreach (string extension in Norlalix.Core.Imaging.ImageFormatInfo.Extensions(format))
            {
                picker.FileTypeFilter.Add(extension);
            }
        }

        IReadOnlyList<Storage.StorageFile> files = await InitialiseAndPickAsync(picker);
        // A cancelled picker returns an empty list. The pattern also rejects null, so nothing
        // starts in either case.
        if (files is { Count: > 0 })
        {
            List<string> paths = new(files.Select(file => file.Path));
            this.Start(paths);
        }
    }

    // ---- Starting a job --------------------------------------------------

    private async void OnAddFolderClick(object sender, RoutedEventArgs e)
    {
        Storage.Pickers.FolderPicker picker = new()
        {
            SuggestedStartLocation = Storage.Pickers.PickerLocationId.PicturesLibrary,
        };
        // The folder picker gets a "*" filter so that every file type is shown.
        picker.FileTypeFilter.Add("*");
        Initialise(picker);

        Storage.StorageFolder? folder = await picker.PickSingleFolderAsync();
        if (folder is not null)
        {
            // The chosen folder is passed as a single path.
            this.Start(new[] { folder.Path });
        }
    }

    private void Start(IReadOnlyList<string> paths)
    {
        if (paths.Count == 0)
        {
            return;
        }

        // When the running application is not App, the paths are silently dropped.
        if (Application.Current is App app)
        {
            app.HandleActivatedFiles(paths);
        }
    }

    // ---- Pickers ---------------------------------------------------------

    private static async Task<IReadOnlyList<Storage.StorageFile>> InitialiseAndPickAsync(
        Storage.Pickers.FileOpenPicker picker)
    {
        Initialise(picker);
        return await picker.PickMultipleFilesAsync();
    }

    /// <summary>
    /// The parameter is typed as object because it accepts both the file and the folder picker.
    /// </summary>
    private static void Initialise(object picker)
    {
        // This throws instead of showing an unowned picker, so the pickers may only be opened
        // after App.Window is set.
        if (Application.Current is not App { Window: { } window })
        {
            throw new InvalidOperationException("A picker was opened before the window existed.");
        }

        // In a desktop WinUI app, a picker must be associated with its owner window's handle
        // before it is shown.
        nint hwnd = WinRT.Interop.WindowNative.GetWindowHandle(window);
        WinRT.Interop.InitializeWithWindow.Initialize(picker, hwnd);
    }
}
