namespace Norlalix.Core.Io;

/// <summary>
/// Default <see cref="IOutputWriter"/>. Writes to a sibling temp file, flushes, then moves it over the target.
/// </summary>
public sealed class AtomicOutputWriter : IOutputWriter
{
    /// <summary>The extension of the temp file an output is written to before it is moved into place.</summary>
    public const string PartialExtension = ".norlalix-part";

    public static AtomicOutputWriter Instance { get; } = new();

    /// <remarks>
    /// A temp file rather than encoding straight to the target: a cancelled or failed encode must not overwrite an
    /// output the user already kept. Rename over <c>File.Replace</c> — <c>Replace</c> keeps the target's ACLs and
    /// ADS, which would leak the source's attributes onto the re-encoded output.
    /// </remarks>
    public async Task<long> WriteAsync(string path, ReadOnlyMemory<byte> bytes, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);
        if (bytes.IsEmpty)
        {
            // A zero-byte encode is a failed encode. Writing it out would destroy an output the user already kept.
            throw new InvalidOperationException(
                "Refusing to write an empty file. An encode that produced no bytes is a failure, not a result.");
        }

        string directory = EnsureDirectory(path);
        string temporary = Path.Combine(directory, Path.GetRandomFileName() + PartialExtension);

        try
        {
            FileStreamOptions write = new()
            {
                Mode = FileMode.CreateNew,
                Access = FileAccess.Write,
                Share = FileShare.None,
                Options = FileOptions.SequentialScan | FileOptions.Asynchronous,
                PreallocationSize = bytes.Length,
            };

            await using (FileStream stream = new(temporary, write))
            {
                // One write call. Callers expect WriteAsync returning to mean the whole payload is down, so the
                // chunking is internal and invisible from out here.
                await stream.WriteAsync(bytes, cancellationToken).ConfigureAwait(false);
                await stream.FlushAsync(cancellationToken).ConfigureAwait(false);
            }

            // Past this point the output is complete. Without the check, a cancel that arrived during the write
            // would still move the finished file in and the caller would record a job it had asked to stop as done.
            cancellationToken.ThrowIfCancellationRequested();

            File.Move(temporary, path, overwrite: true);
            return bytes.Length;
        }
        catch
        {
            TryDelete(temporary);
            throw;
        }
    }

    /// <summary>
    /// Streams <paramref name="sourcePath"/> verbatim to <paramref name="destinationPath"/>: no decode, no re-encode,
    /// no metadata changes, and therefore no quality loss ever — the original bytes are the best result an image
    /// can have (<c>docs/design-decisions.md</c> §3.5.1). This is the never-larger-rule "copy the original" outcome
    /// and the round guard's revert for an output no shot ever beat; because the output file did not exist yet, the
    /// copy is exactly the original's metadata preserved (§3.5.2 rule 5). Same-path is a no-op.
    /// </summary>
    public async Task<long> CopyOriginalAsync(string sourcePath, string destinationPath, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(sourcePath);
        ArgumentException.ThrowIfNullOrWhiteSpace(destinationPath);

        FileInfo source = new(sourcePath);
        if (!source.Exists)
        {
            throw new FileNotFoundException("The source file has gone.", sourcePath);
        }
        if (PathsMatch(source.FullName, destinationPath))
        {
            return source.Length;
        }

        string directory = EnsureDirectory(destinationPath);
        string temporary = Path.Combine(directory, Path.GetRandomFileName() + PartialExtension);

        try
        {
            FileStreamOptions read = new()
            {
                Mode = FileMode.Open,
                Access = FileAccess.Read,
                Share = FileShare.Read,
                Options = FileOptions.SequentialScan | FileOptions.Asynchronous,
            };
            FileStreamOptions write = new()
            {
                Mode = FileMode.CreateNew,
                Access = FileAccess.Write,
                Share = FileShare.None,
                Options = FileOptions.SequentialScan | FileOptions.Asynchronous,
                PreallocationSize = source.Length,
            };

            await using (FileStream input = new(source.FullName, read))
            await using (FileStream output = new(temporary, write))
            {
                await input.CopyToAsync(output, cancellationToken).ConfigureAwait(false);
                await output.FlushAsync(cancellationToken).ConfigureAwait(false);
            }

            // See WriteAsync: an input whose token was cancelled mid-copy must not still complete, even though
            // the copy itself ran to its end.
            cancellationToken.ThrowIfCancellationRequested();

            File.Move(temporary, destinationPath, overwrite: true);
            return source.Length;
        }
        catch
        {
            TryDelete(temporary);
            throw;
        }
    }

    private static string EnsureDirectory(string path)
    {
        string? directory = Path.GetDirectoryName(Path.GetFullPath(path));
        if (string.IsNullOrEmpty(directory))
        {
            throw new IOException($"'{path}' has no containing folder.");
        }

        Directory.CreateDirectory(directory);
        return directory;
    }

    private static bool PathsMatch(string a, string b)
    {
        try
        {
            return string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
        }
        catch (ArgumentException)
        {
            return false;
        }
    }

    private static void TryDelete(string path)
    {
        try
        {
            File.Delete(path);
        }
        catch (IOException)
        {
            // Leaving a stray temp file is acceptable; it also keeps an AV scanner's lock from masking the original
            // error being rethrown by the caller.
        }
        catch (UnauthorizedAccessException)
        {
            // See IOException.
        }
    }
}
