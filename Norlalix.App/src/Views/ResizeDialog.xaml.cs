using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Norlalix.App.ViewModels;
using Norlalix.Core.Presets;

namespace Norlalix.App.Views;

/// <summary>
/// The Resize popup, a compact ContentDialog that edits the job's resize rule:
///
///   - **Mode strip**: a set of radio buttons filled from the view model's
///     resize modes.
///   - **Value row**: a number and its unit, shown when the mode takes a value.
///   - **Exact size row**: width × height, shown for an exact size.
///
/// Cancel restores whatever was set when the dialog opened; Use leaves the
/// edits in place and closes.
/// </summary>
public sealed partial class ResizeDialog : ContentDialog
{
    public ResizeDialog()
    {
        ViewModel = AppServices.Current?.Settings
                    ?? new JobSettingsViewModel();
        this.InitializeComponent();
    }

    public JobSettingsViewModel ViewModel { get; private set; }

    // Snapshots used by Cancel to roll back user edits.
    private ResizeMode _openedWithMode;
    private int _openedWithValue;
    private int _openedWithWidth;
    private int _openedWithHeight;

    /// <summary>
    /// Async entry point used by the shell's Source-panel Resize chip.
    /// </summary>
    public static async Task ShowForAsync(
        Microsoft.UI.Xaml.FrameworkElement owner,
        JobSettingsViewModel settings)
    {
        ArgumentNullException.ThrowIfNull(owner);
        ArgumentNullException.ThrowIfNull(settings);

        var dlg = new ResizeDialog { XamlRoot = owner.XamlRoot };
        dlg.Bind(settings);
        await dlg.ShowAsync();
    }

    private void Bind(JobSettingsViewModel settings)
    {
        _settings = settings;
        ViewModel = settings;

        // Snapshot the live state so Cancel can roll back.
        _openedWithMode   = settings.ResizeMode;
        _openedWithValue  = settings.ResizeValue;
        _openedWithWidth  = settings.ExactWidth;
        _openedWithHeight = settings.ExactHeight;

        BuildModeStrip();

        // ViewModel was replaced after InitializeComponent, so refresh the
        // x:Bind bindings to pick up the new instance.
        Bindings.Update();
    }

    private JobSettingsViewModel? _settings;

    private void BuildModeStrip()
    {
        _building = true;
        ModeStrip.Items.Clear();

        int selected = -1;
        for (int i = 0; i < _settings!.ResizeModes.Count; i++)
        {
            var mode = _settings.ResizeModes[i];
            ModeStrip.Items.Add(mode.Name);
            if (mode.Mode == _settings.ResizeMode) selected = i;
        }
        ModeStrip.SelectedIndex = selected;
        _building = false;
    }

    private bool _building;

    private void OnModeChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_building || _settings == null) return;
        int index = ModeStrip.SelectedIndex;
        if (index >= 0 && index < _settings.ResizeModes.Count)
            _settings.ResizeMode = _settings.ResizeModes[index].Mode;
    }

    private void OnCancelClick(object sender, RoutedEventArgs e)
    {
        _settings.ResizeMode = _openedWithMode;
        _settings.ResizeValue = _openedWithValue;
        _settings.ExactWidth = _openedWithWidth;
        _settings.ExactHeight = _openedWithHeight;
        Hide();
    }

    private void OnUseClick(object sender, RoutedEventArgs e)
    {
        Hide();
    }
}
