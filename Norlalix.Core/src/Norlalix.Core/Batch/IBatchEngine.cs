/*
 * Declares the batch engine contract: running a job yields an asynchronous stream of batch events,
 * whose kinds are listed by the enum below.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using Norlalix.Core.Imaging;
using Norlalix.Core.Io;
using Norlalix.Core.Pipeline;

namespace Norlalix.Core.Batch;

public enum BatchEventKind
{
    Started,
    FileFinished,
    Progress,
    Finished,
}

public interface IBatchEngine
{
    IAsyncEnumerable<BatchEvent> RunAsync(BatchJob job, CancellationToken cancellationToken);
}
