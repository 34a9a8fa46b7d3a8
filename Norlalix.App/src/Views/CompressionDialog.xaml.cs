/*
 * Lets the user choose how output is compressed by editing a shared JobSettingsViewModel through
 * one radio group that holds both the fixed modes and preset rows built from data. ShowForAsync
 * creates the dialog, then calls Bind to snapshot the current settings and preselect the requested
 * mode, and only then shows it; the constructor alone leaves _settings unset. Radio handlers write
 * the chosen mode into the view model live. SyncRadios writes the mode back onto the radios under
 * the _syncing flag, so those writes are not fed back. Cancel restores the snapshot, while Use
 * keeps whatever was edited.
 */
using System.Threading.Tasks;
using Norlalix.App.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Norlalix.App.Views;

/// <summary>The compression dialog. The nested radio group is the whole
/// point of this dialog: every mode is visible at once, not hidden behind
/// a dropdown.</summary>
public sealed partial class CompressionDialog : ContentDialog
{
    /// <summary>
    /// Set by Bind; the mode handlers check it for null because it stays unset until Bind runs.
    /// </summary>
    private JobSettingsViewModel _settings = null!;
    /// <summary>
    /// True while SyncRadios sets IsChecked in code, so the Checked handlers ignore the events
    /// those assignments raise.
    /// </summary>
    private bool _syncing;
    /// <summary>
    /// Snapshot fields filled by Bind before the mode is changed, and written back by
    /// OnCancelClick.
    /// </summary>
    private Norlalix.Core.Pipeline.CompressionKind _openedWith;
    private string _openedWithPresetId = string.Empty;
    private int _openedWithQuality;
    private double _openedWithTargetValue;
    private ByteUnit _openedWithTargetUnit;

    /// <summary>The dialog's view model, exposed so the generated x:Bind
    /// call sites can reach it as dataRoot.ViewModel.</summary>
    public JobSettingsViewModel ViewModel { get; private set; }

    public CompressionDialog()
    {
        // Gives x:Bind a non-null source during InitializeComponent; Bind later replaces it with
        // the caller's settings.
        ViewModel = AppServices.Current?.Settings ?? new JobSettingsViewModel();
        InitializeComponent();
    }

    public static async Task ShowForAsync(
        FrameworkElement owner, JobSettingsViewModel settings, Norlalix.Core.Pipeline.CompressionKind openOn)
    {
        ArgumentNullException.ThrowIfNull(owner);
        ArgumentNullException.ThrowIfNull(settings);

        // XamlRoot must be set before ShowAsync so the dialog attaches to the owner's window.
        var dialog = new CompressionDialog { XamlRoot = owner.XamlRoot };
        // Bind runs before ShowAsync so the snapshot, preset rows and bindings are ready when the
        // dialog appears.
        dialog.Bind(settings, openOn);
        await dialog.ShowAsync();
    }

    private void Bind(JobSettingsViewModel settings, Norlalix.Core.Pipeline.CompressionKind openOn)
    {
        _settings = settings;
        ViewModel = settings;
        // The snapshot is taken before Compression is overwritten with openOn, so Cancel restores
        // the user's earlier mode, not openOn.
        _openedWith = settings.Compression;
        _openedWithPresetId = settings.PresetId;
        _openedWithQuality = settings.CustomQuality;
        _openedWithTargetValue = settings.TargetSizeValue;
        _openedWithTargetUnit = settings.TargetSizeUnit;

        // Opening the dialog already selects the mode this card represents, so
        // the radio group opens on the right row without the caller handling
        // mode selection as a separate step.
        settings.Compression = openOn;
        BuildPresetList();
        // Re-evaluates the x:Bind expressions, which were first evaluated against the
        // constructor's ViewModel.
        Bindings.Update();

        // Re-applies the selection once the dialog is open; this also sets the fixed radios, which
        // BuildPresetList does not touch.
        Opened += (_, _) => SyncRadios();
    }

    /// <summary>Built in C# because the set of presets is data, not layout.</summary>
    private void BuildPresetList()
    {
        PresetList.Children.Clear();
        foreach (var preset in _settings.Presets)
        {
            // Each Checked lambda below captures this row's own id.
            var presetId = preset.Id;
            // Unknown preset ids get an empty caption, and the length check below then adds no
            // second line.
            var caption = presetId switch
            {
                "smallest" => "Upload limits and mail. Softening on close inspection is accepted.",
                "balanced" => "The default. No visible quality loss at normal viewing size.",
                "best" => "Archives and client delivery. Quality first, saving second.",
                _ => string.Empty,
            };

            var content = new StackPanel();
            content.Children.Add(new TextBlock
            {
                Text = preset.Name,
                Style = (Style)Application.Current.Resources["NorlalixBodyTextStyle"],
            });
            if (caption.Length > 0)
            {
                content.Children.Add(new TextBlock
                {
                    Text = caption,
                    Style = (Style)Application.Current.Resources["NorlalixBodySecondaryTextStyle"],
                    TextWrapping = TextWrapping.Wrap,
                });
            }

            // Tag carries the preset id so SyncRadios can match rows later. A row starts checked
            // only when the mode is Preset and its id matches; for example, Preset with "balanced"
            // checks only the balanced row.
            var row = new RadioButton
            {
                GroupName = "Mode",
                Content = content,
                Tag = presetId,
                IsChecked = _settings.Compression == Norlalix.Core.Pipeline.CompressionKind.Preset
                            && _settings.PresetId == presetId,
            };
            row.Checked += (_, _) =>
            {
                // Skips writes while SyncRadios is setting IsChecked in code.
                if (_syncing)
                {
                    return;
                }
                _settings.Compression = Norlalix.Core.Pipeline.CompressionKind.Preset;
                _settings.PresetId = presetId;
            };
            PresetList.Children.Add(row);
        }
    }

    /// <summary>Sets the radio group from the view model's compression mode
    /// without feeding the changes back into the view model.</summary>
    private void SyncRadios()
    {
        // The finally block resets the flag even if an assignment throws; a flag left true would
        // silence every handler.
        _syncing = true;
        try
        {
            CustomQualityOption.IsChecked = _settings.Compression == Norlalix.Core.Pipeline.CompressionKind.CustomQuality;
            TargetSizeOption.IsChecked = _settings.Compression == Norlalix.Core.Pipeline.CompressionKind.TargetSize;
            LosslessOption.IsChecked = _settings.Compression == Norlalix.Core.Pipeline.CompressionKind.Lossless;
            foreach (var child in PresetList.Children)
            {
                // Children that are not radios or have no string Tag are left alone.
                if (child is RadioButton r && r.Tag is string id)
                {
                    r.IsChecked = _settings.Compression == Norlalix.Core.Pipeline.CompressionKind.Preset
                                  && _settings.PresetId == id;
                }
            }
        }
        finally
        {
            _syncing = false;
        }
    }

    private void OnCustomQualityChecked(object sender, RoutedEventArgs e)
    {
        if (!_syncing && _settings is not null)
        {
            _settings.Compression = Norlalix.Core.Pipeline.CompressionKind.CustomQuality;
        }
    }

    private void OnTargetSizeChecked(object sender, RoutedEventArgs e)
    {
        if (!_syncing && _settings is not null)
        {
            _settings.Compression = Norlalix.Core.Pipeline.CompressionKind.TargetSize;
        }
    }

    private void OnLosslessChecked(object sender, RoutedEventArgs e)
    {
        if (!_syncing && _settings is not null)
        {
            _settings.Compression = Norlalix.Core.Pipeline.CompressionKind.Lossless;
        }
    }

    /// <summary>
    /// Each chip switches to target size with a fixed value; for example, OnChip1Mb stores 1 with
    /// Megabytes, not 1000 Kilobytes.
    /// </summary>
    private void OnChip50Kb(object sender, RoutedEventArgs e) => SetTarget(50, ByteUnit.Kilobytes);
    private void OnChip200Kb(object sender, RoutedEventArgs e) => SetTarget(200, ByteUnit.Kilobytes);
    private void OnChip500Kb(object sender, RoutedEventArgs e) => SetTarget(500, ByteUnit.Kilobytes);
    private void OnChip1Mb(object sender, RoutedEventArgs e) => SetTarget(1, ByteUnit.Megabytes);

    private void SetTarget(double value, ByteUnit unit)
    {
        _settings.Compression = Norlalix.Core.Pipeline.CompressionKind.TargetSize;
        _settings.TargetSizeUnit = unit;
        _settings.TargetSizeValue = value;
        // The chip sets the mode in code, so the radios are resynced to show target size; _syncing
        // keeps this from re-entering the handlers.
        SyncRadios();
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
        // Restores every field Bind captured, undoing edits made while the dialog was open,
        // including the openOn preselection.
        _settings.Compression = _openedWith;
        _settings.PresetId = _openedWithPresetId;
        _settings.CustomQuality = _openedWithQuality;
        _settings.TargetSizeUnit = _openedWithTargetUnit;
        _settings.TargetSizeValue = _openedWithTargetValue;
        Hide();
    }

    /// <summary>
    /// The view model was edited live, so accepting only needs to close the dialog.
    /// </summary>
    private void OnUseClick(object sender, RoutedEventArgs e) => Hide();
}
