using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// What the UI asked for.
/// </summary>
public sealed record EncodeRequest
{
    /// <summary>
    /// 0 to 100. How this number maps onto a codec is the encoder's business.
    /// </summary>
    public required double Quality { get; init; }

    public bool Lossless { get; init; }

    /// <summary>0 fastest to 9 smallest.</summary>
    public int Effort { get; init; }

    /// <summary>
    /// The chroma subsampling to encode with.
    /// </summary>
    public ChromaSubsampling ChromaSubsampling { get; init; }

    public required MetadataPolicy MetadataPolicy { get; init; }

    /// <summary>The unwrapped <c>formatSettings</c> object: <c>{ "progressive": true }</c> or <c>{ "filter": "paeth" }</c>.</summary>
    public object? FormatSettings { get; init; }
}
