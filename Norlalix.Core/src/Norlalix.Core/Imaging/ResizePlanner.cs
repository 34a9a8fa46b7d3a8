using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The default <see cref="IResizePlanner"/>. Width, height, longest-edge and percentage requests
/// are aspect-preserving caps; an exact-size request scales the image to cover the box and
/// crops the centre. Nothing is ever enlarged: a request that would enlarge the image comes back
/// as a no-op, and an exact-size box larger than the image is cropped to the box's shape at the
/// image's own scale.
/// </summary>
public sealed class ResizePlanner : IResizePlanner
{
    /// <summary>The shared instance; the planner holds no state.</summary>
    public static ResizePlanner Instance { get; } = new();

    /// <inheritdoc />
    public ResizePlan Plan(PixelSize source, ResizeRequest request, ResizeRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);
        if (request.Mode == ResizeMode.None)
        {
            return NoOp(source);
        }

        if (source.Width <= 0 || source.Height <= 0)
        {
            throw new ArgumentOutOfRangeException(nameof(source), source, "An image to resize needs a positive size.");
        }

        if (request.Value <= 0 || (request.Mode == ResizeMode.ExactCrop && request.BoxHeight <= 0))
        {
            throw new ArgumentOutOfRangeException(nameof(request), request, "A resize needs a positive size.");
        }

        return request.Mode switch
        {
            ResizeMode.Width => Fit(source, (double)request.Value / source.Width),
            ResizeMode.Height => Fit(source, (double)request.Value / source.Height),
            ResizeMode.LongestEdge => Fit(source, (double)request.Value / Math.Max(source.Width, source.Height)),
            ResizeMode.Percentage => Fit(source, request.Value / 100d),
            ResizeMode.ExactCrop => Exact(source, new PixelSize(request.Value, request.BoxHeight)),
            _ => throw new ArgumentOutOfRangeException(nameof(request), request.Mode, "Unknown resize mode."),
        };
    }

    /// <summary>
    /// The part of the source that <paramref name="plan"/> keeps, in the source's own pixel
    /// coordinates: the crop mapped back through the resample, or the whole image when the plan
    /// does not crop.
    /// </summary>
    public static PixelRect KeptRegion(PixelSize source, ResizePlan plan)
    {
        if (plan.IsNoOp || plan.Crop is not { } crop)
        {
            return new PixelRect(0, 0, source.Width, source.Height);
        }

        var resampled = plan.ResampleTarget;
        var xScale = (double)source.Width / resampled.Width;
        var yScale = (double)source.Height / resampled.Height;
        var width = Math.Clamp(Round(crop.Width * xScale), 1, source.Width);
        var height = Math.Clamp(Round(crop.Height * yScale), 1, source.Height);
        var x = Math.Clamp(Round(crop.X * xScale), 0, source.Width - width);
        var y = Math.Clamp(Round(crop.Y * yScale), 0, source.Height - height);
        return new PixelRect(x, y, width, height);
    }

    private static ResizePlan NoOp(PixelSize source) => new(source, true, 1d);

    /// <summary>An aspect-preserving resample by <paramref name="scale"/>, or a no-op when that would not shrink the image.</summary>
    private static ResizePlan Fit(PixelSize source, double scale)
    {
        if (scale >= 1d)
        {
            return NoOp(source);
        }

        var target = new PixelSize(Dimension(source.Width * scale), Dimension(source.Height * scale));
        return target == source ? NoOp(source) : new ResizePlan(target, false, scale);
    }

    /// <summary>Scales to cover <paramref name="box"/>, then crops its centre.</summary>
    private static ResizePlan Exact(PixelSize source, PixelSize box)
    {
        var widthScale = (double)box.Width / source.Width;
        var heightScale = (double)box.Height / source.Height;
        var scale = Math.Max(widthScale, heightScale);

        if (scale > 1d)
        {
            // Covering the box would enlarge the image: keep the box's shape at the image's own scale.
            var kept = source.Width * (long)box.Height > source.Height * (long)box.Width
                ? new PixelSize(Math.Clamp(Dimension((double)source.Height * box.Width / box.Height), 1, source.Width), source.Height)
                : new PixelSize(source.Width, Math.Clamp(Dimension((double)source.Width * box.Height / box.Width), 1, source.Height));
            return kept == source
                ? NoOp(source)
                : new ResizePlan(kept, false, 1d) { ResampleSize = source, Crop = Centred(source, kept) };
        }

        // The binding edge lands on the box exactly; the other covers it.
        var resample = widthScale >= heightScale
            ? new PixelSize(box.Width, Math.Max(box.Height, Dimension(source.Height * scale)))
            : new PixelSize(Math.Max(box.Width, Dimension(source.Width * scale)), box.Height);

        if (resample == box)
        {
            return box == source ? NoOp(source) : new ResizePlan(box, false, scale);
        }

        return new ResizePlan(box, false, scale) { ResampleSize = resample, Crop = Centred(resample, box) };
    }

    private static PixelRect Centred(PixelSize outer, PixelSize inner) =>
        new((outer.Width - inner.Width) / 2, (outer.Height - inner.Height) / 2, inner.Width, inner.Height);

    /// <summary>Rounds to the nearest whole pixel, never below one.</summary>
    private static int Dimension(double value) => Math.Max(1, Round(value));

    private static int Round(double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);
}
