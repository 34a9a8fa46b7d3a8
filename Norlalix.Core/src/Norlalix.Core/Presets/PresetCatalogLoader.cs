/*
 * Loads the preset catalog from the presets JSON, either the copy embedded in the assembly or
 * UTF-8 bytes passed in, and refuses any catalog that breaks a fixed set of rules. Parsing goes
 * through SerializerOptions with the chroma converter. Load(bytes) wraps parse failures and a null
 * result in InvalidOperationException, then runs Validate. Validate checks the version, the preset
 * ids and the default preset, then resize, metadata, colour, target-size, never-larger, reporting,
 * conformance and PNG rules in sequence, stopping at the first failure. The embedded catalog is
 * parsed and validated once, on first use, through a lazy static shared by every instance.
 */
using System.Buffers;
using System.Reflection;
using System.Text.Json;

namespace Norlalix.Core.Presets;

/// <summary>
/// Holds no instance state, so every instance reads the same embedded catalog.
/// </summary>
public sealed class PresetCatalogLoader : IPresetCatalogLoader
{
    /// <summary>
    /// Logical name the build gives the embedded presets JSON; LoadEmbedded looks the stream up by
    /// this exact string and names it in its error.
    /// </summary>
    public const string EmbeddedResourceName = "Norlalix.Core.Resources.presets.json";
    /// <summary>
    /// Exact number of conformance.failBuildWhen entries Validate accepts; both fewer and more are
    /// refused.
    /// </summary>
    public const int ExpectedFailBuildWhenCount = 10;

    /// <summary>
    /// Options used to deserialise spec/presets.json into the catalog model.
    /// </summary>
    public static JsonSerializerOptions SerializerOptions { get; } = CreateSerializerOptions();

    /// <summary>
    /// The first call parses and validates the embedded file, and later calls get the same catalog
    /// object. If that first load throws, Lazy keeps the exception and rethrows it on each later
    /// call.
    /// </summary>
    public PresetCatalog Load() => Embedded.Value;

    /// <summary>
    /// Unknown chroma strings, trailing commas and other parse faults come out of here as
    /// InvalidOperationException, with the JsonException kept as the inner exception.
    /// </summary>
    public PresetCatalog Load(ReadOnlySpan<byte> utf8Json)
    {
        PresetCatalog catalog;
        try
        {
            catalog = JsonSerializer.Deserialize<PresetCatalog>(utf8Json, SerializerOptions)!;
        }
        catch (JsonException ex)
        {
            throw new InvalidOperationException(
                "spec/presets.json does not match the model Norlalix.Core was built against. " +
                ex.Message,
                ex);
        }

        // A document that is just the JSON literal null deserialises to null without a
        // JsonException, so it needs its own check before Validate.
        if (catalog is null)
        {
            throw new InvalidOperationException("spec/presets.json deserialised to null.");
        }

        Validate(catalog);
        return catalog;
    }

    /// <summary>
    /// Being public and static, it can also check a catalog that did not come through Load. It
    /// returns nothing and reports the first broken rule as an InvalidOperationException built by
    /// Invalid.
    /// </summary>
    public static void Validate(PresetCatalog catalog)
    {
        ArgumentNullException.ThrowIfNull(catalog);

        // Only the MAJOR part is compared: for "1.4.2" major is 1, and any MINOR or PATCH passes
        // as long as that matches SupportedSpecMajorVersion.
        if (!TryParseMajor(catalog.Version, out var major))
        {
            throw Invalid("version", $"'{catalog.Version}' is not a MAJOR.MINOR.PATCH version.");
        }

        if (major != PresetCatalog.SupportedSpecMajorVersion)
        {
            throw Invalid(
                "version",
                $"this build understands specification {PresetCatalog.SupportedSpecMajorVersion}.x " +
                $"and the file is {catalog.Version}. A MAJOR change means encoder behaviour " +
                "changed, so the two cannot be reconciled at run time.");
        }

        // The empty-list check runs before the id and default-preset checks, so those always have
        // at least one preset to look at.
        if (catalog.Presets.Count == 0)
        {
            throw Invalid("presets", "the list is empty.");
        }

        // Ids are compared ignoring case, so "Web" and "web" count as duplicates.
        var ids = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var preset in catalog.Presets)
        {
            if (!ids.Add(preset.Id))
            {
                throw Invalid("presets", $"two presets share the id '{preset.Id}'.");
            }
        }

        // A null from ResolveDefaultPreset is reported against the defaultPreset key with its raw
        // value.
        if (catalog.ResolveDefaultPreset() is null)
        {
            throw Invalid("defaultPreset", $"'{catalog.DefaultPreset}' is not one of the presets.");
        }

        // At run time these throw rather than return an error: each one is a statement about the
        // product, and a product that proceeds with a false statement is not degraded, it is wrong.
        if (catalog.Resize.Upscale)
        {
            throw Invalid("resize.upscale", "Norlalix never upscales. This must be false.");
        }

        // The comparison is ordinal and case-sensitive, so "Resize-Before-Compress" is refused.
        if (!string.Equals(catalog.Resize.Order, "resize-before-compress", StringComparison.Ordinal))
        {
            throw Invalid(
                "resize.order",
                $"'{catalog.Resize.Order}' — the pipeline resizes before compressing, always.");
        }

        // Contains ignores case, so "ICC_Profile" satisfies this; extra entries in alwaysKeep are
        // allowed.
        RequireContains(
            catalog.Metadata.AlwaysKeep,
            "icc_profile",
            "metadata.alwaysKeep");
        RequireContains(
            catalog.Metadata.AlwaysKeep,
            "orientation",
            "metadata.alwaysKeep");

        // The property pattern also fails when OrientationTag is null, so a missing block is
        // refused the same way as a wrong value.
        if (catalog.Metadata.OrientationTag is not { NormaliseTo: 1 })
        {
            // The rotation lands in the pixels, so the tag must go to 1; anything else gives a
            // doubly-rotated image.
            throw Invalid(
                "metadata.orientationTag.normaliseTo",
                "the output's orientation tag must be 1, because the rotation is already in the pixels. " +
                "Anything else gives a doubly-rotated image.");
        }

        if (!catalog.ColorManagement.PreserveIccProfile)
        {
            throw Invalid(
                "colorManagement.preserveIccProfile",
                "zero lost colour profiles is a build gate. This must be true.");
        }

        // Zero or a negative iteration count is refused; no upper limit is checked here.
        if (catalog.TargetSize.MaxIterations <= 0)
        {
            throw Invalid("targetSize.maxIterations", "must be at least 1.");
        }

        // Only the presence of each key is checked; the bound values and any extra formats are not
        // examined.
        foreach (var format in new[] { "jpeg", "webp", "avif", "png" })
        {
            if (!catalog.TargetSize.Bounds.ContainsKey(format))
            {
                throw Invalid("targetSize.bounds", $"no bounds for '{format}'.");
            }
        }

        // Within this block, statusLabel is compared ordinally but scope ignores case, so
        // "Compression-Only" passes while "kept" fails. A null scope fails and is shown as
        // (absent).
        var neverLarger = catalog.Output.NeverLarger;
        if (!neverLarger.Enforce)
        {
            throw Invalid("output.neverLarger.enforce", "must be true.");
        }

        // The three products derived from this list must label the row the same way: 'Kept'.
        if (!string.Equals(neverLarger.StatusLabel, "Kept", StringComparison.Ordinal))
        {
            throw Invalid(
                "output.neverLarger.statusLabel",
                $"'{neverLarger.StatusLabel}' — the three products must label the row the same way.");
        }

        // 1.1.0 splits what 1.0.1 left as one promise: this rule applies to the compression that
        // ran, and a deliberately requested downsize or format change is separately 'requested'
        // (§9.1). These two keys are the machine-readable face of that split.
        if (!string.Equals(neverLarger.Scope, "compression-only", StringComparison.OrdinalIgnoreCase))
        {
            // Absent is not 'compression-only'.
            throw Invalid(
                "output.neverLarger.scope",
                $"'{neverLarger.Scope ?? "(absent)"}' — this build understands only " +
                $"'{s_compressionOnly}'.");
        }

        var exemptions = neverLarger.ExemptWhenRequested;
        // A count of 2 plus both names means the list is exactly resize and convert, in any order
        // and casing. ["resize", "resize"] fails on the missing convert, and a null list fails the
        // pattern.
        if (exemptions is not { Count: 2 } ||
            !Contains(exemptions, "resize") ||
            !Contains(exemptions, "convert"))
        {
            // Exactly two: an extra entry is an operation this build has never been taught to
            // exempt.
            throw Invalid(
                "output.neverLarger.exemptWhenRequested",
                "must be exactly 'resize' and 'convert'. An extra entry is an operation " +
                "this build has never been taught to exempt.");
        }

        var retry = neverLarger.RetryAtFloorFirst;
        // A missing block and an Attempts of 0 are refused; any larger count passes.
        if (retry is null || retry.Attempts < 1)
        {
            throw Invalid(
                "output.neverLarger.retryAtFloorFirst",
                "§9.1's single retry at the quality floor must be declared. " +
                "It is read from its own block, not derived from exemptWhenRequested: the retry is " +
                "'try harder before giving up' and the exemption is 'do not give up at all'.");
        }

        // Because of the null-conditional, a missing reporting block and a missing statuses list
        // both arrive here as null.
        var statuses = catalog.Output.Reporting?.Statuses;
        if (statuses is null)
        {
            // The row labels live in this table, so it must be present.
            throw Invalid("output.reporting.statuses", "absent. The row labels live there.");
        }

        // HasStatus compares ids ordinally, so each of these must appear in exactly this lowercase
        // form: "Kept" does not satisfy "kept". Extra statuses are allowed.
        foreach (var required in new[] { "saved", "kept", "over-target", "larger", "failed" })
        {
            if (!HasStatus(statuses, required))
            {
                throw Invalid(
                    "output.reporting.statuses",
                    required == "larger"
                        ? "no 'larger' status. A file predating specification 1.1.0 while claiming " +
                          "not to is the one case that ships the old behaviour silently."
                        : $"no '{required}' status.");
            }
        }

        var conformance = catalog.Conformance;
        if (conformance is null)
        {
            throw Invalid("conformance", "absent. There is no other definition of 'implements the spec'.");
        }

        if (conformance.PerImageFacts is null)
        {
            throw Invalid(
                "conformance.perImageFacts",
                "absent. Specification 1.1.0 split the manifest in two.");
        }

        if (conformance.Expectations is null)
        {
            throw Invalid(
                "conformance.expectations",
                "absent. Specification 1.1.0 split the manifest in two.");
        }

        // With ExpectedFailBuildWhenCount at 10, a list of 9 or 11 is refused, and a null list is
        // reported as having 0.
        var gates = conformance.FailBuildWhen;
        if (gates is null || gates.Count != ExpectedFailBuildWhenCount)
        {
            throw Invalid(
                "conformance.failBuildWhen",
                $"has {(gates is null ? 0 : gates.Count)} conditions and §11.4's table has {ExpectedFailBuildWhenCount}. " +
                "A runner built from a shorter list implements fewer gates and still reports green, " +
                "which is the one failure mode a gate must not have.");
        }

        // §11.4's threshold aggregate, read rather than left for a runner to recognise by name.
        var medianTarget = conformance.MedianReductionTarget;
        if (medianTarget is null)
        {
            throw Invalid(
                "conformance.medianReductionTarget",
                "absent. It is one of §11.4's two threshold aggregates and the scope's own 60% promise; " +
                "a build that cannot read it cannot report it either.");
        }

        // The check is on null, not on the value: a present 0 passes here.
        if (medianTarget.MinimumPercent is null)
        {
            throw Invalid(
                "conformance.medianReductionTarget.minimumPercent",
                "absent. A target with no threshold cannot be enforced or reported, and defaulting it " +
                "to zero would be a gate that passes everything.");
        }

        // Measured false is accepted with or without a date, and a whitespace-only measuredOn
        // counts as absent.
        if (medianTarget.Measured && string.IsNullOrWhiteSpace(medianTarget.MeasuredOn))
        {
            throw Invalid(
                "conformance.medianReductionTarget",
                "says measured: true with no measuredOn date. A release gate has to be traceable " +
                "to a measurement; 'a number without a machine is not a result' (docs/quality-gate.md).");
        }

        var reportedThroughput = conformance.ReportedThroughput;
        // A missing reportedThroughput block, or one with gates false, passes.
        if (reportedThroughput is { Gates: true })
        {
            throw Invalid(
                "conformance.reportedThroughput.gates",
                "is true. That block exists to hold figures that are reported per release and never " +
                "fail a build (§2.3, §11.4). A throughput target is a separate decision with its own " +
                "measurement, taken by the project lead and written as its own key — not by flipping " +
                "this flag.");
        }

        // An absent skipWhen is accepted; any wording other than the one this build implements
        // stops the app rather than being guessed at.
        if (retry?.SkipWhen is { Length: > 0 } skipWhen &&
            !string.Equals(skipWhen, NeverLargerRetryRules.FloorEncodeAlreadyMadeId, StringComparison.Ordinal))
        {
            throw Invalid(
                "output.neverLarger.retryAtFloorFirst.skipWhen",
                $"reads '{skipWhen}' and this build implements " +
                $"'{NeverLargerRetryRules.FloorEncodeAlreadyMadeId}' — ImagePipeline " +
                "gates the retry on TargetSizeResult.StoppedAtQualityFloor. §9.1 calls gating on " +
                "whether a budget was set non-conformant, so a wording this build has never seen " +
                "stops the app rather than being guessed at.");
        }

        // Lossy PNG is out of v1, so a file carrying these settings is asking for behaviour this
        // build cannot produce. Refuse at the load boundary, where a failure is reported in terms
        // of the file.
        foreach (var preset in catalog.Presets)
        {
            // A non-null value on any preset is refused, and the message names that preset by its
            // id.
            if (preset.Png.LossyIfLicensed is not null)
            {
                throw Invalid(
                    $"presets[{preset.Id}].png.lossyIfLicensed",
                    "is present. Lossy PNG is out of v1 (§10, Appendix B item 1, decided 4 October 2026): " +
                    "libimagequant is GPL v3, the licence is not being bought, and the key is null on all " +
                    "three presets. Nothing in this build can honour it — NativeCodecs.cs declares no " +
                    "import for norlalix_png_encode_lossy and BannedSymbols.txt bans the name — so a file " +
                    "that carries settings for it disagrees with the product.");
            }
        }
    }

    /// <summary>
    /// Lazy uses its default thread-safety mode, so concurrent first calls to Load() run
    /// LoadEmbedded only once.
    /// </summary>
    private static readonly Lazy<PresetCatalog> Embedded = new(LoadEmbedded);

    /// <summary>
    /// The only neverLarger scope this build understands.
    /// </summary>
    private const string s_compressionOnly = "compression-only";

    /// <summary>
    /// Reads the embedded resource into a pooled buffer and passes it to Load(bytes), so the
    /// embedded file goes through the same parse and Validate as bytes passed in directly.
    /// </summary>
    private static PresetCatalog LoadEmbedded()
    {
        var assembly = typeof(PresetCatalogLoader).Assembly;
        using var stream = assembly.GetManifestResourceStream(EmbeddedResourceName)
            ?? throw new InvalidOperationException(
                $"'{EmbeddedResourceName}' is not embedded in {assembly.GetName().Name}. " +
                "The Norlalix.Core build copies spec/presets.json to that logical name; " +
                "check the EmbeddedResource item in Norlalix.Core.csproj.");

        // The pool is here because the bytes are only a transit on the way to an already-typed
        // model.
        var length = (int)stream.Length;
        // Rent can return a larger array than asked for, so only the first length bytes are read
        // into and parsed.
        var rented = ArrayPool<byte>.Shared.Rent(length);
        try
        {
            // If the stream yields fewer than length bytes, ReadExactly throws instead of
            // returning a short read.
            stream.ReadExactly(rented, 0, length);
            // A fresh instance is enough because Load(bytes) uses only static state.
            return new PresetCatalogLoader().Load(rented.AsSpan(0, length));
        }
        finally
        {
            // Runs whether the read, the parse or Validate throws, so the rented array goes back
            // to the pool on every path.
            ArrayPool<byte>.Shared.Return(rented);
        }
    }

    /// <summary>
    /// Accepts only three dot-separated parts made of digits and returns the first in major.
    /// "1.1.0" gives 1, while "1.1", "v1.1.0", " 1.1.0" and "1.1.0-rc" fail because
    /// NumberStyles.None allows digits only.
    /// </summary>
    private static bool TryParseMajor(string? version, out int major)
    {
        // Assigned first because the early return for a blank version would otherwise leave it
        // unset; callers read major only on a true result.
        major = 0;
        if (string.IsNullOrWhiteSpace(version))
        {
            return false;
        }

        var parts = version.Split('.');
        return parts.Length == 3 &&
               int.TryParse(parts[0], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out major) &&
               int.TryParse(parts[1], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _) &&
               int.TryParse(parts[2], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out _);
    }

    /// <summary>
    /// Throws through Invalid, giving messages such as "spec/presets.json: metadata.alwaysKeep does
    /// not list 'orientation'."
    /// </summary>
    private static void RequireContains(IReadOnlyList<string> values, string expected, string field)
    {
        if (!Contains(values, expected))
        {
            throw Invalid(field, $"does not list '{expected}'.");
        }
    }

    /// <summary>
    /// Does a linear, case-insensitive scan; an empty list returns false.
    /// </summary>
    private static bool Contains(IReadOnlyList<string> values, string candidate)
    {
        for (var i = 0; i < values.Count; i++)
        {
            if (string.Equals(values[i], candidate, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Unlike Contains, this compares ids ordinally and case-sensitively.
    /// </summary>
    private static bool HasStatus(IReadOnlyList<ReportingStatus> statuses, string id)
    {
        for (var i = 0; i < statuses.Count; i++)
        {
            if (string.Equals(statuses[i].Id, id, StringComparison.Ordinal))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Puts the file name before the key path and reason, so Invalid("presets", "the list is
    /// empty.") gives "spec/presets.json: presets the list is empty."
    /// </summary>
    private static InvalidOperationException Invalid(string field, string reason) =>
        new($"spec/presets.json: {field} {reason}");

    /// <summary>
    /// Because key matching is case-sensitive and no naming policy is set, each JSON key must match
    /// the model's serialised name exactly. Comments are skipped, and a trailing comma becomes a
    /// JsonException that Load wraps.
    /// </summary>
    private static JsonSerializerOptions CreateSerializerOptions() => new()
    {
        // Strict naming; properties the model does not know are ignored rather than failing
        // the parse.
        PropertyNameCaseInsensitive = false,
        AllowTrailingCommas = false,
        ReadCommentHandling = JsonCommentHandling.Skip,
        Converters = { new Json.ChromaSubsamplingConverter() },
    };
}
