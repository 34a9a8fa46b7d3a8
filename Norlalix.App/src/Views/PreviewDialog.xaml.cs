using Norlalix.App.ViewModels;
using Norlalix.Core.Imaging;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;

namespace Norlalix.App.Views;

/// <summary>
/// Shows the before/after image comparison for one finished file.
/// </summary>
public sealed partial class PreviewDialog : ContentDialog
{
    /// <summary>Width of each image pane, in device-independent pixels, before display scaling.</summary>
    private const int HalfWidth = 344;

    /// <summary>
    /// Where the divider sits, as a fraction of the comparison area's width; the after pane is clipped to the
    /// part right of it.
    /// </summary>
    private double _dividerFraction = 0.5;

    public PreviewDialog()
    {
        InitializeComponent();
    }

    /// <summary>The view-model this dialog is bound to; constructed in <see cref="ShowForAsync"/>.</summary>
    public PreviewViewModel ViewModel { get; private set; } = null!;

    private void OnCompareAreaSizeChanged(object sender, SizeChangedEventArgs e)
    {
        LayOutDivider();
    }

    private void OnDividerDrag(object sender, ManipulationDeltaRoutedEventArgs e)
    {
        var width = CompareArea.ActualWidth;
        if (width <= 0)
        {
            return;
        }

        _dividerFraction = Math.Clamp(_dividerFraction + (e.Delta.Translation.X / width), 0, 1);
        LayOutDivider();
    }

    private void LayOutDivider()
    {
        var width = CompareArea.ActualWidth;
        var height = CompareArea.ActualHeight;
        if (width <= 0 || height <= 0)
        {
            return;
        }

        var split = width * _dividerFraction;

        AfterPane.Clip = new RectangleGeometry { Rect = new Windows.Foundation.Rect(split, 0, Math.Max(0, width - split), height) };

        DividerLine.Margin = new Thickness(split - 1, 0, 0, 0);
        DividerHandle.Margin = new Thickness(split - (DividerHandle.Width / 2), 0, 0, 0);
    }

    /// <summary>
    /// Opens the folder holding the output and selects it, so the result can be used or moved on immediately.
    /// </summary>
    private async void OnShowInExplorerClick(object sender, RoutedEventArgs e)
    {
        var outputPath = ViewModel.Row.OutputPath;
        if (string.IsNullOrEmpty(outputPath))
        {
            return;
        }

        var directory = System.IO.Path.GetDirectoryName(outputPath);
        if (string.IsNullOrEmpty(directory))
        {
            return;
        }

        try
        {
            var folder = await Windows.Storage.StorageFolder.GetFolderFromPathAsync(directory);
            var file = await Windows.Storage.StorageFile.GetFileFromPathAsync(outputPath);

            var options = new Windows.System.FolderLauncherOptions();
            options.ItemsToSelect.Add(file);

            await Windows.System.Launcher.LaunchFolderAsync(folder, options);
        }
        catch (Exception exception) when (exception is System.IO.FileNotFoundException
            or System.UnauthorizedAccessException
            or ArgumentException)
        {
            // The folder did go, or was never the right place — Explorer opening somewhere else would be worse
            // than it opening nothing.
        }
    }

    private void OnDoneClick(object sender, RoutedEventArgs e) => Hide();

    /// <summary>
    /// Loads the before/after images for <paramref name="row"/> and shows the dialog over <paramref name="owner"/>.
    /// </summary>
    public static async Task ShowForAsync(FrameworkElement owner, FileRowViewModel row)
    {
        ArgumentNullException.ThrowIfNull(owner);
        ArgumentNullException.ThrowIfNull(row);

        var dialog = new PreviewDialog { XamlRoot = owner.XamlRoot };
        dialog.ViewModel = new PreviewViewModel
        {
            Row = row,
            GrowthReason = DescribeGrowth(row),
        };

        var cancellation = new CancellationTokenSource();
        dialog.Closing += (_, _) => cancellation.Cancel();

        try
        {
            var scale = owner.XamlRoot?.RasterizationScale ?? 1;
            var decodeWidth = (int)Math.Max(1, HalfWidth * scale);

            var decode = dialog.ViewModel.LoadAsync(
                AppServices.Current?.Capabilities
                    ?? throw new InvalidOperationException("The app's services are not ready."),
                decodeWidth,
                cancellation.Token);

            await dialog.ShowAsync();

            try
            {
                await decode;
            }
            catch (OperationCanceledException)
            {
                // Closed before the decode finished — nothing to tell anyone.
            }
        }
        finally
        {
            cancellation.Dispose();
        }
    }

    /// <summary>
    /// Why the output came out larger than the original, as far as the current settings tell.
    /// </summary>
    private static string DescribeGrowth(FileRowViewModel row)
    {
        var services = AppServices.Current;
        if (row.Status != Core.Presets.ProcessStatus.Larger || services is null)
        {
            return "A resize or a format change can do that.";
        }

        var settings = services.Settings;
        var reasons = new List<string>(2);
        if (settings.OutputFormat is { } format)
        {
            reasons.Add("You asked for " + ImageFormatInfo.DisplayName(format));
        }

        if (settings.Operation == Core.Pipeline.Operation.Resize)
        {
            reasons.Add("you asked for " + settings.ResizeSummary);
        }

        return reasons.Count == 0
            ? "A resize or a format change can do that."
            : string.Join(" and ", reasons) + ".";
    }
}
