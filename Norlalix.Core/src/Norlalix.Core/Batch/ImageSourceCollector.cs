/*
 * Turns a list of dropped paths into an asynchronous stream of SourceFile items, skipping
 * duplicates, unknown extensions, empty files and anything that cannot be read. CollectAsync loops
 * over the inputs. For folders, EnumerateFiles walks the tree, using ShouldWalk to prune
 * directories. InspectAsync then reads at most the first 256 KiB of each candidate and parses the
 * header. Items are yielded one at a time as each file is inspected. Problems go to the optional
 * log instead of being thrown; only a null input list and cancellation escape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Imaging;
using Norlalix.Core.Imaging.Metadata;
using Norlalix.Core.Io;
using Norlalix.Core.Pipeline;

namespace Norlalix.Core.Batch;

/// <summary>
/// Walks dropped files and folders into work items, reading just enough of each file to
/// estimate its cost without loading the image.
/// </summary>
public sealed class ImageSourceCollector : IImageSourceCollector
{
    /// <summary>
    /// The header cap is 262,144 bytes. Files smaller than this are read in full.
    /// </summary>
    public const int HeaderByteCount = 256 * 1024;

    private readonly IDiagnosticLog? _log;

    public ImageSourceCollector(IDiagnosticLog? log = null) => _log = log;

    public async IAsyncEnumerable<SourceFile> CollectAsync(
        IReadOnlyList<string> inputs,
        [System.Runtime.CompilerServices.EnumeratorCancellation]
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(inputs);
        // Keys are full paths compared without case, so a file dropped directly and also found
        // inside a dropped folder is inspected only once.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        foreach (var input in inputs)
        {
            cancellationToken.ThrowIfCancellationRequested();
            if (string.IsNullOrWhiteSpace(input))
            {
                continue;
            }

            if (Directory.Exists(input))
            {
                var root = Path.GetFullPath(input);
                // Among several inputs, a dropped folder keeps its own name, so two folders' same-named files stay apart.
                var relativeTo = inputs.Count > 1 ? Path.GetDirectoryName(Path.TrimEndingDirectorySeparator(root)) ?? root : root;
                // Example: with two inputs, C:\a\Photos gives relativeTo C:\a, so a file shows as
                // Photos\x.jpg. With Photos as the only input it shows as x.jpg.
                foreach (var path in EnumerateFiles(root))
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    if (!seen.Add(path))
                    {
                        continue;
                    }
                    var item = await InspectAsync(path, relativeTo, cancellationToken).ConfigureAwait(false);
                    if (item is not null)
                    {
                        yield return item.Value;
                    }
                }
                // Skipping ahead here keeps a folder from also reaching the File.Exists branch.
                continue;
            }

            if (File.Exists(input))
            {
                var path = Path.GetFullPath(input);
                if (!seen.Add(path))
                {
                    continue;
                }
                // A null root makes the display path the bare file name.
                var item = await InspectAsync(path, root: null, cancellationToken).ConfigureAwait(false);
                if (item is not null)
                {
                    yield return item.Value;
                }
                continue;
            }

            // The input is neither a folder nor a file, so it is logged and skipped.
            _log?.Write(DiagnosticLevel.Warning, $"{Path.GetFileName(input)} is no longer there.");
        }
    }

    /// <summary>
    /// Rejects reparse points so links are not followed, the batch output folder so earlier results
    /// are not collected again, and any system or hidden folder.
    /// </summary>
    public static bool ShouldWalk(DirectoryInfo directory)
    {
        ArgumentNullException.ThrowIfNull(directory);
        if (directory.Attributes.HasFlag(FileAttributes.ReparsePoint)
            || BatchOutputFolder.IsOutputFolderName(directory.Name))
        {
            return false;
        }
        return !directory.Attributes.HasFlag(FileAttributes.System) &&
               !directory.Attributes.HasFlag(FileAttributes.Hidden);
    }

    private IEnumerable<string> EnumerateFiles(string root)
    {
        // An explicit stack replaces recursion. Because it pops last in, first out, the last
        // subfolder listed is walked first.
        var pending = new Stack<string>();
        pending.Push(root);
        while (pending.Count > 0)
        {
            var directory = pending.Pop();
            IEnumerable<string> children;
            try
            {
                // Subfolders are pushed before this folder's files are listed. If listing fails
                // partway, the subfolders already pushed are still walked and only this folder's
                // remaining entries are lost.
                foreach (var child in Directory.EnumerateDirectories(directory))
                {
                    if (ShouldWalk(new DirectoryInfo(child)))
                    {
                        pending.Push(child);
                    }
                }
                // The file list is built inside the try because C# does not allow yield return
                // inside a try block that has a catch clause.
                children = Directory.GetFiles(directory);
            }
            catch (IOException exception)
            {
                _log?.Write(DiagnosticLevel.Warning, "A folder in the batch could not be read and was skipped.", exception);
                continue;
            }
            catch (UnauthorizedAccessException exception)
            {
                _log?.Write(DiagnosticLevel.Warning, "A folder in the batch could not be read and was skipped.", exception);
                continue;
            }
            foreach (var child in children)
            {
                yield return child;
            }
        }
    }

    private async Task<SourceFile?> InspectAsync(string path, string? root, CancellationToken cancellationToken)
    {
        // Files with this suffix are skipped as partial outputs.
        if (path.EndsWith(".norlalix-part", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }
        // The extension check comes first so unsupported files are never opened.
        if (ImageFormatInfo.FromExtension(path) == Core.Presets.ImageFormat.Unknown)
        {
            return null;
        }

        try
        {
            var info = new FileInfo(path);
            // This covers a file that disappeared after enumeration or that is a link.
            if (!info.Exists || info.Attributes.HasFlag(FileAttributes.ReparsePoint))
            {
                return null;
            }
            if (info.Length == 0)
            {
                _log?.Write(DiagnosticLevel.Warning, $"{info.Name} is empty and was skipped.");
                return null;
            }

            // A 10,000-byte file gets a 10,000-byte buffer and a 5 MB file gets 262,144 bytes. The
            // minimum keeps the int cast in range.
            var header = new byte[(int)Math.Min(HeaderByteCount, info.Length)];
            await using (var data = new FileStream(path, FileMode.Open, FileAccess.Read,
                              FileShare.Read, Math.Min(header.Length, 64 * 1024),
                              FileOptions.Asynchronous | FileOptions.SequentialScan))
            {
                // If the file shrank since FileInfo was read, this returns fewer bytes without
                // throwing. The buffer is then trimmed so the parser never sees unread zeros.
                var read = await data.ReadAtLeastAsync(header, header.Length, throwOnEndOfStream: false,
                    cancellationToken).ConfigureAwait(false);
                if (read < header.Length)
                {
                    var trimmed = new byte[read];
                    Array.Copy(header, trimmed, read);
                    header = trimmed;
                }
            }

            // The format is decided from the file's contents, so a wrong extension still leads to
            // a skip.
            var facts = ImageFileReader.Read(header);
            if (facts.Format == Core.Presets.ImageFormat.Unknown)
            {
                _log?.Write(DiagnosticLevel.Information, $"{info.Name} is not an image file and was skipped.");
                return null;
            }

            var displayPath = root is null ? info.Name : Path.GetRelativePath(root, path);
            // Without positive dimensions the item is still returned, but it carries no probe.
            var probe = facts.OrientedSize.Width <= 0 || facts.OrientedSize.Height <= 0
                ? (ImageProbe?)null
                : facts.ToProbe();
            return new SourceFile(path, displayPath, info.Length, probe);
        }
        catch (IOException exception)
        {
            _log?.Write(DiagnosticLevel.Warning, $"{Path.GetFileName(path)} could not be read and was skipped.", exception);
            return null;
        }
        catch (UnauthorizedAccessException exception)
        {
            _log?.Write(DiagnosticLevel.Warning, $"{Path.GetFileName(path)} could not be read and was skipped.", exception);
            return null;
        }
    }
}
