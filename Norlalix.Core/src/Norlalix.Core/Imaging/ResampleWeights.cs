/*
 * Precomputes per-axis filter taps for a separable resize. Build maps each output pixel's centre
 * into source coordinates and collects the source pixels within the kernel's support. It weights
 * them with Lanczos-3 or Catmull-Rom and normalises each set to sum to 1. Weights is flat, with
 * MaxCount slots per output pixel, of which Starts and Counts mark the used ones.
 */
namespace Norlalix.Core.Imaging;

/// <summary>
/// Separable contribution weights for one axis: for each output pixel, the
/// first source tap, the number of taps, and their normalised weights.
/// </summary>
internal sealed class ResampleWeights
{
    private ResampleWeights(int[] starts, int[] counts, int maxCount, float[] weights)
    {
        Starts = starts;
        Counts = counts;
        MaxCount = maxCount;
        Weights = weights;
    }

    public int[] Starts { get; }
    public int[] Counts { get; }

    /// <summary>The row length of <see cref="Weights"/>.</summary>
    public int MaxCount { get; }

    public float[] Weights { get; }

    public static ResampleWeights Build(int sourceLength, int targetLength, ResampleFilter filter)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(sourceLength);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(targetLength);

        // Any filter other than Lanczos3 uses Catmull-Rom, whose radius is 2.
        var radius = filter == ResampleFilter.Lanczos3 ? 3d : 2d;
        var ratio = (double)sourceLength / targetLength;

        // A downscale widens the kernel so every source pixel contributes.
        var stretch = Math.Max(1d, ratio);
        var support = radius * stretch;
        // Example: 1000 to 250 with Catmull-Rom gives ratio 4, stretch 4 and support 8, so
        // maxCount is ceil(16)+1 = 17. Upscaling 100 to 200 gives stretch 1, support 2 and
        // maxCount 5.
        var maxCount = Math.Min(sourceLength, (int)Math.Ceiling(support * 2) + 1);

        var starts = new int[targetLength];
        var counts = new int[targetLength];
        var weights = new float[targetLength * maxCount];
        for (var output = 0; output < targetLength; output++)
        {
            // Maps the output pixel's centre to source coordinates: output 0 at ratio 4 gives
            // 0.5*4-0.5 = 1.5.
            var centre = ((output + 0.5d) * ratio) - 0.5d;
            var first = Math.Max(0, (int)Math.Floor(centre - support + 1));
            // Taps are clipped at the image edges. Continuing the example: first = max(0,
            // floor(-5.5)) = 0 and last = ceil(8.5) = 9, giving 10 taps, which normalisation then
            // rescales to sum to 1.
            var last = Math.Min(sourceLength - 1, (int)Math.Ceiling(centre + support - 1));
            // Keeps the tap count within the row length of Weights.
            var count = Math.Min(maxCount, last - first + 1);

            var sum = 0d;
            for (var tap = 0; tap < count; tap++)
            {
                // Dividing by stretch maps source distance back to kernel units, widening the
                // filter on downscales.
                var weight = Kernel((first + tap - centre) / stretch, filter);
                weights[(output * maxCount) + tap] = (float)weight;
                sum += weight;
            }

            // A zero sum is left unnormalised rather than divided by.
            if (sum != 0d)
            {
                for (var tap = 0; tap < count; tap++)
                {
                    weights[(output * maxCount) + tap] = (float)(weights[(output * maxCount) + tap] / sum);
                }
            }

            starts[output] = first;
            counts[output] = count;
        }

        return new ResampleWeights(starts, counts, maxCount, weights);
    }

    private static double Kernel(double x, ResampleFilter filter)
    {
        x = Math.Abs(x);
        if (filter == ResampleFilter.Lanczos3)
        {
            // Near zero, the sinc product would be 0/0; its limit there is 1. Distances of 3 or
            // more give 0.
            return x < 1e-9 ? 1d : x < 3d ? 3d * Math.Sin(Math.PI * x) * Math.Sin(Math.PI * x / 3d) / (Math.PI * Math.PI * x * x) : 0d;
        }

        // Catmull-Rom: the cubic with B = 0, C = 0.5.
        return x < 1d ? (1.5d * x * x * x) - (2.5d * x * x) + 1d
            : x < 2d ? (-0.5d * x * x * x) + (2.5d * x * x) - (4d * x) + 2d
            : 0d;
    }
}
