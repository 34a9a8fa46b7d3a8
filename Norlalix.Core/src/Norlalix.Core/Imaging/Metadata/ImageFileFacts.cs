namespace Norlalix.Core.Imaging.Metadata;

using Norlalix.Core.Presets;

/// <summary>
///   The facts about an input image file as a whole. <see cref="Format" />,
///   <see cref="OrientedSize" />, <see cref="FrameCount" /> and
///   <see cref="HasAlphaChannel" /> are the subset <see cref="ToProbe" /> lifts
///   into an <see cref="ImageProbe" />; <see cref="MetadataBlocks" /> carries the
///   source's metadata blocks alongside <see cref="IccProfile" />.
/// </summary>
public sealed record ImageFileFacts {
   /// <summary>The input's container format.</summary>
   public required ImageFormat Format { get; init; }

   /// <summary>The stored, orientation-unbaked pixel dimensions.</summary>
   public PixelSize StoredSize { get; init; }

   /// <summary>The oriented canvas, swapping the axes when the orientation demands it.</summary>
   public PixelSize OrientedSize => ExifBlock.SwapsAxes(Orientation)
      ? new PixelSize(StoredSize.Height, StoredSize.Width)
      : StoredSize;

   /// <summary>1 for still inputs; the frame count otherwise.</summary>
   public int FrameCount { get; init; } = 1;

   /// <summary>Single-channel bit depth.</summary>
   public int BitsPerChannel { get; init; } = 8;

   /// <summary>Whether the image carries an alpha channel.</summary>
   public bool HasAlphaChannel { get; init; }

   /// <summary>Whether the image is grayscale rather than colour.</summary>
   public bool IsGrayscale { get; init; }

   /// <summary>Whether the image is a four-colour CMYK JPEG.</summary>
   public bool IsCmyk { get; init; }

   /// <summary>
   ///   The APP14 transform field (0 unknown, 1 YCbCr, 2 YCCK) when the
   ///   source carried an Adobe segment, <c>-1</c> when it didn't.
   /// </summary>
   public int AdobeColorTransform { get; init; } = -1;

   /// <summary>
   ///   Whether the source carried an Adobe APP14 segment, whose CMYK data
   ///   is stored inverted.
   /// </summary>
   public bool AdobeInvertedCmyk => AdobeColorTransform >= 0;

   /// <summary>EXIF orientation when surfaced; otherwise <see cref="ExifOrientation.Normal" />.</summary>
   public ExifOrientation Orientation { get; init; } = ExifOrientation.Normal;

   /// <summary>The input's raw <c>icc_profile</c> block bytes; empty when the source had none.</summary>
   public ReadOnlyMemory<byte> IccProfile { get; init; }

   /// <summary>
   ///   Every preserved metadata block, keyed by its block name.
   /// </summary>
   public IReadOnlyDictionary<string, ReadOnlyMemory<byte>> MetadataBlocks { get; init; }
      = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);

   /// <summary>Whether the source's EXIF declared GPS data.</summary>
   public bool HasGps { get; init; }

   /// <summary>Whether the source carried an embedded EXIF thumbnail.</summary>
   public bool HasExifThumbnail { get; init; }

   /// <summary>Whether the source was truncated.</summary>
   public bool IsTruncated { get; init; }

   /// <summary>
   ///   The names of the metadata present in the file: every key in
   ///   <see cref="MetadataBlocks" />, plus <c>"icc_profile"</c>, <c>"gps"</c>
   ///   and <c>"exif_thumbnail"</c> when present, and <c>"orientation"</c>
   ///   whenever <c>"exif"</c> is present. Compared case-insensitively.
   /// </summary>
   public IReadOnlySet<string> PresentBlocks {
      get {
         var set = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

         foreach (string key in this.MetadataBlocks.Keys)
            set.Add(key);

         if (!this.IccProfile.IsEmpty)
            set.Add("icc_profile");

         if (this.HasGps)
            set.Add("gps");

         if (this.HasExifThumbnail)
            set.Add("exif_thumbnail");

         if (set.Contains("exif"))
            set.Add("orientation");

         return set;
      }
   }

   /// <summary>Lifts the format, oriented size, frame count and alpha flag into an <see cref="ImageProbe" />.</summary>
   /// <returns>The probe view of these facts.</returns>
   public ImageProbe ToProbe()
      => new(this.Format, this.OrientedSize, this.FrameCount, this.HasAlphaChannel);
}
