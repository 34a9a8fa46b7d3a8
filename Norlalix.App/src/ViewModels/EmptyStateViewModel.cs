using System.Linq;
using Norlalix.Core.Imaging;

namespace Norlalix.App.ViewModels;

/// <summary>
/// The blank start state; it carries the line naming the accepted formats.
/// </summary>
public sealed class EmptyStateViewModel : ObservableBase
{
    private string _supportedFormatsLine = string.Empty;

    internal EmptyStateViewModel()
    {}

    public required JobSettingsViewModel Settings { get; init; }

    public string SupportedFormatsLine
    {
        get => _supportedFormatsLine;
        private set => Set(ref _supportedFormatsLine, value);
    }

    /// <summary>
    /// Driven by <see cref="IDecoderCapabilities.CanDecode" />, so this line lists, in display
    /// order, only the formats that can be decoded.
    /// </summary>
    public void Refresh(IDecoderCapabilities capabilities)
    {
        ArgumentNullException.ThrowIfNull(capabilities);

        var acceptedFormats = ImageFormatInfo.DisplayOrder
            .Where(capabilities.CanDecode)
            .Select(ImageFormatInfo.DisplayName);

        SupportedFormatsLine = string.Join(", ", acceptedFormats);
    }
}
