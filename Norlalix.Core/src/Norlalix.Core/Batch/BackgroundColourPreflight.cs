using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Batch;

/// <summary>
/// The Settings "background colour" preflight: do any accepted sources carry transparency while
/// the effective target formats (requested, or Keep Original) cannot preserve alpha?
///
/// Probe-only: it reads the probe the collector attached to each file, and skips files that have
/// no probe (those are never a transparency warning).
/// </summary>
public static class BackgroundColourPreflight
{
    public static async Task<bool> NeedsBackgroundColourAsync(
        IImageSourceCollector collector,
        IReadOnlyList<string> inputs,
        ImageFormat? requested,
        ConvertRules rules,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(collector);
        ArgumentNullException.ThrowIfNull(inputs);
        ArgumentNullException.ThrowIfNull(rules);

        if (requested is { } explicitTarget && ImageFormatInfo.SupportsAlpha(explicitTarget, rules))
        {
            return false;
        }

        await foreach (var file in collector.CollectAsync(inputs, cancellationToken).ConfigureAwait(false))
        {
            if (file.Probe is not { HasAlphaChannel: true } probe)
            {
                continue;
            }

            var target = requested ?? KeepOriginalTarget(probe.Format, rules);
            if (!ImageFormatInfo.SupportsAlpha(target, rules))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>The Keep Original target for a source format, taken from the rules' mapping.</summary>
    public static ImageFormat KeepOriginalTarget(ImageFormat source, ConvertRules rules)
    {
        ArgumentNullException.ThrowIfNull(rules);
        var id = ImageFormatInfo.ToSpecId(source);
        if (id is not null
            && rules.KeepOriginalMapping is { } mapping
            && mapping.TryGetValue(id, out var mapped)
            && ImageFormatInfo.TryParseSpecId(mapped, out var format))
        {
            return format;
        }

        return source;
    }
}
