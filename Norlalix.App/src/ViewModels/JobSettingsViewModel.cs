using Norlalix.Core.Formatting;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Microsoft.UI.Xaml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Norlalix.App.ViewModels;

/// <summary>Everything the folder card asks before handing over a job.</summary>
public sealed class JobSettingsViewModel : ObservableBase
{
    public const string UnderSizeLabel = "Under size…";

    public IReadOnlyList<PresetChoice> Presets { get; private set; } = Array.Empty<PresetChoice>();
    public IReadOnlyList<FormatChoice> OutputFormats { get; private set; } = Array.Empty<FormatChoice>();
    public IReadOnlyList<ResizeModeChoice> ResizeModes { get; private set; } = Array.Empty<ResizeModeChoice>();

    private string _presetId = string.Empty;
    private Operation _operation = Operation.Compress;
    private CompressionKind _compression = CompressionKind.Preset;
    private int _customQuality = 78;
    private double _targetSizeValue = 200;
    private ByteUnit _targetSizeUnit = ByteUnit.Kilobytes;
    private ImageFormat _convertFormat = ImageFormat.Jpeg;
    private ResizeMode _resizeMode = ResizeMode.LongestEdge;
    private int _resizeValue = 1600;
    private int _exactWidth = 1080;
    private int _exactHeight = 1080;
    private bool _stripMetadata;
    private Rgb24? _flattenBackground;
    private Rgb24 _backgroundPickerValue = Rgb24.White;
    private bool _anyInputHasAlpha;
    private bool _inputsNeedBackgroundColour;
    private OutputMode _destinationMode = OutputMode.BatchFolder;
    private string? _destinationFolder;
    private bool _keepFolderStructure = true;
    private string _fileNameSuffix = string.Empty;
    private PresetCatalog? _catalog;

    // -- Operation -----------------------------------------------------------------------

    /// <summary>Which job the card runs: compress, convert or resize.</summary>
    public Operation Operation
    {
        get => _operation;
        set
        {
            if (Set(ref _operation, value))
            {
                Raise(nameof(OperationIndex));
                Raise(nameof(CompressMenuVisibility));
                Raise(nameof(ConvertMenuVisibility));
                Raise(nameof(ResizeMenuVisibility));
                Raise(nameof(CropPreviewVisibility));
                Raise(nameof(StartLabel));
                Raise(nameof(MenuDescription));
                Raise(nameof(JobLabel));
                Raise(nameof(IsCompressJob));
                Raise(nameof(IsConvertJob));
                Raise(nameof(IsResizeJob));
                Raise(nameof(OutputFormat));
                Raise(nameof(NeedsBackgroundColour));
                Raise(nameof(BackgroundColourVisibility));
                Raise(nameof(IsBlockedOnBackgroundColour));
            }
        }
    }

    /// <summary>For callers that want an index rather than the enum.</summary>
    public int OperationIndex
    {
        get => (int)Operation;
        set
        {
            if (Enum.IsDefined(typeof(Operation), value))
            {
                Operation = (Operation)value;
            }
        }
    }

    /// <summary>A one-line summary of the whole job, for anywhere that wants it in one string.</summary>
    public string JobLabel => StartLabel;

    public bool IsCompressJob => Operation == Operation.Compress;
    public bool IsConvertJob => Operation == Operation.Convert;
    public bool IsResizeJob => Operation == Operation.Resize;

    /// <summary>The Compress menu's current choice, rather than the compression mode underneath it.</summary>
    public string CompressLabel => Compression switch
    {
        CompressionKind.CustomQuality => "Quality " + CustomQuality,
        CompressionKind.TargetSize => "Under " + ByteSize.Format(TargetSizeBytes ?? 0L),
        CompressionKind.Lossless => "Lossless",
        _ => Presets.Count > 0 && PresetIndex >= 0 && PresetIndex < Presets.Count
            ? Presets[PresetIndex].Name
            : "Balanced",
    };

    /// <summary>"To PNG" — the Convert button's label, changing with the Format segmented button.</summary>
    public string ConvertButtonLabel => "To " + ImageFormatInfo.DisplayName(ConvertFormat);

    /// <summary>The chosen output format's display name.</summary>
    public string ConvertLabel => ImageFormatInfo.DisplayName(ConvertFormat);

    /// <summary>The chosen resize rule, by its own name, or "Keep original size" when none matches.</summary>
    public string ResizeLabel
    {
        get
        {
            foreach (ResizeModeChoice choice in ResizeModes)
            {
                if (choice.Mode == ResizeMode)
                {
                    return choice.Name;
                }
            }

            return "Keep original size";
        }
    }

    /// <summary>Where the finished images will land.</summary>
    public string DestinationLabel => DestinationMode switch
    {
        OutputMode.Folder
            => string.IsNullOrEmpty(DestinationFolder)
                ? "Choose folder…"
                : System.IO.Path.GetFileName(DestinationFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar)),
        OutputMode.InPlace => "Replace originals",
        _ => "New Norlalix folder",
    };

    public bool IsNewFolderDestination => DestinationMode == OutputMode.BatchFolder;

    // -- Panels ---------------------------------------------------------------------------
    // The card shows the panel of the chosen operation, one at a time.

    public Visibility CompressMenuVisibility => VisibleWhen(Operation == Operation.Compress);
    public Visibility ConvertMenuVisibility => VisibleWhen(Operation == Operation.Convert);
    public Visibility ResizeMenuVisibility => VisibleWhen(Operation == Operation.Resize);

    /// <summary>The chosen operation's name.</summary>
    public string StartLabel => Operation switch
    {
        Operation.Convert => "Convert",
        Operation.Resize => "Resize",
        _ => "Compress",
    };

    /// <summary>One sentence describing the chosen operation.</summary>
    public string MenuDescription => Operation switch
    {
        Operation.Convert => "A different format, same size.",
        Operation.Resize => "Smaller dimensions, same format.",
        _ => "Smaller files, same format, same size.",
    };

    /// <summary>The progress card's running verb, naming the job that is running.</summary>
    public string ProgressVerb => Operation switch
    {
        Operation.Convert => "Converting",
        Operation.Resize => "Resizing",
        _ => "Compressing",
    };

    public string PresetId
    {
        get => _presetId;
        set
        {
            if (Set(ref _presetId, value))
            {
                Raise(nameof(PresetIndex));
                Raise(nameof(StartCompressionChoices));
                Raise(nameof(StartCompressionIndex));
                Raise(nameof(CompressLabel));
            }
        }
    }

    // -- Compress -------------------------------------------------------------------------

    /// <summary>The preset names in the catalog's order, followed by the under-size entry.</summary>
    public IReadOnlyList<string> StartCompressionChoices
    {
        get
        {
            List<string> choices = [];
            choices.AddRange(Presets.Select(preset => preset.Name));
            choices.Add(UnderSizeSegmentLabel);
            return new ReadOnlyCollectionSnapshot<string>(choices);
        }
    }

    /// <summary>The last Compress entry's label: the byte budget while TargetSize has a usable
    /// one, otherwise <see cref="UnderSizeLabel"/>.</summary>
    public string UnderSizeSegmentLabel
        => Compression == CompressionKind.TargetSize
            && TargetSizeBytes is { } bytes and > 0
                ? "Under " + ByteSize.Format(bytes)
                : UnderSizeLabel;

    /// <summary>The Compress menu's tick position: one past the presets (Presets.Count) for
    /// TargetSize, otherwise PresetIndex.</summary>
    public int StartCompressionIndex
    {
        get => Compression == CompressionKind.TargetSize ? Presets.Count : PresetIndex;
        set
        {
            if (value < 0 || Presets.Count == 0)
            {
                return;
            }

            if (value >= Presets.Count)
            {
                Compression = CompressionKind.TargetSize;
            }
            else
            {
                Compression = CompressionKind.Preset;
                PresetIndex = value;
            }
        }
    }

    /// <summary>The named preset's position in Presets, or -1 when PresetId names none of them.</summary>
    public int PresetIndex
    {
        get
        {
            for (int i = 0; i < Presets.Count; i++)
            {
                if (string.Equals(Presets[i].Id, PresetId, StringComparison.Ordinal))
                {
                    return i;
                }
            }

            return -1;
        }
        set
        {
            if (value >= 0 && value < Presets.Count)
            {
                PresetId = Presets[value].Id;
            }
        }
    }

    /// <summary>Which compression setting the Compress menu has chosen.</summary>
    public CompressionKind Compression
    {
        get => _compression;
        set
        {
            if (Set(ref _compression, value))
            {
                Raise(nameof(CompressionIndex));
                Raise(nameof(IsCustomQuality));
                Raise(nameof(IsTargetSize));
                Raise(nameof(IsLossless));
                Raise(nameof(StartCompressionChoices));
                Raise(nameof(UnderSizeSegmentLabel));
                Raise(nameof(IsPresetQuality));
                Raise(nameof(StartCompressionIndex));
                Raise(nameof(CompressLabel));
            }
        }
    }

    public int CompressionIndex
    {
        get => (int)Compression;
        set
        {
            if (Enum.IsDefined(typeof(CompressionKind), value))
            {
                Compression = (CompressionKind)value;
            }
        }
    }

    public bool IsPresetQuality => Compression == CompressionKind.Preset;
    public bool IsCustomQuality => Compression == CompressionKind.CustomQuality;
    public bool IsTargetSize => Compression == CompressionKind.TargetSize;
    public bool IsLossless => Compression == CompressionKind.Lossless;

    /// <summary>1-100, the quality a custom compression uses.</summary>
    public int CustomQuality
    {
        get => _customQuality;
        set
        {
            if (Set(ref _customQuality, Math.Clamp(value, 1, 100)))
            {
                Raise(nameof(CustomQualityNumber));
                Raise(nameof(CompressLabel));
            }
        }
    }

    /// <summary>CustomQuality for the number box, rounded to a whole number.</summary>
    public double CustomQualityNumber
    {
        get => CustomQuality;
        set => CustomQuality = WholeNumber(value, CustomQuality);
    }

    /// <summary>The amount the Target size box holds, in TargetSizeUnit.</summary>
    public double TargetSizeValue
    {
        get => _targetSizeValue;
        set
        {
            if (Set(ref _targetSizeValue, value))
            {
                Raise(nameof(TargetSizeBytes));
                Raise(nameof(StartCompressionChoices));
                Raise(nameof(UnderSizeSegmentLabel));
                Raise(nameof(CompressLabel));
            }
        }
    }

    /// <summary>Which size unit the box's value is measured in.</summary>
    public ByteUnit TargetSizeUnit
    {
        get => _targetSizeUnit;
        set
        {
            if (Set(ref _targetSizeUnit, value))
            {
                Raise(nameof(TargetSizeUnitIndex));
                Raise(nameof(TargetSizeBytes));
                Raise(nameof(StartCompressionChoices));
                Raise(nameof(UnderSizeSegmentLabel));
                Raise(nameof(CompressLabel));
            }
        }
    }

    public int TargetSizeUnitIndex
    {
        get => (int)TargetSizeUnit;
        set
        {
            if (Enum.IsDefined(typeof(ByteUnit), value))
            {
                TargetSizeUnit = (ByteUnit)value;
            }
        }
    }

    /// <summary>TargetSizeValue in TargetSizeUnit as bytes, or null while the box's value is not
    /// a usable size.</summary>
    public long? TargetSizeBytes =>
        ByteSize.ToBytes(
            TargetSizeValue,
            TargetSizeUnit == ByteUnit.Megabytes,
            _catalog?.TargetSize.Budget);

    /// <summary>How this job will compress each file.</summary>
    public CompressionMode CompressionMode => Compression switch
    {
        CompressionKind.CustomQuality => CompressionMode.Custom(CustomQuality),
        CompressionKind.TargetSize => TargetSizeBytes is { } bytes
            ? CompressionMode.TargetSize(bytes)
            : throw new InvalidOperationException(
                "The byte budget is not usable. JobSettingsViewModel.Validate must refuse this before the batch starts."),
        CompressionKind.Lossless => CompressionMode.Lossless,
        _ => CompressionMode.Preset,
    };

    /// <summary>Convert's output format. Reset moves it to the first offered format when the
    /// current one is not offered.</summary>
    public ImageFormat ConvertFormat
    {
        get => _convertFormat;
        set
        {
            if (Set(ref _convertFormat, value))
            {
                Raise(nameof(ConvertFormatValue));
                Raise(nameof(ConvertLabel));
                Raise(nameof(ConvertButtonLabel));
                Raise(nameof(OutputFormat));
                Raise(nameof(NeedsBackgroundColour));
                Raise(nameof(BackgroundColourVisibility));
                Raise(nameof(IsBlockedOnBackgroundColour));
            }
        }
    }

    /// <summary>ConvertFormat, boxed for the segmented button's binding.</summary>
    public object? ConvertFormatValue
    {
        get => ConvertFormat;
        set
        {
            if (value is ImageFormat format)
            {
                ConvertFormat = format;
            }
        }
    }

    /// <summary>Which format a Convert job's output is — null for every other operation.</summary>
    public ImageFormat? OutputFormat => Operation == Operation.Convert ? ConvertFormat : null;

    /// <summary>Whether any image in this job's selection carries transparency.</summary>
    public bool AnyInputHasAlpha
    {
        get => _anyInputHasAlpha;
        set
        {
            if (Set(ref _anyInputHasAlpha, value))
            {
                Raise(nameof(NeedsBackgroundColour));
                Raise(nameof(BackgroundColourVisibility));
                Raise(nameof(IsBlockedOnBackgroundColour));
            }
        }
    }

    /// <summary>Whether this job needs a background colour before it can run: InputsNeedBackgroundColour,
    /// or a transparent input heading to an output format that cannot keep alpha.</summary>
    public bool NeedsBackgroundColour =>
        InputsNeedBackgroundColour
        || (AnyInputHasAlpha
            && OutputFormat is { } output
            && _catalog is not null
            && !ImageFormatInfo.SupportsAlpha(output, _catalog.Convert));

    /// <summary>Set when the inputs need a background colour regardless of AnyInputHasAlpha.</summary>
    public bool InputsNeedBackgroundColour
    {
        get => _inputsNeedBackgroundColour;
        set
        {
            if (Set(ref _inputsNeedBackgroundColour, value))
            {
                Raise(nameof(NeedsBackgroundColour));
                Raise(nameof(BackgroundColourVisibility));
                Raise(nameof(IsBlockedOnBackgroundColour));
            }
        }
    }

    /// <summary>The colour a transparent input is composited onto before encoding, when one has
    /// been chosen — null while none has.</summary>
    public Rgb24? FlattenBackground
    {
        get => _flattenBackground;
        set
        {
            if (Set(ref _flattenBackground, value))
            {
                Raise(nameof(IsBlockedOnBackgroundColour));
                Raise(nameof(FlattenBackgroundHex));
            }
        }
    }

    /// <summary>The colour the picker opens on.</summary>
    public Rgb24 BackgroundPickerValue
    {
        get => _backgroundPickerValue;
        set => Set(ref _backgroundPickerValue, value);
    }

    /// <summary>FlattenBackground as hex text — empty while no colour has been chosen.</summary>
    public string FlattenBackgroundHex => FlattenBackground?.ToHex() ?? string.Empty;

    /// <summary>Whether a background colour choice is currently owed: NeedsBackgroundColour with no
    /// colour chosen yet.</summary>
    public bool IsBlockedOnBackgroundColour => NeedsBackgroundColour && FlattenBackground is null;

    /// <summary>Visible while NeedsBackgroundColour holds, whether or not a colour has been
    /// chosen yet.</summary>
    public Visibility BackgroundColourVisibility =>
        NeedsBackgroundColour ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>The resize rule to apply.</summary>
    public ResizeMode ResizeMode
    {
        get => _resizeMode;
        set
        {
            if (value == ResizeMode.None)
            {
                // None is never a selectable mode.
                return;
            }

            if (Set(ref _resizeMode, value))
            {
                Raise(nameof(ResizeModeValue));
                Raise(nameof(ResizeLabel));
                Raise(nameof(ResizeModeDescription));
                Raise(nameof(IsExactCrop));
                Raise(nameof(ResizeValueVisibility));
                Raise(nameof(ExactSizeVisibility));
                Raise(nameof(CropPreviewVisibility));
                Raise(nameof(ResizeValueUnit));
                Raise(nameof(ResizeValueMaximum));
                Raise(nameof(ResizeRequest));
            }
        }
    }

    /// <summary>ResizeMode's segmented-button binding (see ConvertFormatValue).</summary>
    public object? ResizeModeValue
    {
        get => ResizeMode;
        set
        {
            if (value is ResizeMode mode)
            {
                ResizeMode = mode;
            }
        }
    }

    public bool IsExactCrop => ResizeMode == ResizeMode.ExactCrop;

    public string ResizeModeDescription => ResizeMode switch
    {
        ResizeMode.Width => "The width is brought down to this; the height follows.",
        ResizeMode.Height => "The height is brought down to this; the width follows.",
        ResizeMode.Percentage => "Both sides are scaled by this. Over 100% would enlarge, so it stops there.",
        ResizeMode.ExactCrop => "Every image comes out exactly this size, for example 1080 × 1080 for a square post.",
        _ => "Whichever side is longer is brought down to this; the other follows.",
    };

    public Visibility ResizeValueVisibility => VisibleWhen(!IsExactCrop);
    public Visibility ExactSizeVisibility => VisibleWhen(IsExactCrop);
    public Visibility CropPreviewVisibility =>
        VisibleWhen(Operation == Operation.Resize && IsExactCrop);

    /// <summary>The target for Width, Height, Longest edge and Percentage — a pixel count, or
    /// a percentage for Percentage. ExactWidth/ExactHeight carry ExactCrop's own pair of numbers.</summary>
    public int ResizeValue
    {
        get => _resizeValue;
        set
        {
            if (Set(ref _resizeValue, Math.Max(1, value)))
            {
                Raise(nameof(ResizeValueNumber));
                Raise(nameof(ResizeRequest));
            }
        }
    }

    public int ExactWidth
    {
        get => _exactWidth;
        set
        {
            if (Set(ref _exactWidth, Math.Max(1, value)))
            {
                Raise(nameof(ExactWidthNumber));
                Raise(nameof(ResizeRequest));
            }
        }
    }

    public int ExactHeight
    {
        get => _exactHeight;
        set
        {
            if (Set(ref _exactHeight, Math.Max(1, value)))
            {
                Raise(nameof(ExactHeightNumber));
                Raise(nameof(ResizeRequest));
            }
        }
    }

    /// <summary>ResizeValue for the number box, rounded to a whole number.</summary>
    public double ResizeValueNumber
    {
        get => ResizeValue;
        set => ResizeValue = WholeNumber(value, ResizeValue);
    }

    public double ExactWidthNumber
    {
        get => ExactWidth;
        set => ExactWidth = WholeNumber(value, ExactWidth);
    }

    public double ExactHeightNumber
    {
        get => ExactHeight;
        set => ExactHeight = WholeNumber(value, ExactHeight);
    }

    /// <summary>What the resize target is measured in: "%" for Percentage, "px" otherwise.</summary>
    public string ResizeValueUnit => ResizeMode == ResizeMode.Percentage ? "%" : "px";

    /// <summary>The number box's maximum: 100 under Percentage, otherwise the side of the largest
    /// square the catalog's pixel cap allows, or 16384 while no cap is loaded.</summary>
    public double ResizeValueMaximum
    {
        get
        {
            if (ResizeMode == ResizeMode.Percentage)
            {
                return 100;
            }

            long maxPixels = _catalog?.Decode.MaxPixels ?? 0;
            return maxPixels <= 0 ? 16384 : Math.Floor(Math.Sqrt(maxPixels));
        }
    }

    /// <summary>The resize request the chosen mode and values make.</summary>
    public ResizeRequest ResizeRequest => ResizeMode switch
    {
        ResizeMode.Width => Norlalix.Core.Imaging.ResizeRequest.Width(ResizeValue),
        ResizeMode.Height => Norlalix.Core.Imaging.ResizeRequest.Height(ResizeValue),
        ResizeMode.Percentage => Norlalix.Core.Imaging.ResizeRequest.Percentage(ResizeValue),
        ResizeMode.ExactCrop => Norlalix.Core.Imaging.ResizeRequest.ExactSize(ExactWidth, ExactHeight),
        _ => Norlalix.Core.Imaging.ResizeRequest.LongestEdge(ResizeValue),
    };

    public string ResizeSummary => IsExactCrop
        ? $"{ExactWidth:N0} × {ExactHeight:N0} px"
        : $"{ResizeValue:N0}{(ResizeMode == ResizeMode.Percentage ? "%" : " px")}";

    public OutputMode DestinationMode
    {
        get => _destinationMode;
        set
        {
            if (Set(ref _destinationMode, value))
            {
                Raise(nameof(DestinationIndex));
                Raise(nameof(IsFolderDestination));
                Raise(nameof(DestinationLabel));
                Raise(nameof(IsNewFolderDestination));
                Raise(nameof(IsOverwritingInPlace));
            }
        }
    }

    /// <summary>The setup page's "Save to" position; its list has no entry for replacing the
    /// originals, which only the confirmed sidebar choice sets, so that mode selects none.</summary>
    public int DestinationIndex
    {
        get => DestinationMode == OutputMode.InPlace ? -1 : (int)DestinationMode;
        set
        {
            if (Enum.IsDefined(typeof(OutputMode), value))
            {
                DestinationMode = (OutputMode)value;
            }
        }
    }

    public bool IsFolderDestination => DestinationMode == OutputMode.Folder;
    public bool IsOverwritingInPlace => DestinationMode == OutputMode.InPlace;

    public string? DestinationFolder
    {
        get => _destinationFolder;
        set
        {
            if (Set(ref _destinationFolder, value))
            {
                Raise(nameof(DestinationLabel));
            }
        }
    }

    public bool KeepFolderStructure
    {
        get => _keepFolderStructure;
        set => Set(ref _keepFolderStructure, value);
    }

    public string SuffixExample
    {
        get
        {
            string suffix = FileNameSuffix;
            return string.IsNullOrEmpty(suffix) ? "photo.jpg → photo.jpg" : "photo.jpg → photo" + suffix + ".jpg";
        }
    }

    /// <summary>Whether metadata is removed from the output.</summary>
    public bool StripMetadata
    {
        get => _stripMetadata;
        set => Set(ref _stripMetadata, value);
    }

    /// <summary>An empty string, not null, whenever nothing is typed.</summary>
    public string FileNameSuffix
    {
        get => _fileNameSuffix;
        set
        {
            if (Set(ref _fileNameSuffix, string.IsNullOrEmpty(value) ? string.Empty : value))
            {
                Raise(nameof(SuffixExample));
            }
        }
    }

    private static Visibility VisibleWhen(bool visible) =>
        visible ? Visibility.Visible : Visibility.Collapsed;

    /// <summary>
    /// A number box's value as a whole number of at least 1.
    ///
    /// <c>fallback</c> is the property's current value, kept when the box's value is not finite.
    /// </summary>
    private static int WholeNumber(double value, int fallback) =>
        double.IsFinite(value)
            ? (int)Math.Clamp(Math.Round(value, MidpointRounding.AwayFromZero), 1, int.MaxValue)
            : fallback;

    /// <summary>
    /// Fills this job's choices from the catalog: the presets, the output formats the host can
    /// offer, the resize modes, and the catalog's default quality, size budget and background colour.
    /// </summary>
    public void Reset(PresetCatalog catalog, IDecoderCapabilities capabilities)
    {
        ArgumentNullException.ThrowIfNull(catalog);
        ArgumentNullException.ThrowIfNull(capabilities);

        _catalog = catalog;

        Presets = [.. catalog.Presets.Select(preset => new PresetChoice(preset.Id, preset.Name))];
        Raise(nameof(Presets));
        Raise(nameof(PresetIndex));

        PresetId = catalog.ResolveDefaultPreset()?.Id ?? catalog.Presets[0].Id;

        OutputFormats = BuildOutputFormats(catalog, capabilities);
        ResizeModes = BuildResizeModes(catalog);

        if (OutputFormats.Count > 0 && !OutputFormats.Any(choice => choice.Format == ConvertFormat))
        {
            ConvertFormat = OutputFormats[0].Format;
        }

        if (ResizeModes.Count > 0 && !ResizeModes.Any(choice => choice.Mode == ResizeMode))
        {
            ResizeMode = ResizeModes[0].Mode;
        }

        // The custom quality and the size budget start from the default preset and the catalog.
        Preset defaults = catalog.ResolveDefaultPreset() ?? catalog.Presets[0];
        CustomQuality = (int)Math.Round(defaults.Jpeg.Quality * 100.0, MidpointRounding.AwayFromZero);

        TargetSizeBudget budget = catalog.TargetSize.Budget;
        if (budget.DefaultBytes >= budget.MegabyteBytes && budget.MegabyteBytes > 0)
        {
            TargetSizeUnit = ByteUnit.Megabytes;
            TargetSizeValue = (double)budget.DefaultBytes / budget.MegabyteBytes;
        }
        else
        {
            TargetSizeUnit = ByteUnit.Kilobytes;
            TargetSizeValue = budget.KilobyteBytes > 0
                ? (double)budget.DefaultBytes / budget.KilobyteBytes
                : budget.DefaultBytes;
        }

        // The picker opens on the catalog's flatten colour; no colour is chosen yet.
        string? transparentDefaultHex = catalog.Convert.TransparentToJpeg?.Default;
        if (!Rgb24.TryParseHex(transparentDefaultHex, out Rgb24 transparentDefault))
        {
            throw new InvalidOperationException(
                $"spec/presets.json: convert.transparentToJpeg.default is '{transparentDefaultHex ?? "(absent)"}', which is not an sRGB hex triplet.");
        }

        BackgroundPickerValue = transparentDefault;
        FlattenBackground = null;

        Raise(nameof(Presets));
        Raise(nameof(OutputFormats));
        Raise(nameof(ConvertFormatValue));
        Raise(nameof(ResizeModes));
        Raise(nameof(ResizeModeValue));
        Raise(nameof(ResizeValueMaximum));
        Raise(nameof(TargetSizeBytes));
        Raise(nameof(StartCompressionChoices));
        Raise(nameof(UnderSizeSegmentLabel));
        Raise(nameof(CompressLabel));
    }

    private static IReadOnlyList<FormatChoice> BuildOutputFormats(
        PresetCatalog catalog, IDecoderCapabilities capabilities)
    {
        List<FormatChoice> choices = [];
        foreach (string identifier in catalog.Convert.AllowedOutputFormats ?? Array.Empty<string>())
        {
            if (string.Equals(identifier, "keep-original", StringComparison.OrdinalIgnoreCase)
                || !ImageFormatInfo.TryParseSpecId(identifier, out ImageFormat format))
            {
                continue;
            }

            // AVIF is offered only where the host can decode it.
            if (format == ImageFormat.Avif && !capabilities.CanDecode(ImageFormat.Avif))
            {
                continue;
            }

            choices.Add(new FormatChoice(format, ImageFormatInfo.DisplayName(format)));
        }

        return choices;
    }

    private static IReadOnlyList<ResizeModeChoice> BuildResizeModes(PresetCatalog catalog)
    {
        List<ResizeModeChoice> choices = [];
        foreach (string identifier in catalog.Resize.Modes ?? Array.Empty<string>())
        {
            ResizeMode mode = identifier.ToLowerInvariant() switch
            {
                "width" => ResizeMode.Width,
                "height" => ResizeMode.Height,
                "longest-edge" => ResizeMode.LongestEdge,
                "percentage" => ResizeMode.Percentage,
                "exact-crop" => ResizeMode.ExactCrop,
                _ => ResizeMode.None,
            };

            if (mode != ResizeMode.None)
            {
                choices.Add(new ResizeModeChoice(mode, DisplayName(mode)));
            }
        }

        if (!choices.Any(choice => choice.Mode == ResizeMode.ExactCrop))
        {
            choices.Add(new ResizeModeChoice(ResizeMode.ExactCrop, DisplayName(ResizeMode.ExactCrop)));
        }

        return choices;
    }

    private static string DisplayName(ResizeMode mode) => mode switch
    {
        ResizeMode.Width => "Width",
        ResizeMode.Height => "Height",
        ResizeMode.LongestEdge => "Longest edge",
        ResizeMode.Percentage => "Percentage",
        ResizeMode.ExactCrop => "Exact size (crop)",
        _ => "No resize",
    };

    /// <summary>Why the card's own Start button cannot be pressed yet, or null once it can.</summary>
    public string? Validate()
    {
        if (_catalog is null)
        {
            return "Norlalix is still reading its settings.";
        }

        if (IsBlockedOnBackgroundColour)
        {
            return "Choose a background colour for the transparent images before this batch can run.";
        }

        if (Operation == Operation.Compress && Compression == CompressionKind.TargetSize
            && TargetSizeBytes is not { } bytes)
        {
            return "Type a file size for the batch to aim at.";
        }

        // A budget below the catalog's smallest is refused before Start.
        if (Operation == Operation.Compress && Compression == CompressionKind.TargetSize
            && _catalog.TargetSize.Budget.MinBytes is > 0 and var minBytes
            && TargetSizeBytes is { } chosenBytes
            && chosenBytes < minBytes)
        {
            return "The smallest size Norlalix will aim at is " + ByteSize.Format(minBytes) + ".";
        }

        if (IsFolderDestination && string.IsNullOrWhiteSpace(DestinationFolder))
        {
            return "Choose a folder for the finished images.";
        }

        return null;
    }

    /// <summary>Builds the job from this model's controls, after Validate has accepted them.</summary>
    public BatchJob BuildJob(IReadOnlyList<string> inputs, PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(inputs);
        ArgumentNullException.ThrowIfNull(catalog);

        if (Validate() is { } error)
        {
            throw new InvalidOperationException(error);
        }

        // A preset the given catalog does not know falls back to its default preset.
        string presetId = catalog.FindPreset(PresetId) is not null
            ? PresetId
            : catalog.ResolveDefaultPreset()?.Id
                ?? throw new InvalidOperationException(
                    $"Neither '{PresetId}' nor the default preset '{catalog.DefaultPreset}' is in " +
                    $"spec/presets.json.");

        CompressSettings compress = new()
        {
            PresetId = presetId,
            Compression = Operation == Operation.Compress
                ? CompressionMode
                : CompressionMode.Preset,
        };

        ConvertSettings convert = new()
        {
            Format = ConvertFormat,
        };

        ResizeSettings resize = new()
        {
            Resize = ResizeRequest,
        };

        SharedSettings shared = new()
        {
            StripMetadata = StripMetadata,
            FlattenBackground = FlattenBackground,
            FileNameSuffix = FileNameSuffix,
            Destination = new OutputDestination
            {
                Mode = DestinationMode,
                FolderPath = DestinationMode == OutputMode.Folder ? DestinationFolder : null,
                KeepFolderStructure = KeepFolderStructure,
            },
        };

        return OperationJobBuilder.Build(Operation, inputs, catalog, compress, convert, resize, shared);
    }
}
