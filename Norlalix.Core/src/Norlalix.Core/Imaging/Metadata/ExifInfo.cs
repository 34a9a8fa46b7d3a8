namespace Norlalix.Core.Imaging.Metadata;

using Norlalix.Core.Presets;

/// <summary>
///   Facts surfaced by walking an Exif TIFF body, without copying it.
/// </summary>
public readonly record struct ExifInfo {
   /// <summary>True when the header declares byte order "II".</summary>
   public bool IsLittleEndian { get; init; }

   /// <summary>Offset of the main IFD inside the TIFF body.</summary>
   public int Ifd0Offset { get; init; }

   /// <summary>Offset of the IFD-1 link; <c>-1</c> when there is none.</summary>
   public int Ifd1Offset { get; init; }

   /// <summary>Effective EXIF orientation.</summary>
   public ExifOrientation Orientation { get; init; }

   /// <summary>Whether IFD0 carries the GPS sub-IFD pointer.</summary>
   public bool HasGps { get; init; }

   /// <summary>Whether IFD-1 carries an embedded JPEG thumbnail.</summary>
   public bool HasThumbnail { get; init; }

   /// <summary>Start of the embedded JPEG; <c>-1</c> unless <see cref="HasThumbnail" />.</summary>
   public int ThumbnailOffset { get; init; }

   /// <summary>Length of the embedded JPEG; <c>0</c> unless <see cref="HasThumbnail" />.</summary>
   public int ThumbnailLength { get; init; }

   /// <summary>Start of the embedded ICC profile; <c>-1</c> when there is none.</summary>
   public int IccProfileOffset { get; init; }

   /// <summary>Length of the profile; <c>0</c> unless <see cref="IccProfileOffset" /> is set.</summary>
   public int IccProfileLength { get; init; }

   /// <summary>IFD0 PhotometricInterpretation (tag 262).</summary>
   public int Photometric { get; init; }

   /// <summary>IFD0 BitsPerSample (tag 258).</summary>
   public int BitsPerSample { get; init; }

   /// <summary>IFD0 SamplesPerPixel (tag 277).</summary>
   public int SamplesPerPixel { get; init; }

   /// <summary>Number of extra samples declared in IFD0.</summary>
   public int ExtraSampleCount { get; init; }

   /// <summary>IFD0 ImageWidth (tag 256).</summary>
   public int Width { get; init; }

   /// <summary>IFD0 ImageLength (tag 257).</summary>
   public int Height { get; init; }

   /// <summary>The page count surfaced by the walk.</summary>
   public int PageCount { get; init; }

   /// <summary>Length of the body range referenced by the walked tags.</summary>
   public int ReferencedByteCount { get; init; }
}
