/*
 * Keeps exponentially smoothed seconds-per-pixel and seconds-per-byte rates from finished items
 * and turns them into a remaining-time estimate. Record and Estimate share that state under one
 * lock. Estimate refuses until enough samples exist, takes the larger projection and divides it by
 * the worker count.
 */
namespace Norlalix.Core.Batch;

/// <summary>Smooths batch ETA with pixel/byte throughput and live worker count.</summary>
public sealed class BatchProgressEstimator : IBatchProgressEstimator
{
    public const int MinimumSamples = 4;
    public const double SmoothingFactor = 0.2;

    private readonly object _gate = new();
    private double _secondsPerPixel;
    private double _secondsPerByte;
    private int _samples;

    public int Samples
    {
        get
        {
            lock (_gate)
            {
                return _samples;
            }
        }
    }

    public void Record(long inputBytes, long pixels, TimeSpan duration)
    {
        double seconds = duration.TotalSeconds;
        // Zero, negative, NaN or infinite durations are dropped and not counted as samples.
        if (seconds <= 0 || !double.IsFinite(seconds))
        {
            return;
        }

        lock (_gate)
        {
            // A sample counts even when both sizes are zero, so rates can stay unset.
            _samples++;
            if (pixels > 0)
            {
                Blend(ref _secondsPerPixel, seconds / pixels);
            }

            if (inputBytes > 0)
            {
                Blend(ref _secondsPerByte, seconds / inputBytes);
            }
        }
    }

    public TimeSpan? Estimate(long remainingBytes, long remainingPixels, int activeWorkers)
    {
        lock (_gate)
        {
            if (_samples < MinimumSamples)
            {
                return null;
            }

            double pixelSeconds = _secondsPerPixel > 0 && remainingPixels > 0
                ? _secondsPerPixel * remainingPixels
                : 0;
            double byteSeconds = _secondsPerByte > 0 && remainingBytes > 0
                ? _secondsPerByte * remainingBytes
                : 0;
            // The slower projection wins, e.g. 5 s by pixels against 8 s by bytes gives 8 s.
            double seconds = Math.Max(pixelSeconds, byteSeconds);
            if (seconds <= 0 || !double.IsFinite(seconds))
            {
                return null;
            }

            // For example, 40 s over 4 workers gives 10 s; zero or negative counts act as one.
            double wallSeconds = seconds / Math.Max(1, activeWorkers);
            // Estimates longer than one day yield null.
            return wallSeconds > TimeSpan.MaxValue.TotalSeconds || wallSeconds > 86_400
                ? null
                : TimeSpan.FromSeconds(wallSeconds);
        }
    }

    private static void Blend(ref double current, double sample)
    {
        // An unset rate takes the first sample as is; later ones blend, e.g. 10 and 20 give 12.
        current = current <= 0
            ? sample
            : current * (1 - SmoothingFactor) + sample * SmoothingFactor;
    }
}
