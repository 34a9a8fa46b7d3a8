using System;

namespace Norlalix.Core.Batch;

/// <summary>
/// When to ask whether a helpful result is worth keeping. Branches without a window: the
/// runner folds the counters through <see cref="BatchFinished"/> and raises its one-shot
/// event when the value comes back true.
///
/// Asking on the first success feels abrupt, so early finishes report through the batch
/// summary and a later one asks. Each job holds its own counters; the counters reset with
/// the write filter, so a newly turned-on filter earns the ask again after three good
/// batches rather than being asked the instant the setting changes.
/// </summary>
public static class ReviewPrompt
{
    /// <summary>Successful saving batches to wait through before the first ask.</summary>
    public const int AfterBatches = 3;

    /// <summary>
    /// Folds one finished batch into the counters. A cancelled batch still counts: the
    /// tester has finished with this setting either way, and not asking would leave a
    /// write filter running with nobody ever weighing it.
    /// </summary>
    public static (int SuccessfulBatches, bool Asked, bool ShouldPrompt) BatchFinished(
        int successfulBatches, bool asked, long savedBytes)
    {
        if (asked || savedBytes <= 0)
        {
            return (successfulBatches, asked, false);
        }
        var count = Math.Max(0, successfulBatches) + 1;
        return count >= AfterBatches ? (count, true, true) : (count, false, false);
    }
}
