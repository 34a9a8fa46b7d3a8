using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// The default <see cref="ITargetSizeSearch"/>: a binary search on quality between the format's
/// floor and ceiling, in the bounds' steps, within the format's iteration cap. The largest
/// encode under the budget wins; one within the tolerance under the budget ends the search
/// early. When nothing fits, the encode at the floor is returned.
/// </summary>
/// <remarks>
/// An encoder that does not search, or a format whose bounds cannot be searched, gets one encode
/// with the template as it is.
/// </remarks>
public sealed class TargetSizeSearch : ITargetSizeSearch
{
    /// <summary>How many steps the range is cut into when the bounds name no step.</summary>
    private const int UnsteppedSteps = 100;

    /// <summary>The shared instance; the search holds no state.</summary>
    public static TargetSizeSearch Instance { get; } = new();

    /// <inheritdoc />
    public async Task<TargetSizeResult> SearchAsync(DecodedImage image, IImageEncoder encoder,
        EncodeRequest template, long budgetBytes, TargetSizeRules rules, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(image);
        ArgumentNullException.ThrowIfNull(encoder);
        ArgumentNullException.ThrowIfNull(template);
        ArgumentNullException.ThrowIfNull(rules);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(budgetBytes);

        var bounds = QualityScales.BoundsFor(encoder.Format, rules);
        if (!encoder.SupportsTargetSizeSearch || bounds is null || !QualityScales.IsSearchable(bounds))
        {
            var single = await encoder.EncodeAsync(image, template, cancellationToken).ConfigureAwait(false);
            return Result(single, budgetBytes, attempts: 1, atFloor: false);
        }

        var floor = bounds.Floor!.Value;
        var ceiling = bounds.Ceiling!.Value;
        var steps = bounds.Step is > 0d and var step
            ? (int)Math.Round(Math.Abs(ceiling - floor) / step, MidpointRounding.AwayFromZero)
            : UnsteppedSteps;
        if (floor == ceiling)
        {
            steps = 0;
        }

        // Index 0 is the floor and index `steps` the ceiling.
        double QualityAt(int index) =>
            index == 0 ? floor
            : index == steps ? ceiling
            : QualityScales.Quantise(floor + ((ceiling - floor) * index / steps), bounds);

        var cap = QualityScales.IterationCapFor(encoder.Format, rules);
        var closeEnough = budgetBytes - (long)(budgetBytes * rules.TolerancePercent / 100d);
        var low = 0;
        var high = steps;
        var attempts = 0;
        EncodedImage? best = null;
        var bestIndex = -1;
        EncodedImage? floorEncode = null;

        try
        {
            // While nothing fits, one attempt is held back for the floor.
            while (low <= high && attempts < cap - (best is null ? 1 : 0))
            {
                // The ceiling first, then the upper middle of what is left.
                var index = attempts == 0 ? high : low + ((high - low + 1) / 2);
                var candidate = await encoder.EncodeAsync(image, template with { Quality = QualityAt(index) }, cancellationToken)
                    .ConfigureAwait(false);
                attempts++;

                if (candidate.ByteLength > budgetBytes)
                {
                    if (index == 0)
                    {
                        floorEncode = candidate;
                    }
                    else
                    {
                        candidate.Dispose();
                    }

                    high = index - 1;
                    continue;
                }

                if (best is null || candidate.ByteLength >= best.ByteLength)
                {
                    best?.Dispose();
                    best = candidate;
                    bestIndex = index;
                }
                else
                {
                    candidate.Dispose();
                }

                if (best.ByteLength >= closeEnough)
                {
                    break;
                }

                low = index + 1;
            }

            if (best is not null)
            {
                floorEncode?.Dispose();
                floorEncode = null;
                var chosen = best;
                best = null;
                return Result(chosen, budgetBytes, attempts, atFloor: bestIndex == 0);
            }

            if (floorEncode is null)
            {
                floorEncode = await encoder.EncodeAsync(image, template with { Quality = floor }, cancellationToken)
                    .ConfigureAwait(false);
                attempts++;
            }

            var atFloor = floorEncode;
            floorEncode = null;
            return Result(atFloor, budgetBytes, attempts, atFloor: true);
        }
        catch
        {
            best?.Dispose();
            floorEncode?.Dispose();
            throw;
        }
    }

    private static TargetSizeResult Result(EncodedImage encoded, long budgetBytes, int attempts, bool atFloor) => new()
    {
        Encoded = encoded,
        FitsBudget = encoded.ByteLength <= budgetBytes,
        Attempts = attempts,
        BudgetBytes = budgetBytes,
        StoppedAtQualityFloor = atFloor,
    };
}
