/*
 * Turns a list of input strings into an asynchronous stream of source files, with a cancellation
 * token.
 */
using System.Collections.Generic;
using System.Threading;
using Norlalix.Core.Pipeline;

namespace Norlalix.Core.Batch;

public interface IImageSourceCollector
{
    IAsyncEnumerable<SourceFile> CollectAsync(IReadOnlyList<string> inputs, CancellationToken cancellationToken);
}
