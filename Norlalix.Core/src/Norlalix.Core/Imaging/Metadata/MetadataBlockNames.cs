namespace Norlalix.Core.Imaging.Metadata;

/// <summary>
/// A preset's Metadata values name these blocks — keep, strip — without including them
/// in EncodeRequest. Surviving blocks travel on EncodeRequest.RawMetadataBlocks: the
/// registered byte surface, the container's declared capabilities to refuse a block the
/// format genuinely cannot carry, and the re-encode's wrapper rule to skip a block an
/// encode whose wrapper would contradict it cannot carry either — applied when the blocks
/// are extracted, so the request describes what the encoder writes rather than what was
/// merely dropped, and the local-preview line the tester reads in the Properties pane
/// agrees with the batch line that skipped something. Any block not named here is
/// metadata the decoder surfaced but that must never be persisted — photographic orientation, thumbnail streams — and is simply dropped.
/// </summary>
public static class MetadataBlockNames
{
    public const string IccProfile = "icc_profile";
    public const string Orientation = "orientation";
    public const string OrientationNormalised = "orientation_normalised";
    public const string Exif = "exif";
    public const string Iptc = "iptc";
    public const string Xmp = "xmp";
    public const string Gps = "gps";
    public const string JpegComments = "jpeg_comments";
    public const string ExifThumbnail = "exif_thumbnail";
}
