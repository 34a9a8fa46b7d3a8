/*
 * Enumerates six request kinds, from compression targets to advanced settings.
 */
namespace Norlalix.App.Views;

public enum SidebarRequest
{
    CompressionTargetSize,
    CompressionCustomQuality,
    ResizeCustom,
    ReplaceOriginals,
    ChooseFolder,
    Advanced,
}
