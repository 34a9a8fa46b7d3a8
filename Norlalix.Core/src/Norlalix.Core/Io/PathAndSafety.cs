/*
 * Defines two output seams. One plans a destination path from the source, the job and the written
 * format. The other writes encoded bytes or copies the original, returning a long.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Io;

public interface IOutputPathPlanner
{
    string Plan(SourceFile source, BatchJob job, ImageFormat writtenFormat);
}

public interface IOutputWriter
{
    Task<long> WriteAsync(string path, ReadOnlyMemory<byte> bytes, CancellationToken cancellationToken);

    Task<long> CopyOriginalAsync(string sourcePath, string destinationPath, CancellationToken cancellationToken);
}
