namespace Norlalix.Core.Imaging;

/// <summary>Whether optional metadata is preserved or removed.</summary>
public enum MetadataPolicy
{
    /// <summary>Keep optional metadata where the codec can preserve it.</summary>
    KeepOptional,
    /// <summary>Remove optional metadata but keep colour-critical data.</summary>
    StripOptional,
}
