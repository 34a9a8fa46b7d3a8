/*
 * Records finished work by bytes, pixels and duration, and gives a nullable remaining-time
 * estimate.
 */
using System;

namespace Norlalix.Core.Batch;

public interface IBatchProgressEstimator
{
    void Record(long inputBytes, long pixels, TimeSpan duration);

    TimeSpan? Estimate(long remainingBytes, long remainingPixels, int activeWorkers);
}
