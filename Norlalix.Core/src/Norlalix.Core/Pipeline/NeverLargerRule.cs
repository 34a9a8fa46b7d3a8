using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Pipeline;

/// <summary>
/// The never-larger-than-original rule as a pure decision.
///
/// <para>
/// <c>spec/presets.json</c>, §10: never write a file larger than the source unless the user explicitly asked for
/// more. The shipped preset catalog carries <c>neverLarger</c> with <c>scope=compression-only</c> and
/// <c>exemptWhenRequested=[resize, convert]</c>, and the <c>docs/test-plan.md</c> "No accidental enlargement"
/// section names two operations that are exempt:
/// </p>
///
/// <list type="bullet">
///   <item><description><b>Explicit resize-up</b> — a resize whose target is larger than the source. The user asked for a bigger image; a bigger file is the cost.</description></item>
///   <item><description><b>Format expansion</b> — converting down the efficiency ladder (PNG → JPG) or between incompatible scales (one that goes out of gamut or needs a background flatten). Smaller is the optimizer's preference, not the conversion's contract.</description></item>
/// </list>
///
/// <para>
/// Everything else keeps the original. When the clamp fires, the retry-at-floor variant from
/// <c>neverLarger.retryAtFloorFirst</c> is attempted first: a different floor can compress below the original
/// without changing what the user asked for.
/// </p>
///
/// <para>
/// No codec types here. The caller has already encoded the candidate; this only reasons about the two numbers and
/// what was requested. Keeping it separate is what lets the spec's "never write a file larger than the original"
/// be tested as a pure table and held invariant against every codec — JPEG q=82, the stuck-quality-search path,
/// PNG during a JPEG retry — rather than reasoned about per place that happens to encode.
/// </p>
/// </summary>
public static class NeverLargerRule
{
    /// <summary>The only <c>neverLarger.scope</c> the shipped catalog defines; the rule has no opinion on a scope it does not name.</summary>
    public const string CompressionOnlyScope = "compression-only";

    /// <summary><c>neverLarger.exemptWhenRequested</c> spelling for an explicit resize.</summary>
    public const string ResizeRequestId = "resize";

    /// <summary><c>neverLarger.exemptWhenRequested</c> spelling for a format conversion.</summary>
    public const string ConvertRequestId = "convert";

    /// <summary>
    /// The verdict for one encoded candidate against its source.
    ///
    /// <para>
    /// An empty <paramref name="encodedBytes"/> is a failed encode, not a smaller one — it is routed to
    /// <see cref="NeverLargerDecision.KeepOriginal"/> so a codec that declines the image surfaces as a kept original
    /// rather than a zero-byte file.
    /// </para>
    /// </summary>
    public static NeverLargerDecision Decide(long originalBytes, long encodedBytes, NeverLargerRequest request,
        NeverLargerRules? rules)
    {
        ArgumentOutOfRangeException.ThrowIfNegative(originalBytes);
        ArgumentOutOfRangeException.ThrowIfNegative(encodedBytes);

        if (encodedBytes == 0)
        {
            return NeverLargerDecision.KeepOriginal;
        }
        if (encodedBytes < originalBytes)
        {
            return NeverLargerDecision.WriteEncoded;
        }
        return IsExempt(request, rules) ? NeverLargerDecision.WriteLarger : NeverLargerDecision.KeepOriginal;
    }

    /// <summary>
    /// Whether a larger result is allowed as the user's own act — an explicit resize or a format conversion.
    ///
    /// <para>
    /// Scope and the request are both required. The shipped catalog's <c>documentedOutputRules</c> and
    /// <c>constraints.neverLargerEscapeWhenRequested</c> say the same thing in words; this is that statement.
    /// </para>
    /// </summary>
    public static bool IsExempt(NeverLargerRequest request, NeverLargerRules? rules)
    {
        if (rules is null || !string.Equals(rules.Scope, CompressionOnlyScope, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        IReadOnlyList<string> exemptions = rules.ExemptWhenRequested;
        if (exemptions is not { Count: > 0 })
        {
            return false;
        }

        return (request.ResizeRequested && Contains(exemptions, ResizeRequestId))
            || (request.FormatConversionRequested && Contains(exemptions, ConvertRequestId));
    }

    /// <summary>
    /// Whether <c>neverLarger.retryAtFloorFirst</c> applies to this request: an encoder-floor retry is worth
    /// attempting before a result is declared too large. Resize and format conversion only — a compression-only
    /// request that cannot reach budget stays at its floor per <c>invariants.qualityFloors</c>.
    /// </summary>
    public static bool AllowsFloorRetry(NeverLargerRequest request, NeverLargerRules? rules)
    {
        NeverLargerRetryRules? retry = rules?.RetryAtFloorFirst;
        if (retry is null || retry.Attempts < 1)
        {
            return false;
        }

        IReadOnlyList<string> triggers = retry.WhenRequested;
        return (request.ResizeRequested && Contains(triggers, ResizeRequestId))
            || (request.FormatConversionRequested && Contains(triggers, ConvertRequestId));
    }

    private static bool Contains(IReadOnlyList<string> values, string candidate)
    {
        for (int i = 0; i < values.Count; i++)
        {
            if (string.Equals(values[i], candidate, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}

/// <summary>
/// What the user asked for on one request, as the two flags <see cref="NeverLargerRule.IsExempt"/> reads.
///
/// <para>
/// The raw flag combination is three shapes out of four in use, so it goes behind a constructor rather than being
/// spelt at every call site. <see cref="CompressionOnly"/> is the shape the never-larger clamp applies to, and
/// naming it is what keeps that intent separate from "this caller has nothing to say yet".
/// </para>
/// </summary>
public readonly record struct NeverLargerRequest(bool ResizeRequested, bool FormatConversionRequested)
{
    /// <summary>The request that gets the stock never-larger clamp: nothing requested but size.</summary>
    public static NeverLargerRequest CompressionOnly => new(ResizeRequested: false, FormatConversionRequested: false);

    /// <summary>
    /// What one admitted image of one batch asked for.
    ///
    /// <para>
    /// A resize only counts when it changes the dimensions: the plan is what encode measures
    /// (<see cref="ResizePlan.IsNoOp"/>), and the per-output undo reports what was actually done. An identity
    /// request — the CLI's <c>--resize 5000x5000</c> against a 1000 px image is the live example — is therefore
    /// compression on both sides, and the operation-level enlargement notice's reason and each undone output agree on it.
    /// </para>
    /// </summary>
    public static NeverLargerRequest For(ResizeRequest resize, ResizePlan plan,
        Presets.ImageFormat? requestedFormat, Presets.ImageFormat sourceFormat)
    {
        bool isResize = resize.IsRequested && !plan.IsNoOp;
        bool convert = requestedFormat is Presets.ImageFormat format && format != sourceFormat;
        return new(isResize, convert);
    }

    /// <summary>
    /// A request that neither resizes nor changes format. This is the case the never-larger clamp applies to.
    /// </summary>
    public bool IsCompressionOnly => !ResizeRequested && !FormatConversionRequested;
}
