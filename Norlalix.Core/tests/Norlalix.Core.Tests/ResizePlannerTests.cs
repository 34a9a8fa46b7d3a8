/*
 * Checks ResizePlanner against the catalog's resize rules on a 2000×1000 source: each kind of cap
 * keeps the aspect ratio, enlargements become no-ops, and exact sizes are met by covering the box
 * and cropping it around the centre. KeptRegion maps a plan's crop back to source pixels.
 */
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

public sealed class ResizePlannerTests
{
    private static readonly ResizeRules Rules = new PresetCatalogLoader().Load().Resize;
    /// <summary>
    /// Its 2:1 shape lets every cap below land on the same 1000×500 target.
    /// </summary>
    private static readonly PixelSize Source = new(2000, 1000);

    /// <summary>
    /// Each request halves the source: a width of 1000 from 2000, a height of 500 from 1000, a
    /// longest edge of 1000 from 2000, and 50 percent, so the scale is 0.5 each time.
    /// </summary>
    public static TheoryData<ResizeRequest> Caps => new()
    {
        ResizeRequest.Width(1000),
        ResizeRequest.Height(500),
        ResizeRequest.LongestEdge(1000),
        ResizeRequest.Percentage(50),
    };

    [Theory]
    [MemberData(nameof(Caps))]
    public void EachCapKeepsTheAspect(ResizeRequest request)
    {
        var plan = ResizePlanner.Instance.Plan(Source, request, Rules);

        Assert.False(plan.IsNoOp);
        Assert.Equal(new PixelSize(1000, 500), plan.Target);
        Assert.Equal(0.5, plan.Scale, 6);
        Assert.Null(plan.Crop);
    }

    /// <summary>
    /// Each request would grow the source: a width of 2400, a longest edge equal to the current
    /// 2000, 150 percent, or an exact size twice as large.
    /// </summary>
    public static TheoryData<ResizeRequest> Enlargements => new()
    {
        ResizeRequest.Width(2400),
        ResizeRequest.LongestEdge(2000),
        ResizeRequest.Percentage(150),
        ResizeRequest.ExactSize(4000, 2000),
    };

    [Theory]
    [MemberData(nameof(Enlargements))]
    public void NeverUpscales(ResizeRequest request)
    {
        var plan = ResizePlanner.Instance.Plan(Source, request, Rules);

        // Under the catalog's rules (upscale false) these plans leave the image at its own size.
        Assert.True(plan.IsNoOp);
        Assert.Equal(Source, plan.Target);
    }

    [Fact]
    public void ExactCropCoversTheBoxAndKeepsTheCentre()
    {
        // Covering 500×500 takes scale max(500/2000, 500/1000) = 0.5, so resampling gives 1000×500
        // and the centred crop starts at x = (1000 − 500) / 2 = 250. In source pixels that is x =
        // 250 / 0.5 = 500 with size 1000×1000.
        var plan = ResizePlanner.Instance.Plan(Source, ResizeRequest.ExactSize(500, 500), Rules);

        Assert.Equal(new PixelSize(500, 500), plan.Target);
        Assert.Equal(new PixelSize(1000, 500), plan.ResampleTarget);
        Assert.Equal(new PixelRect(250, 0, 500, 500), plan.Crop);
        Assert.Equal(new PixelRect(500, 0, 1000, 1000), ResizePlanner.KeptRegion(Source, plan));
    }

    [Fact]
    public void ExactCropLargerThanTheImageCropsToTheBoxShapeUnscaled()
    {
        // The box cannot be reached without enlarging, so the scale stays 1 and the 3000×3000 box
        // shape, 1:1, is cut from the source as a centred 1000×1000 crop starting at x = 500.
        var plan = ResizePlanner.Instance.Plan(Source, ResizeRequest.ExactSize(3000, 3000), Rules);

        Assert.False(plan.IsNoOp);
        Assert.Equal(new PixelSize(1000, 1000), plan.Target);
        Assert.Equal(Source, plan.ResampleTarget);
        Assert.Equal(new PixelRect(500, 0, 1000, 1000), ResizePlanner.KeptRegion(Source, plan));
    }
}
