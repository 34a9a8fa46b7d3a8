using Norlalix.Core.Presets;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Scales and flattens decoded pixels.
///
/// Every resample is linear-light. The frame handed in is premultiplied sRGB BGRA32;
/// the resampler unpremultiplies it, scales it as linear colour, composites it over
/// opaque white (reusing <see cref="ColourConverter"/> and
/// <see cref="ColourConverter.CompositeOverWhite"/> rather than restating the sRGB
/// curve), converts back to sRGB and re-premultiplies. Resampling the sRGB bytes
/// directly averages perceptual values and darkens text edges, which is the defect
/// this service exists to prevent.
///
/// The output is opaque (alpha 255): a resize without alpha protection must not leak
/// transparency into the sample.
/// Callers that alpha-protect re-establish transparency afterwards.
///
/// Instances are immutable after construction and safe to share.
/// </summary>
public interface IImageResizer
{
    /// <param name="source">Premultiplied sRGB BGRA32, already oriented for display.</param>
    /// <param name="plan">Target geometry and the algorithm that produced it.</param>
    /// <param name="rules">
    /// Supplies the rounding modes; <see cref="ResizePlanner"/> has already applied the
    /// dimension bounds and the no-upscale clamp, so none of that is re-decided here.
    /// </param>
    Task<DecodedImage> ResizeAsync(DecodedImage source, ResizePlan plan, ResizeRules rules, CancellationToken cancellationToken);

    /// <summary>
    /// Composites the frame over one opaque colour, source-over in linear light.
    /// Every visible pixel is re-encoded at 8 bits per channel, which kills the
    /// dithering halos inherited from the colour type's 5-bit rounding regardless of
    /// codec. <paramref name="background"/> is sRGB because that is how the user
    /// names a colour; gamma 1.0 flattening is opt-in inside the method.
    /// </summary>
    Task<DecodedImage> FlattenAsync(DecodedImage source, Rgb24 background, CancellationToken cancellationToken);
}
