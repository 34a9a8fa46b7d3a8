/*
 * Admits work only when both a worker slot and room in a shared byte budget are free. AcquireAsync
 * first takes a semaphore slot, then reserves the cost under a lock, or queues a waiter and awaits
 * it when others are already queued or the budget is full. Disposing the returned lease returns
 * the cost, grants queued waiters from the head while they fit, and then frees the slot. The
 * reserved total and the queue are shared state and are changed only under _gate. A cost larger
 * than the whole budget is still admitted when nothing else is reserved.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Batch;

/// <summary>
/// Bounds a batch on two axes at once. The worker count keeps CPU busy; the byte budget
/// stops large images from being decoded faster than the rest of the pipeline can use.
/// </summary>
public sealed class WorkloadGovernor : IWorkloadGovernor, IDisposable
{
    /// <summary>A rough upper bound on decoded pixels plus resize and encode buffers.</summary>
    public const int WorkingSetMultiplier = 3;
    /// <summary>
    /// Create clamps its memory-derived budget between this floor and the 2 GiB ceiling below.
    /// </summary>
    public const long MinimumBudgetBytes = 256L * 1024 * 1024;
    public const long MaximumBudgetBytes = 2L * 1024 * 1024 * 1024;

    /// <summary>
    /// Caps concurrent leases at the worker count; a lease holds one slot from acquisition until it
    /// is disposed or acquisition fails.
    /// </summary>
    private readonly SemaphoreSlim _slots;
    /// <summary>
    /// FIFO queue of callers that hold a slot but are waiting for budget, so at most
    /// MaxDegreeOfParallelism entries are ever queued.
    /// </summary>
    private readonly Queue<Waiter> _waiting = new();
    private readonly object _gate = new();
    /// <summary>
    /// Sum of admitted costs.
    /// </summary>
    private long _reserved;

    public WorkloadGovernor(int maxDegreeOfParallelism, long inFlightByteBudget)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(maxDegreeOfParallelism);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(inFlightByteBudget);
        MaxDegreeOfParallelism = maxDegreeOfParallelism;
        InFlightByteBudget = inFlightByteBudget;
        _slots = new SemaphoreSlim(maxDegreeOfParallelism, maxDegreeOfParallelism);
    }

    /// <summary>Chooses workers from logical processors and a budget from available memory.</summary>
    public static WorkloadGovernor Create(bool avifOutput = false)
    {
        // Example: 8 logical processors with AVIF output gives 4 workers; 16 GiB available gives
        // an 8 GiB budget, clamped to 2 GiB; a non-positive reading falls back to the 256 MiB
        // floor.
        var logical = Math.Max(1, Environment.ProcessorCount);
        var workers = avifOutput ? Math.Max(1, logical / 2) : logical;
        var available = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
        var budget = available > 0 ? available / 2 : MinimumBudgetBytes;
        return new WorkloadGovernor(
            workers,
            Math.Clamp(budget, MinimumBudgetBytes, MaximumBudgetBytes));
    }

    public int MaxDegreeOfParallelism { get; }
    public long InFlightByteBudget { get; }

    /// <summary>The cost currently admitted. Diagnostic only.</summary>
    public long ReservedBytes
    {
        // The lock keeps the 64-bit read consistent with concurrent updates.
        get { lock (_gate) return _reserved; }
    }

    public async ValueTask<IDisposable> AcquireAsync(long estimatedCostBytes, CancellationToken cancellationToken)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(estimatedCostBytes);
        // A zero cost becomes 1, so every lease reserves something.
        var cost = Math.Max(1, estimatedCostBytes);
        await _slots.WaitAsync(cancellationToken).ConfigureAwait(false);
        Waiter? waiter = null;
        try
        {
            lock (_gate)
            {
                // The fast path runs only when nobody is queued, so a small request cannot
                // overtake an earlier, larger one.
                if (_waiting.Count == 0 && CanReserve(cost))
                {
                    _reserved += cost;
                    return new Lease(this, cost);
                }
                waiter = new Waiter(cost);
                _waiting.Enqueue(waiter);
            }

            await waiter.Task.WaitAsync(cancellationToken).ConfigureAwait(false);
            return new Lease(this, cost);
        }
        catch
        {
            // If Release granted this waiter just before cancellation, Abandon cannot cancel the
            // completed task, so the already-reserved cost is handed back here; otherwise the
            // abandoned flag makes Release skip it.
            if (waiter is not null)
            {
                waiter.Abandon();
                if (waiter.Task.IsCompletedSuccessfully)
                {
                    Release(cost);
                }
            }
            // Only the slot taken above is returned; a cancelled slot wait throws before the try
            // and holds nothing.
            _slots.Release();
            throw;
        }
    }

    /// <summary>Estimates an image's worker cost from dimensions and bytes per pixel.</summary>
    public long EstimateCost(long pixelCount, int bytesPerPixel, long fileBytes)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(pixelCount);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(bytesPerPixel);
        ArgumentOutOfRangeException.ThrowIfNegative(fileBytes);
        // Example: 12,000,000 pixels at 4 bytes each gives 144,000,000, plus twice a
        // 5,000,000-byte file, for 154,000,000 bytes.
        return pixelCount * bytesPerPixel * (long)WorkingSetMultiplier + fileBytes * 2;
    }

    public void Dispose() => _slots.Dispose();

    /// <summary>
    /// The empty-reservation case lets an oversized cost run alone instead of waiting forever.
    /// </summary>
    private bool CanReserve(long cost) => _reserved + cost <= InFlightByteBudget || _reserved == 0;

    private void Release(long cost)
    {
        List<Waiter>? granted = null;
        lock (_gate)
        {
            // Clamped at zero so the total never goes negative.
            _reserved = Math.Max(0, _reserved - cost);
            while (_waiting.Count > 0)
            {
                var next = _waiting.Peek();
                if (next.IsAbandoned)
                {
                    _waiting.Dequeue();
                    continue;
                }
                // Granting stops at the first waiter that does not fit, preserving queue order.
                if (!CanReserve(next.Cost))
                {
                    break;
                }
                _waiting.Dequeue();
                _reserved += next.Cost;
                (granted ??= []).Add(next);
            }
        }

        // Grants happen outside the lock; the completion source runs continuations asynchronously,
        // so woken callers do not run on this thread.
        if (granted is not null)
        {
            foreach (var waiter in granted)
            {
                waiter.Grant();
            }
        }
    }

    private sealed class Waiter
    {
        private readonly TaskCompletionSource _completion =
            new(TaskCreationOptions.RunContinuationsAsynchronously);
        /// <summary>
        /// 0 or 1; written outside the lock by a cancelled caller and read under it by Release,
        /// hence volatile access.
        /// </summary>
        private int _abandoned;

        public Waiter(long cost) => Cost = cost;
        internal long Cost { get; }
        internal Task Task => _completion.Task;
        internal bool IsAbandoned => Volatile.Read(ref _abandoned) == 1;

        internal void Grant() => _completion.TrySetResult();
        internal void Abandon()
        {
            Volatile.Write(ref _abandoned, 1);
            _completion.TrySetCanceled();
        }
    }

    private sealed class Lease : IDisposable
    {
        private WorkloadGovernor _governor;
        private long _cost;
        private int _disposed;

        public Lease(WorkloadGovernor governor, long cost)
        {
            _governor = governor;
            _cost = cost;
        }

        public void Dispose()
        {
            // A second Dispose is a no-op, so cost and slot are returned only once.
            if (Interlocked.Exchange(ref _disposed, 1) == 1)
            {
                return;
            }
            _governor.Release(_cost);
            _governor._slots.Release();
        }
    }
}
