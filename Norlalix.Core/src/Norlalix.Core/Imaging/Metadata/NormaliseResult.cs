namespace Norlalix.Core.Imaging.Metadata;

/// <summary>
///   The normaliser's per-image facts: the body bytes as they'll sit in the
///   segment, whether the rewriter actually flipped the orientation byte,
///   and how many bytes the embedded thumbnail cost.
/// </summary>
/// <param name="Block">The normalised body, as it sits in app1 after the segment header.</param>
/// <param name="OrientationRewritten">
///   True when the rewriter flipped at least one orientation byte.
/// </param>
/// <param name="ThumbnailBytesReclaimed">
///   Bytes freed by dropping the embedded thumbnail.
/// </param>
public readonly record struct NormaliseResult(
   ReadOnlyMemory<byte> Block,
   bool OrientationRewritten,
   int ThumbnailBytesReclaimed);
