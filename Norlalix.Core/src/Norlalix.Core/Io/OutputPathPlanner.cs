using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Io;

/// <summary>
/// The default <see cref="IOutputPathPlanner"/>: the output goes into the batch's stamped
/// folder, the user's folder or beside the original, named after the source's stem with the
/// job's suffix and the written format's extension.
/// </summary>
public sealed class OutputPathPlanner : IOutputPathPlanner
{
    /// <summary>The shared instance; the planner holds no state.</summary>
    public static OutputPathPlanner Instance { get; } = new();

    /// <inheritdoc />
    public string Plan(SourceFile source, BatchJob job, ImageFormat writtenFormat)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(source.Path);
        ArgumentNullException.ThrowIfNull(job);

        var destination = job.Destination;
        var folder = destination.Mode switch
        {
            OutputMode.InPlace => Path.GetDirectoryName(Path.GetFullPath(source.Path))
                ?? throw new ArgumentException($"'{source.Path}' has no containing folder.", nameof(source)),
            OutputMode.BatchFolder or OutputMode.Folder => Beneath(destination, source),
            _ => throw new ArgumentOutOfRangeException(nameof(job), destination.Mode, "Unknown output mode."),
        };

        // A file written in its own format, or whose format could not be told, keeps its own
        // extension, so that in place it replaces the original rather than landing beside it.
        var extension = writtenFormat == ImageFormat.Unknown || writtenFormat == ImageFormatInfo.FromExtension(source.Path)
            ? Path.GetExtension(source.Path)
            : ImageFormatInfo.Extension(writtenFormat);
        return Path.Combine(folder, Path.GetFileNameWithoutExtension(source.Path) + job.FileNameSuffix + extension);
    }

    /// <summary>
    /// The destination's folder, with the source's folders below the dropped one recreated
    /// beneath it when the structure is kept.
    /// </summary>
    private static string Beneath(OutputDestination destination, SourceFile source)
    {
        if (string.IsNullOrWhiteSpace(destination.FolderPath))
        {
            throw new ArgumentException($"An output mode of {destination.Mode} needs a folder.", nameof(destination));
        }

        var relativeFolder = Path.GetDirectoryName(source.RelativePath);
        return destination.KeepFolderStructure && !string.IsNullOrEmpty(relativeFolder) && !Path.IsPathRooted(relativeFolder)
            ? Path.Combine(destination.FolderPath, relativeFolder)
            : destination.FolderPath;
    }
}
