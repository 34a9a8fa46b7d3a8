namespace Norlalix.Core.Pipeline;

/// <summary>
/// Where a batch's outputs go. A <see cref="OutputMode.Folder"/> destination needs its
/// folder, so the mode and the folder travel together here.
/// </summary>
public sealed record OutputDestination
{
    /// <summary>
    /// The destination a new job starts on.
    /// </summary>
    public static OutputDestination BatchFolder
    {
        get
        {
            return new OutputDestination { Mode = OutputMode.BatchFolder };
        }
    }

    /// <summary>Where outputs are written.</summary>
    public required OutputMode Mode { get; init; }

    /// <summary>The directory for <see cref="OutputMode.Folder"/>; ignored otherwise.</summary>
    public string FolderPath { get; init; } = string.Empty;

    /// <summary>
    /// Recreate source-relative layout beneath the output directory. Defaults to <c>true</c>.
    /// </summary>
    public bool KeepFolderStructure { get; init; } = true;
}
