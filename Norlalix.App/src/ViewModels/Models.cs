using Norlalix.Core.Presets;

namespace Norlalix.App.ViewModels;

/// <summary>An entry in a combo box whose value is a plain string at the engine's boundary (presets).</summary>
public readonly record struct PresetChoice(string Id, string Name);

/// <summary>An entry in a combo box whose value is a <see cref="ImageFormat"/>.</summary>
public readonly record struct FormatChoice(ImageFormat Format, string Name);

/// <summary>An entry in the resize-mode combo box.</summary>
public readonly record struct ResizeModeChoice(ResizeMode Mode, string Name);
