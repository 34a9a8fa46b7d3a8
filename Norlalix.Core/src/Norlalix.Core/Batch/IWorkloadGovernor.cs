/*
 * Contract for admitting work: a worker cap, an in-flight byte budget, an awaitable disposable
 * admission, and a per-image cost estimate.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Batch;

public interface IWorkloadGovernor
{
    int MaxDegreeOfParallelism { get; }

    long InFlightByteBudget { get; }

    ValueTask<IDisposable> AcquireAsync(long estimatedCostBytes, CancellationToken cancellationToken);

    long EstimateCost(long pixelCount, int bytesPerPixel, long fileBytes);
}
