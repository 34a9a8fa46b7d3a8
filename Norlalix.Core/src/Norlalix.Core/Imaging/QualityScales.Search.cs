using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

public static partial class QualityScales
{
    /// <summary>
    /// Whether a quality search can run inside the bounds: it needs both a
    /// floor and a ceiling. PNG's entry has neither.
    /// </summary>
    public static bool IsSearchable(TargetSizeBounds bounds) =>
        bounds is { Floor: not null, Ceiling: not null };
}
