/*
 * Shows a modal of advanced output options that edits a JobSettingsViewModel. ShowForAsync is the
 * entry point: it attaches the dialog to the owner's XamlRoot and swaps in the caller's view
 * model. It then builds the colour swatch and encoder rows in code, refreshes the compiled
 * bindings and awaits ShowAsync. A swatch click writes its colour into that shared view model, so
 * the choice outlives the dialog.
 */
using System;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Norlalix.App.ViewModels;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Windows.UI;
using Microsoft.UI;

namespace Norlalix.App.Views;

/// <summary>
/// Advanced output options — flatten background, filename suffix, metadata —
/// presented as an in-app modal.
/// </summary>
public sealed partial class AdvancedDialog : ContentDialog
{
    /// <summary>
    /// Each label becomes the swatch's accessible name, and each hex value must be six hex digits
    /// after '#' for ParseHex.
    /// </summary>
    private static readonly (string Label, string Hex)[] SwatchChoices =
    {
        ("White", "#FFFFFF"), ("Off-white", "#FAF7F2"), ("Grey", "#808080"), ("Black", "#000000"),
    };

    public AdvancedDialog()
    {
        // Gives the parameterless constructor a view model to bind against; ShowForAsync replaces
        // it with the caller's settings.
        ViewModel = AppServices.Current?.Settings ?? new JobSettingsViewModel();
        InitializeComponent();
    }

    public JobSettingsViewModel ViewModel { get; private set; }

    public static async Task ShowForAsync(FrameworkElement owner, JobSettingsViewModel settings)
    {
        ArgumentNullException.ThrowIfNull(owner);
        ArgumentNullException.ThrowIfNull(settings);
        var dialog = new AdvancedDialog
        {
            XamlRoot = owner.XamlRoot,
            ViewModel = settings,
        };
        dialog.BuildSwatches();
        dialog.BuildEncoders();
        // ViewModel was replaced after InitializeComponent, so without this refresh the bindings
        // would still show the fallback view model's values.
        dialog.Bindings.Update();
        await dialog.ShowAsync();
    }

    private void BuildSwatches()
    {
        // Clearing first keeps a repeated build from duplicating swatches.
        Swatches.Children.Clear();
        foreach (var (name, hex) in SwatchChoices)
        {
            var rgb = ParseHex(hex);
            var swatch = new Button
            {
                Width = 36,
                Height = 36,
                Padding = new Thickness(0),
                CornerRadius = new CornerRadius(8),
                Background = new Microsoft.UI.Xaml.Media.SolidColorBrush(
                    Color.FromArgb(255, rgb.R, rgb.G, rgb.B)),
                BorderBrush = (Microsoft.UI.Xaml.Media.Brush)Application.Current.Resources["NorlalixBorderStrongBrush"],
                BorderThickness = new Thickness(1),
            };
            AutomationProperties.SetName(swatch, name);
            swatch.Click += (_, _) =>
            {
                // Each handler captures its own rgb from its loop iteration and writes it to the
                // caller's settings object, then refreshes the bindings so the dialog shows the
                // change.
                ViewModel.FlattenBackground = rgb;
                Bindings.Update();
            };
            Swatches.Children.Add(swatch);
        }
    }

    private void BuildEncoders()
    {
        Encoders.Children.Clear();
        // Every listed format gets a row with the same "Can write" text.
        var encoders = new[] { ImageFormat.Jpeg, ImageFormat.Png, ImageFormat.Webp, ImageFormat.Avif };
        foreach (var format in encoders)
        {
            var row = new Grid();
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
            row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var name = new TextBlock
            {
                Style = (Style)Application.Current.Resources["NorlalixBodyTextStyle"],
                Text = ImageFormatInfo.DisplayName(format),
            };
            var can = new TextBlock
            {
                Style = (Style)Application.Current.Resources["NorlalixBodySecondaryTextStyle"],
                Text = "Can write",
            };
            Grid.SetColumn(can, 1);
            row.Children.Add(name);
            row.Children.Add(can);
            Encoders.Children.Add(row);
        }
    }

    private static Rgb24 ParseHex(string hex)
    {
        // "#FAF7F2" becomes 0xFAF7F2, which splits into R=250, G=247 and B=242.
        var packed = Convert.ToUInt32(hex.TrimStart('#'), 16);
        return new Rgb24(
            (byte)((packed >> 16) & 0xFF),
            (byte)((packed >> 8) & 0xFF),
            (byte)(packed & 0xFF));
    }

    private void OnDoneClick(object sender, RoutedEventArgs e) => Hide();
}
