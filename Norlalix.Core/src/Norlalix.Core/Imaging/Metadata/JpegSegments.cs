using System.Buffers.Binary;

namespace Norlalix.Core.Imaging.Metadata;

/// <summary>
/// Byte-level rewriter for the non-image segments of a JPEG, which never decodes pixels. Three
/// operations: remove the optional metadata segments (EXIF/XMP/IPTC/comments), normalise EXIF's own
/// thumbnail, and insert IPTC and comment segments. Other segments and scan data pass through untouched.
/// </summary>
public static class JpegSegments
{
    /// <summary>APP1 (EXIF/XMP), APP13 (IPTC/Photoshop) and COM (comment) segments are optional metadata.</summary>
    public static byte[] StripOptionalMetadata(ReadOnlyMemory<byte> jpeg)
    {
        ReadOnlySpan<byte> data = jpeg.Span;
        if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
        {
            return jpeg.ToArray();
        }

        var keep = new List<(int Offset, int Length)> { (0, 2) };
        var removed = 0;
        var offset = 2;
        while (offset + 2 <= data.Length)
        {
            if (data[offset] != 0xFF)
            {
                break;
            }

            var marker = data[offset + 1];
            if (marker == 0xFF)                       // fill byte
            {
                keep.Add((offset, 1));
                offset++;
                continue;
            }

            if (marker is 0x01 or >= 0xD0 and <= 0xD8) // TEM / RSTn: standalone markers
            {
                keep.Add((offset, 2));
                offset += 2;
                continue;
            }

            if (marker == 0xDA)                       // start of scan: entropy-coded data to the end
            {
                keep.Add((offset, data.Length - offset));
                offset = data.Length;
                break;
            }

            if (offset + 4 > data.Length)
            {
                break;
            }

            var length = BinaryPrimitives.ReadUInt16BigEndian(data[(offset + 2)..]);
            if (length < 2 || offset + 2 + length > data.Length)
            {
                break;                                // malformed: keep the remainder, stop here
            }

            var totalLength = 2 + length;
            var payload = data.Slice(offset + 4, length - 2);
            if (ShouldRemove(marker, payload))
            {
                removed += totalLength;
            }
            else
            {
                keep.Add((offset, totalLength));
            }

            offset += totalLength;
        }

        if (removed == 0)
        {
            return jpeg.ToArray();
        }

        if (offset < data.Length)                     // append whatever the walk did not reach
        {
            keep.Add((offset, data.Length - offset));
        }

        var length2 = 0;
        foreach (var (_, segmentLength) in keep)
        {
            length2 += segmentLength;
        }

        var bytes = new byte[length2];
        var dst = 0;
        foreach (var (srcOffset, segmentLength) in keep)
        {
            data.Slice(srcOffset, segmentLength).CopyTo(bytes.AsSpan(dst));
            dst += segmentLength;
        }
        return bytes;
    }

    /// <summary>
    /// Replaces an EXIF APP1 segment with an equivalent one whose EXIF block has been normalised
    /// (its thumbnail removed or reduced). No-op when the JPEG has no segment worth normalising.
    /// </summary>
    public static byte[] RemoveExifThumbnail(ReadOnlyMemory<byte> jpeg)
    {
        ReadOnlySpan<byte> data = jpeg.Span;
        if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
        {
            return jpeg.ToArray();
        }

        ReadOnlySpan<byte> exifHeader = "Exif\0\0"u8;
        var offset = 2;
        while (offset + 4 <= data.Length && data[offset] == 0xFF)
        {
            var marker = data[offset + 1];
            if (marker == 0xFF)
            {
                offset++;
                continue;
            }

            if (marker is 0x01 or >= 0xD0 and <= 0xD8)
            {
                offset += 2;
                continue;
            }

            if (marker == 0xDA)
            {
                break;
            }

            var length = BinaryPrimitives.ReadUInt16BigEndian(data[(offset + 2)..]);
            if (length < 2 || offset + 2 + length > data.Length)
            {
                break;
            }

            var payload = jpeg.Slice(offset + 4, length - 2);
            if (marker == 0xE1 && StartsWith(payload.Span, exifHeader))
            {
                var tiff = payload.Slice(exifHeader.Length);
                var result = ExifBlock.Normalise(tiff);
                if (result.Block.Span.SequenceEqual(tiff.Span))
                {
                    return jpeg.ToArray();            // already lean
                }

                var newLength = 2 + exifHeader.Length + result.Block.Length;
                if (newLength > 65535)
                {
                    return jpeg.ToArray();            // too large for one segment: leave it alone
                }

                var bytes = new byte[data.Length - length + newLength];
                var dst = 0;
                data.Slice(0, offset).CopyTo(bytes);
                dst += offset;
                bytes[dst++] = 0xFF;
                bytes[dst++] = 0xE1;
                BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(dst), (ushort)newLength);
                dst += 2;
                exifHeader.CopyTo(bytes.AsSpan(dst));
                dst += exifHeader.Length;
                result.Block.Span.CopyTo(bytes.AsSpan(dst));
                dst += result.Block.Length;
                var tail = offset + 2 + length;
                data.Slice(tail).CopyTo(bytes.AsSpan(dst));
                return bytes;
            }

            offset += 2 + length;
        }

        return jpeg.ToArray();
    }

    /// <summary>
    /// Inserts an APP13/Photoshop segment carrying the IPTC bytes, then COM (comment) segments
    /// carrying the comment bytes, into a JPEG. Inserted after the existing APPn run, before any
    /// other segment or scan data. No-op when there is nothing to insert or no JPEG structure to
    /// insert into.
    /// </summary>
    public static byte[] InsertIptcAndComments(ReadOnlyMemory<byte> jpeg, ReadOnlyMemory<byte> iptc, ReadOnlyMemory<byte> comments)
    {
        ReadOnlySpan<byte> data = jpeg.Span;
        if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
        {
            return jpeg.ToArray();
        }

        ReadOnlySpan<byte> photoshopHeader = "Photoshop 3.0\0"u8;
        var segments = new List<byte[]>();
        if (StartsWith(iptc.Span, "8BIM"u8) && photoshopHeader.Length + iptc.Length <= 65533)
        {
            segments.Add(Segment(0xED, photoshopHeader, iptc.Span));
        }

        for (var start = 0; start < comments.Length; start += 65533)
        {
            var chunk = comments.Span.Slice(start, Math.Min(65533, comments.Length - start));
            segments.Add(Segment(0xFE, ReadOnlySpan<byte>.Empty, chunk));
        }

        if (segments.Count == 0)
        {
            return jpeg.ToArray();
        }

        var scanStart = 2;
        while (scanStart + 4 <= data.Length && data[scanStart] == 0xFF && data[scanStart + 1] is >= 0xE0 and <= 0xEF)
        {
            var length = BinaryPrimitives.ReadUInt16BigEndian(data[(scanStart + 2)..]);
            if (length < 2 || scanStart + 2 + length > data.Length)
            {
                return jpeg.ToArray();
            }

            scanStart += 2 + length;
        }

        var addedLength = 0;
        foreach (var segment in segments)
        {
            addedLength += segment.Length;
        }

        var result = new byte[data.Length + addedLength];
        data.Slice(0, scanStart).CopyTo(result);
        var destination = scanStart;
        foreach (var segment in segments)
        {
            segment.CopyTo(result.AsSpan(destination));
            destination += segment.Length;
        }
        data.Slice(scanStart).CopyTo(result.AsSpan(destination));
        return result;
    }

    private static byte[] Segment(byte marker, ReadOnlySpan<byte> introducer, ReadOnlySpan<byte> payload)
    {
        var bytes = new byte[4 + introducer.Length + payload.Length];
        bytes[0] = 0xFF;
        bytes[1] = marker;
        BinaryPrimitives.WriteUInt16BigEndian(bytes.AsSpan(2), (ushort)(2 + introducer.Length + payload.Length));
        introducer.CopyTo(bytes.AsSpan(4));
        payload.CopyTo(bytes.AsSpan(4 + introducer.Length));
        return bytes;
    }

    private static bool ShouldRemove(byte marker, ReadOnlySpan<byte> payload) => marker switch
    {
        0xE1 => StartsWith(payload, "Exif\0\0"u8) || StartsWith(payload, "http://ns.adobe.com/xap/1.0/\0"u8),
        0xED => StartsWith(payload, "Photoshop 3.0\0"u8),
        0xFE => true,
        _ => false,
    };

    private static bool StartsWith(ReadOnlySpan<byte> span, ReadOnlySpan<byte> prefix)
        => span.Length >= prefix.Length && span[..prefix.Length].SequenceEqual(prefix);
}
