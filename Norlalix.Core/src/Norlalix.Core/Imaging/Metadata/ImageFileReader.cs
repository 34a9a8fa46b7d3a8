/*
 * Identifies an image's container format from its first bytes, then walks that format's structure
 * to fill an ImageFileFacts with pixel size, frame count, bit depth, alpha, gray/CMYK hints,
 * orientation, ICC profile and raw metadata payloads. Read is the entry point: TrySniffFormat
 * picks the format, then exactly one per-format reader walks segments, chunks, boxes or blocks. No
 * reader decodes pixel data, and each one stops quietly on a length that runs past the buffer.
 * Every reader builds its own local state, so the class holds no mutable shared state; ISOBMFF
 * recursion passes one IsoBaseMediaState object down instead. Payloads in the result are mostly
 * slices of the caller's buffer rather than copies, so that buffer must outlive the facts.
 */
using System.Buffers.Binary;
using System.IO.Compression;
using System.Text;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging.Metadata;

public static class ImageFileReader
{
    public const int SniffByteCount = 32;

    /// <summary>
    /// Compared byte for byte against the first eight bytes of the input; never modified.
    /// </summary>
    private static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

    /// <summary>
    /// Checks the fixed signatures in a fixed order and returns on the first match, so the more
    /// specific multi-byte JPEG and PNG checks run before the two-byte BMP check. A buffer too
    /// short for a test simply fails that test, so an empty span returns false with Unknown.
    /// </summary>
    public static bool TrySniffFormat(ReadOnlySpan<byte> bytes, out ImageFormat format)
    {
        format = ImageFormat.Unknown;

        // JPEG: SOI (FF D8) followed by any marker that may introduce metadata.
        if (bytes.Length >= 3 &&
            bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF)
        {
            format = ImageFormat.Jpeg;
            return true;
        }

        // PNG: the fixed 8-byte signature.
        if (bytes.Length >= 8 && bytes[..8].SequenceEqual(PngSignature))
        {
            format = ImageFormat.Png;
            return true;
        }

        // WebP: RIFF container carrying the WEBP fourCC at offset 8.
        if (bytes.Length >= 12 &&
            Ascii(bytes[..4]) == "RIFF" &&
            Ascii(bytes[8..12]) == "WEBP")
        {
            format = ImageFormat.Webp;
            return true;
        }

        // GIF: GIF87a / GIF89a.
        if (bytes.Length >= 6 &&
            (Ascii(bytes[..6]) == "GIF87a" || Ascii(bytes[..6]) == "GIF89a"))
        {
            format = ImageFormat.Gif;
            return true;
        }

        // BMP: the BM signature.
        if (bytes.Length >= 2 && bytes[0] == 'B' && bytes[1] == 'M')
        {
            format = ImageFormat.Bmp;
            return true;
        }

        // TIFF: little-endian II*\0 or big-endian MM\0*.
        if (bytes.Length >= 4 &&
            ((bytes[0] == 0x49 && bytes[1] == 0x49 && bytes[2] == 0x2A && bytes[3] == 0x00) ||
             (bytes[0] == 0x4D && bytes[1] == 0x4D && bytes[2] == 0x00 && bytes[3] == 0x2A)))
        {
            format = ImageFormat.Tiff;
            return true;
        }

        // AVIF / HEIC share the ISOBMFF ftyp box; the major brand picks the codec.
        if (bytes.Length >= 12 && Ascii(bytes[4..8]) == "ftyp")
        {
            // The ISOBMFF layout puts a 4-byte box size first, then "ftyp", then the 4-byte major
            // brand at offset 8, which is the value switched on here. A brand outside both lists
            // falls through and the sniff fails.
            switch (Ascii(bytes[8..12]))
            {
                case "avif": case "avis": case "av01":
                    format = ImageFormat.Avif;
                    return true;
                case "heic": case "heix": case "heim": case "heis":
                case "hevc": case "hevx": case "hevm": case "hevs":
                case "mif1": case "msf1": case "miaf":
                    format = ImageFormat.Heic;
                    return true;
            }
        }

        // Reached when no signature matched; format is still Unknown from the first assignment.
        return false;
    }

    /// <summary>
    /// Dispatches to the format reader only after a successful sniff, so each reader can assume its
    /// signature is present and start its walk just past it.
    /// </summary>
    public static ImageFileFacts Read(ReadOnlyMemory<byte> bytes)
    {
        if (!TrySniffFormat(bytes.Span, out var format))
        {
            // Twelve bytes is the longest prefix any signature test needs, so a shorter unknown
            // input is reported as possibly cut off rather than simply unrecognised.
            return new ImageFileFacts { Format = ImageFormat.Unknown, IsTruncated = bytes.Length < 12 };
        }

        // AVIF and HEIC share one reader because both are ISOBMFF; the sniffed format is passed in
        // so the reader can keep it when ftyp brands give no better answer.
        return format switch
        {
            ImageFormat.Jpeg => ReadJpeg(bytes),
            ImageFormat.Png => ReadPng(bytes),
            ImageFormat.Webp => ReadWebp(bytes),
            ImageFormat.Avif or ImageFormat.Heic => ReadIsoBaseMedia(bytes, format),
            ImageFormat.Gif => ReadGif(bytes),
            ImageFormat.Bmp => ReadBmp(bytes),
            ImageFormat.Tiff => ReadTiff(bytes),
            _ => new ImageFileFacts { Format = format },
        };
    }

    // ------------------------------------------------------------------
    // JPEG — segment walk: SOFn geometry, EXIF/XMP APP1 payloads, the ICC
    // profile reassembled from its APP2 chunks, and the Adobe APP14 transform.
    // Entropy-coded data after SOS is never scanned.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadJpeg(ReadOnlyMemory<byte> file)
    {
        // Collects payloads by key in blocks; the ICC chunks and COM comments are gathered first
        // and joined only after the walk, because they may be split across many segments.
        var span = file.Span;
        var blocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        // Each APP2 chunk is kept with its sequence byte so chunks that arrive out of order can be
        // sorted before joining.
        var iccChunks = new List<(int Sequence, ReadOnlyMemory<byte> Payload)>();
        var comments = new List<ReadOnlyMemory<byte>>();

        // Defaults apply when no frame header is seen: size 0×0, 8 bits, zero components, and -1
        // meaning no Adobe segment.
        int height = 0, width = 0, bits = 8, components = 0, adobeTransform = -1;
        // Stays true unless the walk reaches EOI or SOS; running off the end or hitting a bad
        // length leaves it set.
        var truncated = true;
        // Starts after the two SOI bytes that the sniff already checked.
        var cursor = 2;

        // Each pass needs at least the two marker bytes.
        while (cursor + 2 <= span.Length)
        {
            // Any byte that is not a marker prefix is stepped over one at a time until the next
            // 0xFF.
            if (span[cursor] != 0xFF) { cursor++; continue; }
            var marker = span[cursor + 1];
            // A doubled 0xFF is fill; advance by one so the second 0xFF is read as the prefix on
            // the next pass.
            if (marker == 0xFF) { cursor++; continue; }
            // These markers carry no length field, so only the two marker bytes are skipped.
            if (marker == 0x01 || (marker >= 0xD0 && marker <= 0xD8)) { cursor += 2; continue; }
            if (marker == 0xD9) { truncated = false; break; }           // EOI
            // Stopping at SOS means the entropy-coded scan and any later segments are never read,
            // so metadata placed after the first scan is not found.
            if (marker == 0xDA) { truncated = false; break; }           // SOS: scan data follows

            // The 16-bit length field needs two more bytes after the marker.
            if (cursor + 4 > span.Length) { break; }
            var segmentLength = BinaryPrimitives.ReadUInt16BigEndian(span[(cursor + 2)..]);
            // The length counts its own two bytes, so values below 2 are invalid and end the walk,
            // as does a segment that would run past the buffer.
            if (segmentLength < 2 || cursor + 2 + segmentLength > span.Length) { break; }

            var payloadOffset = cursor + 4;
            // For example a stored length of 16 gives a 14-byte payload starting at cursor + 4.
            var payloadLength = segmentLength - 2;
            // A slice of the caller's memory, not a copy, so blocks stored below point into the
            // original file.
            var payload = file.Slice(payloadOffset, payloadLength);
            var inner = payload.Span;

            switch (marker)
            {
                // DHT, JPG and DAC share this marker range but are not frame headers, so they are
                // excluded. If several frame headers appear, the last one's values win.
                case >= 0xC0 and <= 0xCF when marker is not (0xC4 or 0xC8 or 0xCC): // SOFn frame headers
                    if (payloadLength >= 6)
                    {
                        // Frame header order: sample precision, 16-bit height, 16-bit width, then
                        // component count.
                        bits = inner[0];
                        height = BinaryPrimitives.ReadUInt16BigEndian(inner[1..]);
                        width = BinaryPrimitives.ReadUInt16BigEndian(inner[3..]);
                        components = inner[5];
                    }
                    break;

                case 0xE1: // APP1 — EXIF or XMP
                    if (StartsWith(inner, "Exif\0\0"u8))
                    {
                        // Drops the 6-byte identifier so the block starts at the TIFF header the
                        // EXIF reader expects.
                        blocks["exif"] = payload[6..];
                    }
                    else if (StartsWith(inner, "http://ns.adobe.com/xap/1.0/\0"u8))
                    {
                        // Skips the 29-byte namespace prefix, leaving only the XMP packet.
                        blocks["xmp"] = payload[29..];
                    }
                    break;

                case 0xE2: // APP2 — ICC_PROFILE chunk
                    if (StartsWith(inner, "ICC_PROFILE\0"u8) && payloadLength >= 14)
                    {
                        // Byte 12 is the chunk's sequence number; byte 13 is skipped and the
                        // profile data begins at 14, after the 12-byte identifier and those two
                        // bytes.
                        iccChunks.Add((inner[12], payload[14..]));
                    }
                    break;

                case 0xED: // APP13 — IPTC in an 8BIM resource
                    if (StartsWith(inner, "Photoshop 3.0\0"u8))
                    {
                        // Skips the 14-byte identifier; a later APP13 replaces an earlier one.
                        blocks["iptc"] = payload[14..];
                    }
                    break;

                case 0xEE: // APP14 — Adobe transform flag disambiguates YCCK vs CMYK.
                    if (StartsWith(inner, "Adobe"u8) && payloadLength >= 12)
                    {
                        // The byte at offset 11 of the Adobe payload is the transform value.
                        adobeTransform = inner[11];
                    }
                    break;

                case 0xFE: // COM comment
                    // Every COM segment is kept, in file order.
                    comments.Add(payload);
                    break;
            }

            // Same as cursor + 2 + segmentLength, landing on the next marker.
            cursor = payloadOffset + payloadLength;
        }

        if (comments.Count > 0)
        {
            // Several comments are joined into one buffer with no separator; a single comment is
            // stored as its own slice.
            blocks["jpeg_comments"] = Concatenate(comments);
        }

        // The ICC profile can span several APP2 chunks; reassemble in sequence order.
        var iccProfile = ReadOnlyMemory<byte>.Empty;
        if (iccChunks.Count > 0)
        {
            // Sorting by sequence byte lets chunks stored out of order still join into one
            // profile. Duplicate sequence numbers are all kept, and their relative order is not
            // fixed by the sort.
            iccChunks.Sort(static (a, b) => a.Sequence.CompareTo(b.Sequence));
            iccProfile = Concatenate(iccChunks.ConvertAll(static chunk => chunk.Payload));
        }

        // CMYK appears as 4 components.
        var isCmyk = components == 4;

        var exifInfo = default(ExifInfo);
        // Orientation, GPS and thumbnail flags depend on this succeeding; a missing or unreadable
        // EXIF block falls back to Normal orientation and false flags.
        var exif = blocks.TryGetValue("exif", out var exifBlock) && ExifBlock.TryRead(exifBlock.Span, out exifInfo);

        // JPEG carries no alpha, so it is always false, and the frame count is always 1.
        return new ImageFileFacts
        {
            Format = ImageFormat.Jpeg,
            StoredSize = new PixelSize(width, height),
            FrameCount = 1,
            BitsPerChannel = bits,
            HasAlphaChannel = false,
            IsGrayscale = components == 1,
            IsCmyk = isCmyk,
            AdobeColorTransform = adobeTransform,
            Orientation = exif ? exifInfo.Orientation : ExifOrientation.Normal,
            IccProfile = iccProfile,
            MetadataBlocks = blocks,
            HasGps = exif && exifInfo.HasGps,
            HasExifThumbnail = exif && exifInfo.HasThumbnail,
            IsTruncated = truncated,
        };
    }

    // ------------------------------------------------------------------
    // PNG — chunk walk: IHDR geometry, iCCP/eXIf/iTXt payloads, acTL frame count.
    // IDAT bodies are counted and skipped, never decoded.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadPng(ReadOnlyMemory<byte> file)
    {
        // Same pattern as the JPEG reader: walk length-prefixed chunks, record geometry and
        // metadata, and mark the file complete only on IEND.
        var span = file.Span;
        var blocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        int width = 0, height = 0, bits = 8, colorType = 0, frames = 1;
        var hasTransparency = false;
        var iccProfile = ReadOnlyMemory<byte>.Empty;
        var truncated = true;
        // Starts after the 8-byte signature.
        var cursor = 8;

        while (cursor + 8 <= span.Length)
        {
            var length = BinaryPrimitives.ReadUInt32BigEndian(span[cursor..]);
            // The limit keeps the later int casts from overflowing. A chunk takes 12 bytes plus
            // its data (length, type, data, CRC), so a data length of 13 needs 25 bytes; a chunk
            // running past the buffer ends the walk.
            if (length > int.MaxValue - 12 || cursor + 12 + length > span.Length) { break; }
            // The 4-byte chunk type follows the 4-byte length; Ascii turns non-ASCII bytes into
            // '?', so such types match no case and are skipped.
            var type = Ascii(span.Slice(cursor + 4, 4));
            var data = file.Slice(cursor + 8, (int)length);
            var d = data.Span;

            switch (type)
            {
                case "IHDR":
                    if (length >= 13)
                    {
                        // IHDR order: 32-bit width, 32-bit height, bit depth, colour type.
                        width = (int)BinaryPrimitives.ReadUInt32BigEndian(d);
                        height = (int)BinaryPrimitives.ReadUInt32BigEndian(d[4..]);
                        bits = d[8];
                        colorType = d[9];
                    }
                    break;
                case "iCCP":
                    // The profile is stored compressed, so it is inflated into a new array; on bad
                    // data the profile stays empty.
                    iccProfile = InflateIccp(data);
                    break;
                case "tRNS":
                    // Only the chunk's presence counts, whatever its contents.
                    hasTransparency = true;
                    break;
                case "eXIf":
                    // The eXIf chunk body is passed to the EXIF reader as is, with no prefix to
                    // strip.
                    blocks["exif"] = data;
                    break;
                case "iTXt" or "tEXt" or "zTXt":
                    if (IsXmpTextChunk(d, type, out var textOffset))
                    {
                        // Only chunks with the XMP keyword are kept; the stored slice starts where
                        // the helper says the text begins.
                        blocks["xmp"] = data[textOffset..];
                    }
                    break;
                case "acTL":
                    if (length >= 8)
                    {
                        // The first four acTL bytes give the frame count, clamped before the cast
                        // so a huge value cannot turn negative.
                        frames = (int)Math.Min(int.MaxValue, BinaryPrimitives.ReadUInt32BigEndian(d));
                    }
                    break;
                case "IEND":
                    truncated = false;
                    // Setting the cursor to the end ends the loop; continue skips the usual
                    // advance below.
                    cursor = span.Length; // terminate
                    continue;
            }

            // Skips length, type, data and the 4-byte CRC; the CRC is never checked.
            cursor += 12 + (int)length;
        }

        var exifInfo = default(ExifInfo);
        var exif = blocks.TryGetValue("exif", out var exifBlock) && ExifBlock.TryRead(exifBlock.Span, out exifInfo);
        // Alpha comes from colour types 4 and 6 or from any tRNS chunk; gray comes from colour
        // types 0 and 4. A zero frame count from acTL is raised to 1.
        return new ImageFileFacts
        {
            Format = ImageFormat.Png,
            StoredSize = new PixelSize(width, height),
            FrameCount = Math.Max(1, frames),
            BitsPerChannel = bits,
            HasAlphaChannel = colorType is 4 or 6 || hasTransparency,
            IsGrayscale = colorType is 0 or 4,
            IsCmyk = false,
            Orientation = exif ? exifInfo.Orientation : ExifOrientation.Normal,
            IccProfile = iccProfile,
            MetadataBlocks = blocks,
            HasGps = exif && exifInfo.HasGps,
            HasExifThumbnail = exif && exifInfo.HasThumbnail,
            IsTruncated = truncated,
        };
    }

    /// <summary>
    /// The chunk holds a null-terminated profile name, one compression-method byte that must be 0,
    /// then a zlib stream. Returns empty when that layout is not met.
    /// </summary>
    private static ReadOnlyMemory<byte> InflateIccp(ReadOnlyMemory<byte> chunk)
    {
        var span = chunk.Span;
        var nameEnd = span.IndexOf((byte)0);
        // nameEnd + 2 must be inside the span, so at least one compressed byte must follow the
        // method byte.
        if (nameEnd < 0 || nameEnd + 2 >= span.Length || span[nameEnd + 1] != 0) { return ReadOnlyMemory<byte>.Empty; }
        try
        {
            var source = chunk[(nameEnd + 2)..];
            // Copies the compressed part into an array because the stream needs a byte array
            // rather than a memory slice.
            using var compressed = new MemoryStream(source.ToArray(), writable: false);
            using var zlib = new ZLibStream(compressed, CompressionMode.Decompress);
            using var destination = new MemoryStream();
            zlib.CopyTo(destination);
            return destination.ToArray();
        }
        catch (InvalidDataException)
        {
            // Only InvalidDataException is caught here, so corrupt zlib data gives an empty
            // profile instead of an exception.
            return ReadOnlyMemory<byte>.Empty;
        }
    }

    /// <summary>
    /// Finds where the text starts in a PNG text chunk whose keyword is the XMP keyword, allowing
    /// for each chunk type's header layout before the text.
    /// </summary>
    private static bool IsXmpTextChunk(ReadOnlySpan<byte> data, string type, out int textOffset)
    {
        textOffset = 0;
        var nameEnd = data.IndexOf((byte)0);
        // A PNG keyword is 1 to 79 bytes, so an empty or longer keyword, or one with no
        // terminator, is rejected.
        if (nameEnd <= 0 || nameEnd > 79) { return false; }
        if (!Ascii(data[..nameEnd]).Equals("XML:com.adobe.xmp", StringComparison.Ordinal)) { return false; }

        if (type == "tEXt")
        {
            // tEXt has only the terminating null between keyword and text.
            textOffset = nameEnd + 1;
            return true;
        }

        if (type != "iTXt")
        {
            // zTXt carries a compression method byte before the text.
            textOffset = nameEnd + 2;
            // Fails when nothing follows the method byte.
            return textOffset < data.Length;
        }

        // iTXt carries compression flag, method and two null-terminated strings
        // (language tag, translated keyword) before the text itself.
        var cursor = nameEnd + 3;
        // Starts at nameEnd + 3, past the keyword null, compression flag and method byte, then
        // skips the language tag and translated keyword, each ending in a null.
        for (var strings = 0; strings < 2 && cursor < data.Length; strings++)
        {
            // A missing terminator means the header is malformed, so no XMP is reported.
            var terminator = data[cursor..].IndexOf((byte)0);
            if (terminator < 0) { return false; }
            cursor += terminator + 1;
        }
        // For example the keyword ends at 17, so the language tag starts at 20; empty tag and
        // translated keyword nulls at 20 and 21 put the text at 22.
        textOffset = cursor;
        return cursor < data.Length;
    }

    // ------------------------------------------------------------------
    // WebP — RIFF chunk walk: VP8X flags, VP8/VP8L/ANMF geometry, ICCP and EXIF chunks.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadWebp(ReadOnlyMemory<byte> file)
    {
        // RIFF chunks are little-endian; VP8X gives canvas size and flags, while the VP8 and VP8L
        // bitstream headers are used only when no size has been set yet.
        var span = file.Span;
        var blocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        int width = 0, height = 0, animationFrames = 0;
        var hasAlpha = false;
        var isAnimated = false;
        var iccProfile = ReadOnlyMemory<byte>.Empty;
        // Skips the 12-byte RIFF header: "RIFF", the 4-byte file size and "WEBP".
        var cursor = 12;

        while (cursor + 8 <= span.Length)
        {
            var type = Ascii(span.Slice(cursor, 4));
            var length = BinaryPrimitives.ReadUInt32LittleEndian(span[(cursor + 4)..]);
            // The limit keeps the int casts from overflowing; a chunk that runs past the buffer
            // ends the walk.
            if (length > int.MaxValue - 8 || cursor + 8 + length > span.Length) { break; }
            var data = file.Slice(cursor + 8, (int)length);
            var d = data.Span;

            switch (type)
            {
                case "VP8X":
                    if (length >= 10)
                    {
                        var flags = d[0];
                        // Flag bits are combined with OR so a later ALPH, VP8L or ANIM chunk can
                        // only add to them, never clear them.
                        hasAlpha |= (flags & 0x10) != 0;
                        isAnimated |= (flags & 0x02) != 0;
                        // Canvas dimensions are 24-bit values minus one: bytes FF 01 00 give 511,
                        // stored as width 512.
                        width = ReadUInt24LittleEndian(d[4..]) + 1;
                        height = ReadUInt24LittleEndian(d[7..]) + 1;
                    }
                    break;
                // The start code at bytes 3 to 5 must match before the frame dimensions are read;
                // otherwise the chunk is ignored.
                case "VP8 "
                    when length >= 10 && d[3] == 0x9D && d[4] == 0x01 && d[5] == 0x2A:
                {
                    // The top two bits of each 16-bit field are masked off, leaving a 14-bit
                    // dimension.
                    var w = BinaryPrimitives.ReadUInt16LittleEndian(d[6..]) & 0x3FFF;
                    var h = BinaryPrimitives.ReadUInt16LittleEndian(d[8..]) & 0x3FFF;
                    // Keeps the VP8X canvas size when one was read; in animations this also stops
                    // frame bitstreams from overwriting it.
                    if (width == 0) { width = w; height = h; }
                    break;
                }
                case "VP8L" when length >= 5 && d[0] == 0x2F:
                {
                    // After the signature byte, a packed 32-bit word holds width minus one in bits
                    // 0–13, height minus one in bits 14–27 and the alpha hint in bit 28.
                    var packed = BinaryPrimitives.ReadUInt32LittleEndian(d[1..]);
                    hasAlpha |= ((packed >> 28) & 1) != 0;
                    if (width == 0)
                    {
                        width = (int)(packed & 0x3FFF) + 1;
                        height = (int)((packed >> 14) & 0x3FFF) + 1;
                    }
                    break;
                }
                case "ALPH":
                    hasAlpha = true;
                    break;
                case "ICCP":
                    iccProfile = data;
                    break;
                case "EXIF":
                    blocks["exif"] = data;
                    break;
                case "XMP ":
                    blocks["xmp"] = data;
                    break;
                case "ANIM":
                    isAnimated = true;
                    break;
                case "ANMF":
                    // Counts animation frames; used only when the file is marked animated.
                    animationFrames++;
                    break;
            }

            // Chunk data is padded to an even length, so an odd length of 5 advances 8 + 5 + 1 =
            // 14 bytes.
            cursor += 8 + (int)length + (int)(length & 1);
        }

        var exifInfo = default(ExifInfo);
        var exif = blocks.TryGetValue("exif", out var exifBlock) && ExifBlock.TryRead(exifBlock.Span, out exifInfo);
        // An animated file reports at least 2 frames even with no ANMF chunks counted; a missing
        // size is reported as truncated.
        return new ImageFileFacts
        {
            Format = ImageFormat.Webp,
            StoredSize = new PixelSize(width, height),
            FrameCount = isAnimated ? Math.Max(2, animationFrames) : 1,
            BitsPerChannel = 8,
            HasAlphaChannel = hasAlpha,
            IsGrayscale = false,
            IsCmyk = false,
            Orientation = exif ? exifInfo.Orientation : ExifOrientation.Normal,
            IccProfile = iccProfile,
            MetadataBlocks = blocks,
            HasGps = exif && exifInfo.HasGps,
            HasExifThumbnail = exif && exifInfo.HasThumbnail,
            IsTruncated = width == 0,
        };
    }

    /// <summary>
    /// Reads three bytes with the lowest byte first; the span must hold at least three bytes.
    /// </summary>
    private static int ReadUInt24LittleEndian(ReadOnlySpan<byte> span) =>
        span[0] | (span[1] << 8) | (span[2] << 16);

    // ------------------------------------------------------------------
    // AVIF / HEIC — ISOBMFF box walk: ispe geometry, pixi depth, colr/ICC profile,
    // EXIF and XMP item declarations, alpha auxiliary type, and sequence brands.
    // Item data lives in mdat, which usually follows the metadata boxes; its presence
    // is recorded structurally rather than by assuming an ordering.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadIsoBaseMedia(ReadOnlyMemory<byte> file, ImageFormat sniffed)
    {
        // One state object is filled by the whole recursive walk; box order decides which values
        // win when a box repeats.
        var state = new IsoBaseMediaState { Format = sniffed };
        WalkBoxes(file, 0, file.Length, state, depth: 0);

        var blocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        // The Exif and XMP payloads sit in item data that this walk does not locate, so the keys
        // are stored with empty memory to record presence only.
        if (state.HasExifItem) { blocks["exif"] = ReadOnlyMemory<byte>.Empty; }
        if (state.HasXmpItem) { blocks["xmp"] = ReadOnlyMemory<byte>.Empty; }

        // Orientation, GPS and thumbnail are not read for these formats and are always Normal and
        // false; a sequence is reported as 2 frames regardless of its real count.
        return new ImageFileFacts
        {
            Format = state.Format,
            StoredSize = new PixelSize(state.Width, state.Height),
            FrameCount = state.IsSequence ? 2 : 1,
            BitsPerChannel = state.BitsPerChannel > 0 ? state.BitsPerChannel : 8,
            HasAlphaChannel = state.HasAlphaAux,
            IsGrayscale = state.ChannelCount == 1,
            IsCmyk = false,
            Orientation = ExifOrientation.Normal,
            IccProfile = state.IccProfile,
            MetadataBlocks = blocks,
            HasGps = false,
            HasExifThumbnail = false,
            IsTruncated = state.Width == 0,
        };
    }

    /// <summary>
    /// Mutable results shared by WalkBoxes, ReadFtyp and ReadItemInfo during one parse; every field
    /// starts at its default.
    /// </summary>
    private sealed class IsoBaseMediaState
    {
        public ImageFormat Format { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int BitsPerChannel { get; set; }
        public int ChannelCount { get; set; }
        public bool HasAlphaAux { get; set; }
        public bool IsSequence { get; set; }
        public bool HasExifItem { get; set; }
        public bool HasXmpItem { get; set; }
        public ReadOnlyMemory<byte> IccProfile { get; set; }
    }

    private static void WalkBoxes(ReadOnlyMemory<byte> file, int start, int end, IsoBaseMediaState state, int depth)
    {
        // Caps recursion depth so deeply nested boxes cannot exhaust the stack.
        if (depth > 12) { return; }
        var span = file.Span;
        var cursor = start;

        while (cursor + 8 <= end)
        {
            // Read as long so the later size checks and the 64-bit form share one type.
            var size = (long)BinaryPrimitives.ReadUInt32BigEndian(span[cursor..]);
            var type = Ascii(span.Slice(cursor + 4, 4));
            var headerLength = 8;
            // A size of 1 means the real size is the 64-bit value after the type, making the
            // header 16 bytes.
            if (size == 1)
            {
                if (cursor + 16 > end) { return; }
                size = (long)BinaryPrimitives.ReadUInt64BigEndian(span[(cursor + 8)..]);
                headerLength = 16;
            }
            else if (size == 0)
            {
                // A size of 0 means the box runs to the end of the current range.
                size = end - cursor;
            }

            // Stops this level at the first box that is too small for its header or runs past its
            // parent, so later sibling boxes are not read.
            if (size < headerLength || cursor + size > end) { return; }
            var contentStart = cursor + headerLength;
            // Safe to cast because the check above keeps it within end, which is an int.
            var contentEnd = (int)(cursor + size);

            switch (type)
            {
                case "ftyp":
                    ReadFtyp(span[contentStart..contentEnd], state);
                    break;
                case "meta":
                    // meta is a FullBox, so its 4 version/flags bytes are skipped before its
                    // children.
                    WalkBoxes(file, contentStart + 4, contentEnd, state, depth + 1); // FullBox header
                    break;
                // Container boxes whose children are walked directly.
                case "iprp" or "ipco" or "moov" or "trak" or "mdia" or "minf" or "stbl" or "iref":
                    WalkBoxes(file, contentStart, contentEnd, state, depth + 1);
                    break;
                case "iinf":
                    ReadItemInfo(file, contentStart, contentEnd, state, depth + 1);
                    break;
                case "ispe":
                    if (contentEnd - contentStart >= 12)
                    {
                        var w = (int)BinaryPrimitives.ReadUInt32BigEndian(span[(contentStart + 4)..]);
                        var h = (int)BinaryPrimitives.ReadUInt32BigEndian(span[(contentStart + 8)..]);
                        // Keeps the largest-area ispe: a 320×240 thumbnail seen after a 4032×3024
                        // primary does not replace it. The first 4 content bytes are FullBox
                        // version/flags.
                        if ((long)w * h > (long)state.Width * state.Height)
                        {
                            state.Width = w;
                            state.Height = h;
                        }
                    }
                    break;
                case "pixi":
                    if (contentEnd - contentStart >= 6)
                    {
                        // After the FullBox header, the first byte is the channel count; the last
                        // pixi seen sets it.
                        state.ChannelCount = span[contentStart + 4];
                        // The first channel's bit depth; the highest value across all pixi boxes
                        // is kept.
                        state.BitsPerChannel = Math.Max(state.BitsPerChannel, span[contentStart + 5]);
                    }
                    break;
                case "colr":
                    if (contentEnd - contentStart >= 4)
                    {
                        var colorType = Ascii(span.Slice(contentStart, 4));
                        if (colorType is "prof" or "rICC")
                        {
                            // The profile is the box content after the 4-byte colour type; a later
                            // matching colr replaces it.
                            state.IccProfile = file[(contentStart + 4)..contentEnd];
                        }
                    }
                    break;
                case "auxC":
                    // Skips the FullBox header; the rest is matched as text, so any URN containing
                    // ":alpha" marks an alpha auxiliary image.
                    var urnStart = contentStart + 4;
                    if (Ascii(span[urnStart..contentEnd]).Contains(":alpha", StringComparison.Ordinal))
                    {
                        state.HasAlphaAux = true;
                    }
                    break;
            }

            cursor = contentEnd;
        }
    }

    private static void ReadFtyp(ReadOnlySpan<byte> payload, IsoBaseMediaState state)
    {
        // major brand (4) + minor version (4) + compatible brand list (4 each)
        if (payload.Length < 4) { return; }
        // Walks every 4-byte word as a brand, so a later brand in the compatible list overrides
        // the format set by an earlier one; a major brand of mif1 followed by heic ends as Heic.
        for (var at = 0; at + 4 <= payload.Length; at += 4)
        {
            // The word at offset 4 is the minor version, not a brand.
            if (at == 4) { continue; } // minor version, not a brand
            // A sequence brand sets IsSequence; mif1 and other brands not listed leave the format
            // unchanged.
            switch (Ascii(payload.Slice(at, 4)))
            {
                case "avis":
                    state.IsSequence = true;
                    state.Format = ImageFormat.Avif;
                    break;
                case "msf1":
                    state.IsSequence = true;
                    break;
                case "av01":
                case "avif":
                    state.Format = ImageFormat.Avif;
                    break;
                case "heic" or "hevc" or "heix" or "hevx":
                    state.Format = ImageFormat.Heic;
                    break;
            }
        }
    }

    private static void ReadItemInfo(ReadOnlyMemory<byte> file, int start, int end, IsoBaseMediaState state, int depth)
    {
        var span = file.Span;
        if (start + 4 > end) { return; }
        // The version byte decides the width of the entry count that follows the flags.
        var version = span[start];
        var cursor = start + 4; // version + flags
        // Version 0 stores a 16-bit entry count, later versions 32-bit; the count is skipped and
        // entries are walked until the range ends.
        cursor += version == 0 ? 2 : 4; // entry count

        while (cursor + 8 <= end)
        {
            // Each entry is a box with a 32-bit size and fourCC; an undersized or overrunning
            // entry ends the scan.
            var entrySize = (int)BinaryPrimitives.ReadUInt32BigEndian(span[cursor..]);
            var entryType = Ascii(span.Slice(cursor + 4, 4));
            if (entrySize < 8 || cursor + entrySize > end) { return; }

            if (entryType == "infe")
            {
                // item_type fourCC sits after the 4-byte size, 4-byte type, version/flags
                // and item_id/protection fields for version >= 2. Match it as text.
                var itemType = Ascii(span.Slice(cursor + 8, Math.Min(entrySize - 8, 64)));
                // Searches up to 64 bytes of the entry as text instead of parsing item fields, so
                // any entry containing the text "Exif" marks an EXIF item.
                if (itemType.Contains("Exif", StringComparison.Ordinal))
                {
                    state.HasExifItem = true;
                }
                if (itemType.Contains("mime", StringComparison.Ordinal))
                {
                    state.HasXmpItem = true; // application/rdf+xml items carry XMP
                }
            }
            else
            {
                // Entries that are not infe are walked as ordinary boxes at the same depth.
                WalkBoxes(file, cursor + 8, cursor + entrySize, state, depth);
            }

            cursor += entrySize;
        }
    }

    // ------------------------------------------------------------------
    // GIF — Logical Screen Descriptor + GCT, then block headers: frame count and
    // Graphic Control Extension transparency; extensions are skipped structurally.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadGif(ReadOnlyMemory<byte> file)
    {
        var span = file.Span;
        // Thirteen bytes cover the 6-byte signature and the 7-byte logical screen descriptor.
        if (span.Length < 13)
        {
            return new ImageFileFacts { Format = ImageFormat.Gif, IsTruncated = true };
        }

        // Both screen dimensions are little-endian 16-bit values.
        var width = BinaryPrimitives.ReadUInt16LittleEndian(span[6..]);
        var height = BinaryPrimitives.ReadUInt16LittleEndian(span[8..]);
        var packed = span[10];

        var cursor = 13;
        // When the high bit of the packed byte is set, a global colour table follows; its size is
        // 3 × 2^(n+1) bytes for n in the low three bits, so n = 7 gives 768 bytes.
        if ((packed & 0x80) != 0)
        {
            cursor += 3 * (1 << ((packed & 0x07) + 1));
        }

        var frames = 0;
        var hasTransparency = false;
        var truncated = true;

        // Blocks are read in file order until the trailer, an unknown byte, or a block that runs
        // past the buffer.
        while (cursor < span.Length)
        {
            var blockType = span[cursor];
            // Only the trailer clears the truncated flag.
            if (blockType == 0x3B) { truncated = false; break; } // trailer
            if (blockType == 0x21)
            {
                if (cursor + 2 >= span.Length) { break; }
                var label = span[cursor + 1];
                var sub = cursor + 2;
                // In a graphic control extension, the block-size byte at sub must be nonzero, and
                // the packed byte after it carries the transparency bit.
                if (label == 0xF9 && sub + 1 < span.Length && span[sub] >= 1)
                {
                    hasTransparency |= (span[sub + 1] & 0x01) != 0; // GCE packed field
                }
                // Every extension, known or not, is skipped by its sub-block chain; a chain that
                // runs off the end stops the walk.
                if (!TrySkipSubBlocks(span, sub, out cursor)) { break; }
                continue;
            }
            // Any byte other than trailer, extension or image descriptor ends the walk, leaving
            // the file marked truncated.
            if (blockType != 0x2C) { break; } // unknown block: stop rather than guess

            // Counted before the size check, so a frame whose descriptor is cut off still adds to
            // the count.
            frames++;
            if (cursor + 10 > span.Length) { break; }
            var imagePacked = span[cursor + 9];
            // The descriptor is 10 bytes, with its packed byte last; a local colour table follows
            // in the same size form as the global one.
            var imageCursor = cursor + 10;
            if ((imagePacked & 0x80) != 0)
            {
                imageCursor += 3 * (1 << ((imagePacked & 0x07) + 1));
            }
            // One byte for the LZW minimum code size, then the image data sub-blocks.
            imageCursor += 1; // LZW minimum code size
            if (imageCursor > span.Length || !TrySkipSubBlocks(span, imageCursor, out cursor)) { break; }
        }

        // No metadata payloads are taken from GIF, so the dictionary is always empty; zero frames
        // is raised to 1.
        return new ImageFileFacts
        {
            Format = ImageFormat.Gif,
            StoredSize = new PixelSize(width, height),
            FrameCount = Math.Max(1, frames),
            BitsPerChannel = 8,
            HasAlphaChannel = hasTransparency,
            IsGrayscale = false,
            IsCmyk = false,
            MetadataBlocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal),
            IsTruncated = truncated,
        };
    }

    /// <summary>
    /// Skips a chain of length-prefixed sub-blocks ending in a zero-length block, and returns the
    /// position after that zero byte. For lengths 3 then 0 from cursor 10, next is 15.
    /// </summary>
    private static bool TrySkipSubBlocks(ReadOnlySpan<byte> span, int cursor, out int next)
    {
        next = cursor;
        while (cursor < span.Length)
        {
            var length = span[cursor];
            if (length == 0) { next = cursor + 1; return true; }
            // Jumps over the length byte and its data; the loop ends if this lands past the
            // buffer.
            cursor += 1 + length;
        }
        // When the chain runs off the end, next is left at the starting cursor.
        return false;
    }

    // ------------------------------------------------------------------
    // BMP — BITMAPINFOHEADER (or OS/2 core) geometry and top-down height flag.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadBmp(ReadOnlyMemory<byte> file)
    {
        var span = file.Span;
        if (span.Length < 26)
        {
            return new ImageFileFacts { Format = ImageFormat.Bmp, IsTruncated = true };
        }

        // The 14-byte file header comes first, so the DIB header size sits at offset 14.
        var dibSize = BinaryPrimitives.ReadUInt32LittleEndian(span[14..]);
        int width, height, bits;
        // A 12-byte header is the OS/2 core form with 16-bit width and height and the bit count at
        // 24.
        if (dibSize == 12 && span.Length >= 26)
        {
            width = BinaryPrimitives.ReadInt16LittleEndian(span[18..]);
            height = BinaryPrimitives.ReadInt16LittleEndian(span[20..]);
            bits = BinaryPrimitives.ReadUInt16LittleEndian(span[24..]);
        }
        else if (span.Length >= 30)
        {
            // Other header sizes are read with 32-bit dimensions and the bit count at 28.
            width = BinaryPrimitives.ReadInt32LittleEndian(span[18..]);
            height = BinaryPrimitives.ReadInt32LittleEndian(span[22..]);
            bits = BinaryPrimitives.ReadUInt16LittleEndian(span[28..]);
        }
        else
        {
            return new ImageFileFacts { Format = ImageFormat.Bmp, IsTruncated = true };
        }

        // A negative height marks bottom-up versus top-down row order, so absolute values are
        // reported: height -480 becomes 480. A zero dimension is reported as truncated.
        return new ImageFileFacts
        {
            Format = ImageFormat.Bmp,
            StoredSize = new PixelSize(Math.Abs(width), Math.Abs(height)),
            FrameCount = 1,
            BitsPerChannel = 8,
            HasAlphaChannel = bits == 32, // whether alpha is honoured is a decoder flag, not a file property
            IsGrayscale = false,
            IsCmyk = false,
            MetadataBlocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal),
            IsTruncated = width == 0 || height == 0,
        };
    }

    // ------------------------------------------------------------------
    // TIFF — IFD entries give geometry, multi-page count, ICC (34675), Exif (34665),
    // XMP (700) and GPS presence through the shared ExifBlock reader.
    // ------------------------------------------------------------------
    private static ImageFileFacts ReadTiff(ReadOnlyMemory<byte> file)
    {
        // The whole file is passed to the EXIF reader, since a TIFF file is itself a TIFF
        // structure; failure returns a truncated result.
        if (!ExifBlock.TryRead(file.Span, out var info))
        {
            return new ImageFileFacts { Format = ImageFormat.Tiff, IsTruncated = true };
        }

        // The whole file is one TIFF structure, pixel strips included: it is no EXIF block to carry over.
        var blocks = new Dictionary<string, ReadOnlyMemory<byte>>(StringComparer.Ordinal);
        // The ICC profile is sliced from the file only when its offset and length are positive and
        // end inside the buffer; otherwise it is empty.
        var iccProfile = info.IccProfileLength > 0 && info.IccProfileOffset > 0
                         && info.IccProfileOffset + info.IccProfileLength <= file.Length
            ? file.Slice(info.IccProfileOffset, info.IccProfileLength)
            : ReadOnlyMemory<byte>.Empty;

        // Photometric values 0 and 1 are gray and 5 is CMYK; four samples count as alpha only when
        // the data is not CMYK, and extra samples always count.
        return new ImageFileFacts
        {
            Format = ImageFormat.Tiff,
            StoredSize = new PixelSize(info.Width, info.Height),
            FrameCount = info.PageCount,
            BitsPerChannel = info.BitsPerSample > 0 ? info.BitsPerSample : 8,
            HasAlphaChannel = info.ExtraSampleCount > 0 || (info.SamplesPerPixel == 4 && info.Photometric != 5),
            IsGrayscale = info.Photometric is 0 or 1,
            IsCmyk = info.Photometric == 5,
            Orientation = info.Orientation,
            IccProfile = iccProfile,
            MetadataBlocks = blocks,
            HasGps = info.HasGps,
            HasExifThumbnail = false,
            IsTruncated = info.Width == 0 || info.Height == 0,
        };
    }

    /// <summary>
    /// Returns false when the span is shorter than the prefix, so callers need no length check of
    /// their own.
    /// </summary>
    private static bool StartsWith(ReadOnlySpan<byte> span, ReadOnlySpan<byte> prefix) =>
        span.Length >= prefix.Length && span[..prefix.Length].SequenceEqual(prefix);

    /// <summary>
    /// Bytes above 0x7F decode as '?', so such bytes never match a fourCC or keyword compared
    /// against this string.
    /// </summary>
    private static string Ascii(ReadOnlySpan<byte> span) => Encoding.ASCII.GetString(span);

    private static ReadOnlyMemory<byte> Concatenate(List<ReadOnlyMemory<byte>> parts)
    {
        // A single part is returned as the same memory without copying; otherwise the parts are
        // copied in list order into one new array.
        if (parts.Count == 1) { return parts[0]; }
        var total = 0;
        foreach (var part in parts) { total += part.Length; }
        var joined = new byte[total];
        var offset = 0;
        foreach (var part in parts)
        {
            part.Span.CopyTo(joined.AsSpan(offset));
            offset += part.Length;
        }
        return joined;
    }
}
