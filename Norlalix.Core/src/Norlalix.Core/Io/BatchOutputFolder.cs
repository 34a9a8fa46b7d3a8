using System.Globalization;
using System.Text.RegularExpressions;

namespace Norlalix.Core.Io;

/// <summary>
/// Names and resolves a batch's output folder (<c>docs/design-decisions.md</c> §4.1).
///
/// <para>
/// Every batch writes into a fresh timestamped folder: <c>Norlalix yyyy-MM-dd HH.mm.ss</c>. One operation, one folder —
/// Compress, Convert, Resize, Convert and Resize each stamp their own, so the outputs of separate operations are
/// never mixed. The time makes each folder distinct and sortable; on the rare same-second collision a numeric
/// suffix is appended.
/// </para>
///
/// <para>
/// The timestamp's colons become dots — a colon is illegal in a Windows path component.
/// </para>
///
/// <para>
/// <b>Anchored at one point only</b>: a single folder input writes into itself; a loose-only batch writes beside
/// those files when they share a parent; otherwise the first input's parent is the fallback. Resolved once per
/// batch so every file of one batch lands in the same newly stamped parent.
/// </para>
/// </summary>
public static class BatchOutputFolder
{
    /// <summary>The fixed timestamped prefix (capital C, as written in every name).</summary>
    public const string Prefix = "Norlalix";

    /// <summary>Retired sibling-of-folder-input shape (§4.2). Still recognized for deletion only.</summary>
    public const string LegacySiblingSuffix = "-norlalix";

    /// <summary>Bounds the same-second collision loop; reaching it means something else is wrong.</summary>
    private const int MaxCollisionAttempts = 1000;

    public static string Name(DateTime localTime) =>
        $"{Prefix} {localTime.ToString("yyyy-MM-dd HH.mm.ss", CultureInfo.InvariantCulture)}";

    /// <summary>
    /// Whether a name is Norlalix's, so enumerating a batch folder can leave it out rather than re-encode its own
    /// earlier output (§4.9).
    ///
    /// <para>
    /// Every shape Norlalix writes is excluded — the shipped batch folder, the earlier-build one, the collision
    /// variant, and the retired sibling. The two legacy shapes stay listed long after nothing writes them again,
    /// because a folder created then has to keep being skipped now (<c>docs/tradeoff-decisions.md</c> §26.7).
    /// </para>
    /// </summary>
    public static bool IsOutputFolderName(string? folderName)
    {
        if (string.IsNullOrEmpty(folderName))
        {
            return false;
        }

        return string.Equals(folderName, Prefix, StringComparison.OrdinalIgnoreCase)
            || OutputFolderName.IsMatch(folderName)
            || folderName.EndsWith(LegacySiblingSuffix, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The folder a batch's stamped output folder is written into: the selections' shared parent (a lone folder input counts as itself, so § 3.2.1's "each folder given on its own" lands one output inside each).</summary>
    public static string ParentFor(IReadOnlyList<string> inputs)
    {
        ArgumentNullException.ThrowIfNull(inputs);

        List<string> paths = inputs
            .Where(input => !string.IsNullOrWhiteSpace(input))
            .Select(input => Path.TrimEndingDirectorySeparator(Path.GetFullPath(input)))
            .ToList();
        if (paths.Count == 0)
        {
            throw new ArgumentException("A batch needs at least one input.", nameof(inputs));
        }
        if (paths.Count == 1 && Directory.Exists(paths[0]))
        {
            return paths[0];
        }
        if (paths.All(path => !Directory.Exists(path)))
        {
            List<string> loosePaths = paths
                .Select(path => Path.GetDirectoryName(path) ?? path)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            if (loosePaths.Count == 1)
            {
                return loosePaths[0];
            }
        }

        // paths.Count > 1 here: a lone input is handled above. The fallback must be a real location, never the
        // input's own string. The first input is the fallback -- its directory when it is a file, its parent when
        // it is a folder.
        return Path.GetDirectoryName(paths[0]) ?? paths[0];
    }

    /// <summary>
    /// The folder a batch writes into, resolved but not created: <c>Norlalix &lt;timestamp&gt;</c> inside the parent
    /// <see cref="ParentFor"/> picks for <paramref name="inputs"/> (§3.2.1).
    /// </summary>
    public static string Resolve(IReadOnlyList<string> inputs, DateTime localTime)
    {
        string parent = ParentFor(inputs);
        string name = Name(localTime);
        string candidate = Path.Combine(parent, name);
        if (!Exists(candidate))
        {
            return candidate;
        }

        // The same instant, so this only happens when a user runs two operations inside one second.
        for (int i = 2; i < MaxCollisionAttempts; i++)
        {
            string numbered = Path.Combine(parent, $"{name} ({i.ToString(CultureInfo.InvariantCulture)})");
            if (!Exists(numbered))
            {
                return numbered;
            }
        }

        throw new IOException($"There are already {MaxCollisionAttempts} folders called '{name}'.");
    }

    /// <summary><see cref="Resolve"/>, then create it.</summary>
    public static string Create(IReadOnlyList<string> inputs, DateTime localTime)
    {
        string folder = Resolve(inputs, localTime);
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>A file of the same name blocks the folder as much as a folder does.</summary>
    private static bool Exists(string path) =>
        Directory.Exists(path) || File.Exists(path);

    private static readonly Regex OutputFolderName = new(
        @"^Norlalix \d{4}-\d{2}-\d{2} \d{2}\.\d{2}\.\d{2}( \(\d+\))?$",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
        TimeSpan.FromSeconds(1));
}
