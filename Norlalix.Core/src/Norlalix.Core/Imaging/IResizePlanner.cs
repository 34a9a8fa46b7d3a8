using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Turns a <see cref="ResizeRequest"/> into one concrete resampling decision.
///
/// Every scale factor the planner returns names either the fit ceiling or an override;
/// nothing downstream re-derives a dimension.
///
/// Implementations are stateless and safe to share.
/// </summary>
public interface IResizePlanner
{
    /// <param name="rules">
    /// Supplies the positive dimension bounds and the dimension rounding mode. Upscaling is
    /// the request's own argument, and the treatment of smaller images is the request's
    /// <see cref="ResizeRequest.SmallerImagePolicy"/>.
    /// </param>
    ResizePlan Plan(PixelSize source, ResizeRequest request, ResizeRules rules);
}
