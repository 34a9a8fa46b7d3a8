/*
 * Declares pipeline vocabulary: the compression kind, the output placement, the operation, a
 * choice between encoded, original or larger output, and the per-image processing contract.
 */
namespace Norlalix.Core.Pipeline;

public enum CompressionKind
{
    Preset = 0,
    CustomQuality = 1,
    TargetSize = 2,
    Lossless = 3,
}

public interface IImagePipeline
{
    Task<ImageJobResult> ProcessAsync(SourceFile source, BatchJob job, CancellationToken cancellationToken);
}

public enum OutputMode
{
    BatchFolder = 0,
    Folder = 1,
    InPlace = 2,
}

public enum NeverLargerDecision
{
    WriteEncoded = 0,
    KeepOriginal = 1,
    WriteLarger = 2,
}

public enum Operation
{
    Compress = 0,
    Convert = 1,
    Resize = 2,
}
