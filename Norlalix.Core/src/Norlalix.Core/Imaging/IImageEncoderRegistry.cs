using System.Collections.Generic;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>Maps a preset's output format to its encoder and decides what the dropdown offers.</summary>
public interface IImageEncoderRegistry
{
    /// <summary>
    /// The formats that can appear as a preset's <see cref="Preset.Output"/>. Decode-only
    /// sources (BMP, TIFF, PCX, APNG) offer no encoder and so never appear in it.
    /// </summary>
    IReadOnlySet<ImageFormat> SupportedOutputFormats { get; }

    IImageEncoder Resolve(ImageFormat format);

    /// <summary>
    /// The format a file is written in for one preset. Set rules apply first and always;
    /// <paramref name="requested"/> names a preset's own Output and is honoured only when
    /// those rules are off, and alpha protection declines it only when the explicit text
    /// rule is also off. A source whose unattributed opacity was found to be real protects
    /// through the
    /// detected path rather than through the text rule, so it declines transparency naming
    /// nothing, and the single-file preview reports the same format the batch would write
    /// and the reason for it.
    /// </summary>
    ImageFormat ResolveOutputFormat(ImageFormat sourceFormat, ImageFormat? requested, ConvertRules rules);
}
