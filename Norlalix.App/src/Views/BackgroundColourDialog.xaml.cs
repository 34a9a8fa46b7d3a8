using System;
using System.Threading.Tasks;
using Norlalix.App.ViewModels;
using Norlalix.Core.Imaging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.UI;

namespace Norlalix.App.Views;

/// <summary>Picks what transparent pixels become when a job flattens the image.</summary>
public sealed partial class BackgroundColourDialog : ContentDialog
{
    private static readonly (string Name, string Hex)[] SwatchChoices =
    {
        ("White", "#FFFFFF"),
        ("Off-white", "#FAF7F2"),
        ("Grey", "#808080"),
        ("Black", "#000000"),
    };

    private JobSettingsViewModel? _settings;
    private Rgb24? _openedWith;
    private bool _accepted;

    public BackgroundColourDialog()
    {
        ViewModel = AppServices.Current?.Settings ?? new JobSettingsViewModel();
        InitializeComponent();
    }

    /// <summary>The settings this dialog edits. Public so <c>x:Bind</c> generates bindings.</summary>
    public JobSettingsViewModel ViewModel { get; private set; }

    /// <summary>
    /// Shows the dialog over <paramref name="owner"/>'s window and returns whether the colour
    /// was confirmed. Cancelling puts the option back the way it was.
    /// </summary>
    public static async Task<bool> AskAsync(FrameworkElement owner, JobSettingsViewModel settings)
    {
        ArgumentNullException.ThrowIfNull(owner);
        ArgumentNullException.ThrowIfNull(settings);

        var dialog = new BackgroundColourDialog { XamlRoot = owner.XamlRoot };
        dialog.Bind(settings);
        await dialog.ShowAsync();
        return dialog._accepted;
    }

    private void Bind(JobSettingsViewModel settings)
    {
        _settings = settings;
        ViewModel = settings;
        _openedWith = settings.FlattenBackground;

        // Default to white so the preview always shows a real colour. Going through the
        // view-model's code keeps the hex box in step as well.
        settings.FlattenBackground ??= Rgb24.White;

        BuildSwatches();
        ShowPreview();
        Bindings.Update();
    }

    private void BuildSwatches()
    {
        Swatches.Children.Clear();
        foreach (var (name, hex) in SwatchChoices)
        {
            var colour = ParseHex(hex);
            var swatch = new Button
            {
                Width = 44,
                Height = 44,
                Padding = new Thickness(0),
                CornerRadius = new CornerRadius(8),
                Background = new SolidColorBrush(Color.FromArgb(255, colour.R, colour.G, colour.B)),
                BorderBrush = (Brush)Application.Current.Resources["NorlalixBorderStrongBrush"],
                BorderThickness = new Thickness(1),
            };
            Microsoft.UI.Xaml.Automation.AutomationProperties.SetName(swatch, name);
            swatch.Click += (_, _) =>
            {
                _settings!.FlattenBackground = colour;
                ShowPreview();
                Bindings.Update();
            };
            Swatches.Children.Add(swatch);
        }
    }

    private void ShowPreview()
    {
        var colour = _settings!.FlattenBackground ?? Rgb24.White;
        Preview.Background = new SolidColorBrush(Color.FromArgb(255, colour.R, colour.G, colour.B));
    }

    private static Rgb24 ParseHex(string hex)
    {
        var value = Convert.ToUInt32(hex.TrimStart('#'), 16);
        return new Rgb24((byte)((value >> 16) & 0xFF), (byte)((value >> 8) & 0xFF), (byte)(value & 0xFF));
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
        _settings!.FlattenBackground = _openedWith;
        _accepted = false;
        Hide();
    }

    private void OnUseClick(object sender, RoutedEventArgs e)
    {
        _accepted = true;
        Hide();
    }
}
