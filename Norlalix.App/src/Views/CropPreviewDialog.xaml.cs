/*
 * Shows a modal preview of how a crop box applies to the first image of a batch and reports
 * whether the user confirmed. AskAsync creates the dialog on the owner's XamlRoot, awaits
 * PrepareAsync to fill the heading, caption, button label and preview, and then shows it. The
 * click handlers record the choice before hiding the dialog. LayOutKeptArea centers a frame with
 * the box's aspect ratio inside the preview area and runs again whenever that area resizes.
 */
using Norlalix.Core.Imaging;
using Norlalix.Core.Imaging.Metadata;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Norlalix.App.Views;

public sealed partial class CropPreviewDialog : ContentDialog
{
    private bool _accepted;
    /// <summary>
    /// Box width divided by box height, read by LayOutKeptArea; it stays 1.0 when the box height is
    /// zero.
    /// </summary>
    private double _boxAspect = 1.0;

    public string Heading { get; private set; } = string.Empty;
    public string Caption { get; private set; } = string.Empty;
    public string ConfirmLabel { get; private set; } = "Crop";
    public CropPreviewDialog()
    {
        InitializeComponent();
    }
    public ImageSource? PreviewSource { get; private set; }

    public static async Task<bool> AskAsync(
        FrameworkElement owner, string firstImagePath,
        int boxWidth, int boxHeight, int imageCount)
    {
        ArgumentNullException.ThrowIfNull(owner);

        var dialog = new CropPreviewDialog
        {
            XamlRoot = owner.XamlRoot,
        };
        // Preparation finishes before ShowAsync, so the dialog first appears with its final text;
        // ConfigureAwait(true) keeps the UI property writes on the UI thread.
        await dialog.PrepareAsync(firstImagePath, boxWidth, boxHeight, imageCount)
            .ConfigureAwait(true);
        _ = await dialog.ShowAsync();

        // Only OnConfirmClick sets this to true, so any other way of closing returns false.
        return dialog._accepted;
    }

    private async Task PrepareAsync(string path, int boxWidth, int boxHeight, int imageCount)
    {
        Heading = $"Crop to {boxWidth:N0} × {boxHeight:N0}";
        ConfirmLabel = imageCount == 1 ? "Crop 1 image" : $"Crop {imageCount:N0} images";
        _boxAspect = boxHeight > 0 ? (double)boxWidth / boxHeight : 1.0;

        var size = await ReadSizeAsync(path).ConfigureAwait(true);
        // A null size means the file could not be read or parsed, so no preview is loaded and no
        // frame is laid out here.
        if (size is not { } s)
        {
            Caption = "The first image could not be read, so there is nothing to preview.";
            Bindings.Update();
            return;
        }

        // A scale above 1 means the box exceeds the image on at least one side: a 800×600 image
        // with a 1000×500 box gives max(1.25, 0.83) = 1.25.
        double scale = Math.Max((double)boxWidth / s.Width, (double)boxHeight / s.Height);
        if (scale > 1.0)
        {
            // Keeps the largest area with the box's aspect that fits the image: aspect 2 on
            // 800×600 gives 800 × 400.
            int keptW = (int)Math.Round(Math.Min(s.Width,
                s.Height * _boxAspect));
            int keptH = (int)Math.Round(Math.Min(s.Height,
                s.Width / _boxAspect));
            Caption = $"The first image is smaller than the box, so it " +
                $"becomes {keptW:N0} × {keptH:N0} — never enlarged.";
        }
        else
        {
            Caption = $"The first image, {s.Width:N0} × {s.Height:N0}. " +
                "The framed part is kept.";
        }

        try
        {
            // Decoding is capped at 1024 pixels wide; if building the source throws, the preview
            // stays empty but the caption still shows.
            PreviewSource = new BitmapImage
            {
                DecodePixelWidth = 1024,
                UriSource = new Uri(path),
            };
        }
        catch (Exception)
        {
        }
        // The properties raise no change notifications, so the bindings are refreshed by hand.
        Bindings.Update();
        LayOutKeptArea();
    }

    private static async Task<PixelSize?> ReadSizeAsync(string path)
    {
        try
        {
            byte[] bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(true);
            ImageFileFacts facts = ImageFileReader.Read(bytes);
            return facts.OrientedSize;
        }
        catch (Exception)
        {
            return null;
        }
    }

    private void OnPreviewAreaSizeChanged(object sender, SizeChangedEventArgs e)
    {
        LayOutKeptArea();
    }

    private void LayOutKeptArea()
    {
        double containerWidth = PreviewArea.ActualWidth;
        double containerHeight = PreviewArea.ActualHeight;
        // Before the first layout the sizes are zero; OnPreviewAreaSizeChanged calls this again
        // later.
        if (containerWidth <= 0 || containerHeight <= 0) return;

        // Fits by width first, then by height: a 400×300 area with aspect 1 gives h 400, which is
        // over 300, so the frame becomes 300×300 with a 50 left margin.
        double w = containerWidth;
        double h = w / _boxAspect;
        if (h > containerHeight)
        {
            h = containerHeight;
            w = h * _boxAspect;
        }

        KeptArea.Width = w;
        KeptArea.Height = h;
        KeptArea.Margin = new Thickness(
            (containerWidth - w) / 2,
            (containerHeight - h) / 2,
            0, 0);
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
        _accepted = false;
        Hide();
    }

    private void OnConfirmClick(object sender, RoutedEventArgs e)
    {
        _accepted = true;
        Hide();
    }
}
