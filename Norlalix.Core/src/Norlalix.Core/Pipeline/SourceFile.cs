using Norlalix.Core.Imaging;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// One file a batch will compress, with the relative path that lets output keep the folder structure.
/// </summary>
/// <param name="Path">Absolute path of the source file.</param>
/// <param name="RelativePath">
/// Path of the file relative to the directory the user dropped (to its parent when the batch has
/// several inputs), so the tree can be recreated.
/// </param>
/// <param name="ByteLength">
/// Length of the source file in bytes, captured from the directory walk for reports.
/// </param>
/// <param name="Probe">
/// The probe already taken while deciding that the file is an image, or <c>null</c> when none is
/// available.
/// </param>
public readonly record struct SourceFile(
    string Path,
    string RelativePath,
    long ByteLength,
    ImageProbe? Probe = null);
