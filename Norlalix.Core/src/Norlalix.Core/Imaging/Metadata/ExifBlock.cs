using System.Text;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging.Metadata;

/// <summary>
/// EXIF is a TIFF file — 8 header bytes then IFDs whose entries can point back into the same file
/// for their out-of-line values. Reading it therefore needs the whole block, and re-using the block
/// for the output has one wrinkle: once the thumbnail is cut off, IFD0's next-IFD pointer must be
/// zeroed or a strict viewer will go looking for bytes that are not there.
/// </summary>
public static class ExifBlock
{
    // TIFF tag numbers.
    private const ushort TagOrientation = 0x0112;
    private const ushort TagExifIfdPointer = 0x8769;
    private const ushort TagGpsIfdPointer = 0x8825;
    private const ushort TagInteropIfdPointer = 0xA005;
    private const ushort TagIccProfile = 0x8773;
    private const ushort TagPhotometric = 0x0106;
    private const ushort TagBitsPerSample = 0x0102;
    private const ushort TagImageWidth = 0x0100;
    private const ushort TagImageLength = 0x0101;
    private const ushort TagSamplesPerPixel = 0x0115;
    private const ushort TagExtraSamples = 0x0152;

    public static bool TryRead(ReadOnlySpan<byte> tiff, out ExifInfo info)
    {
        info = default;
        if (!TryReadHeader(tiff, out var littleEndian, out var ifd0))
            return false;

        var orientation = ExifOrientation.Normal;
        var hasGps = false;
        var thumbnailOffset = 0;
        var thumbnailLength = 0;
        var iccOffset = 0;
        var iccLength = 0;
        var photometric = -1;
        var bitsPerSample = 0;
        var samplesPerPixel = 0;
        var extraSamples = 0;
        var width = 0;
        var height = 0;
        var pages = 0;
        var referenced = 0;

        // IFD0 heads a chain; later links are further images (in EXIF, IFD1 holds the thumbnail).
        // The visit cap guards against corrupt files that loop the chain back on itself, which
        // would otherwise spin forever.
        var next = ifd0;
        var visited = 0;
        while (next > 0 && visited++ < 64)
        {
            if (!TryReadIfd(tiff, littleEndian, next, out var entries, out var after, out var afterTable))
                break;

            var firstPage = pages == 0;
            pages++;
            if (firstPage)
                // IFD0's own table and everything it points at count as referenced; later
                // directories are what trimming may cut away.
                referenced = Math.Max(referenced, afterTable);

            foreach (var entry in entries)
            {
                if (firstPage)
                    referenced = Math.Max(referenced, EntryHighWater(tiff, entry));

                switch (entry.Tag)
                {
                    case TagOrientation when firstPage: orientation = NormaliseOrientation(ReadScalar(tiff, littleEndian, entry)); break;
                    case TagGpsIfdPointer when firstPage:
                        hasGps = true;
                        referenced = Math.Max(referenced, SubIfdHighWater(tiff, littleEndian, (int)ReadScalar(tiff, littleEndian, entry)));
                        break;
                    case TagExifIfdPointer when firstPage:
                        referenced = Math.Max(referenced, SubIfdHighWater(tiff, littleEndian, (int)ReadScalar(tiff, littleEndian, entry)));
                        break;
                    case TagIccProfile when firstPage: iccOffset = entry.ValueOffset; iccLength = entry.ByteLength; break;
                    case TagPhotometric when firstPage: photometric = (int)ReadScalar(tiff, littleEndian, entry); break;
                    case TagBitsPerSample when firstPage: bitsPerSample = (int)ReadScalar(tiff, littleEndian, entry); break;
                    case TagSamplesPerPixel when firstPage: samplesPerPixel = (int)ReadScalar(tiff, littleEndian, entry); break;
                    // Only the number of extra samples is kept, not their kinds.
                    case TagExtraSamples when firstPage: extraSamples = entry.Count; break;
                    case TagImageWidth when firstPage: width = (int)ReadScalar(tiff, littleEndian, entry); break;
                    case TagImageLength when firstPage: height = (int)ReadScalar(tiff, littleEndian, entry); break;
                    case 0x0201 when !firstPage: thumbnailOffset = (int)ReadScalar(tiff, littleEndian, entry); break;
                    case 0x0202 when !firstPage: thumbnailLength = (int)ReadScalar(tiff, littleEndian, entry); break;
                }
            }

            if (firstPage)
                info = info with { Ifd1Offset = after };

            next = after;
        }

        info = new ExifInfo
        {
            IsLittleEndian = littleEndian,
            Ifd0Offset = ifd0,
            Ifd1Offset = info.Ifd1Offset,
            Orientation = orientation,
            HasGps = hasGps,
            HasThumbnail = info.Ifd1Offset > 0,
            ThumbnailOffset = thumbnailOffset,
            ThumbnailLength = thumbnailLength,
            IccProfileOffset = iccOffset,
            IccProfileLength = iccLength,
            Photometric = photometric,
            BitsPerSample = bitsPerSample,
            SamplesPerPixel = samplesPerPixel,
            ExtraSampleCount = extraSamples,
            Width = width,
            Height = height,
            PageCount = Math.Max(1, pages),
            ReferencedByteCount = referenced,
        };
        return true;
    }

    public static NormaliseResult Normalise(ReadOnlyMemory<byte> tiff)
    {
        if (tiff.IsEmpty || !TryRead(tiff.Span, out var info))
            return new NormaliseResult(tiff, OrientationRewritten: false, ThumbnailBytesReclaimed: 0);

        var bytes = tiff.ToArray();
        var span = bytes.AsSpan();
        var orientationChanged = TryWriteOrientation(span, info, ExifOrientation.Normal);

        // Dropping the thumbnail means cutting the block off at the point IFD1 starts, and the
        // pointer that announces its existence must go too — otherwise a strict viewer reads outside
        // the block for it. When IFD1 lies among referenced bytes, only the pointer is cleared.
        var removed = 0;
        if (info.Ifd1Offset > 0)
        {
            if (TryIfd0NextPointerPosition(span, info, out var pointerPosition))
                WriteUInt32(span[pointerPosition..], info.IsLittleEndian, 0);

            if (info.Ifd1Offset >= info.ReferencedByteCount && info.Ifd1Offset < bytes.Length)
            {
                removed = bytes.Length - info.Ifd1Offset;
                return new NormaliseResult(bytes.AsMemory(0, info.Ifd1Offset), orientationChanged, removed);
            }
        }

        return new NormaliseResult(bytes, orientationChanged, removed);
    }

    /// <summary>Values outside 1..8 are corruption; 1 is the conventional default, so that is what comes back.</summary>
    public static ExifOrientation NormaliseOrientation(long raw) =>
        raw is < 1 or > 8 ? ExifOrientation.Normal : (ExifOrientation)raw;

    public static bool SwapsAxes(ExifOrientation orientation) =>
        orientation is ExifOrientation.Transpose or ExifOrientation.Rotate90
            or ExifOrientation.Transverse or ExifOrientation.Rotate270;

    private static bool TryWriteOrientation(Span<byte> tiff, ExifInfo info, ExifOrientation value)
    {
        if (!TryReadIfd(tiff, info.IsLittleEndian, info.Ifd0Offset, out var entries, out _, out _))
            return false;

        foreach (var entry in entries)
        {
            if (entry.Tag != TagOrientation)
                continue;

            // The value is rewritten in place inside the entry's four-byte value field, so the
            // file size never changes.
            var valueField = entry.Position + 8;
            if (valueField + 4 > tiff.Length)
                return false;

            switch (entry.Type)
            {
                case TiffType.Short when entry.Count == 1:
                    WriteUInt16(tiff[valueField..], info.IsLittleEndian, (ushort)value);
                    // Zero the unused half so no stale bytes remain in the field.
                    WriteUInt16(tiff[(valueField + 2)..], info.IsLittleEndian, 0);
                    return true;
                case TiffType.Long when entry.Count == 1:
                    WriteUInt32(tiff[valueField..], info.IsLittleEndian, (uint)value);
                    return true;
                default:
                    return false;
            }
        }

        return false;
    }

    private static bool TryIfd0NextPointerPosition(ReadOnlySpan<byte> tiff, ExifInfo info, out int position)
    {
        position = 0;
        if (info.Ifd0Offset + 2 > tiff.Length)
            return false;

        // The chain link sits right after IFD0's entry table.
        var entryCount = ReadUInt16(tiff[info.Ifd0Offset..], info.IsLittleEndian);
        position = info.Ifd0Offset + 2 + entryCount * 12;
        return position + 4 <= tiff.Length;
    }

    private static bool TryReadHeader(ReadOnlySpan<byte> tiff, out bool littleEndian, out int ifd0Offset)
    {
        littleEndian = true;
        ifd0Offset = 0;
        if (tiff.Length < 8)
            return false;

        if (tiff[0] == (byte)'I' && tiff[1] == (byte)'I')
            littleEndian = true;
        else if (tiff[0] == (byte)'M' && tiff[1] == (byte)'M')
            littleEndian = false;
        else
            return false;

        if (ReadUInt16(tiff[2..], littleEndian) != 42)
            return false;

        var offset = ReadUInt32(tiff[4..], littleEndian);
        // The first IFD can never overlap the 2-byte order mark or the rest of the header, and must
        // leave room for an entry count at least.
        if (offset < 8 || offset > (uint)(tiff.Length - 2))
            return false;

        ifd0Offset = (int)offset;
        return true;
    }

    private static bool TryReadIfd(
        ReadOnlySpan<byte> tiff, bool littleEndian, int offset,
        out List<TiffEntry> entries, out int nextIfd, out int ifdEnd)
    {
        entries = [];
        nextIfd = 0;
        ifdEnd = 0;

        if (offset < 8 || offset + 2 > tiff.Length)
            return false;

        var entryCount = ReadUInt16(tiff[offset..], littleEndian);
        // A 4-byte link follows the entries; a table that does not fit inside the block is corrupt.
        var afterTable = offset + 2 + entryCount * 12 + 4;
        if (afterTable > tiff.Length)
            return false;

        ifdEnd = afterTable;

        for (var i = 0; i < entryCount; i++)
        {
            var base_ = offset + 2 + i * 12;
            var tag = ReadUInt16(tiff[base_..], littleEndian);
            var type = (TiffType)ReadUInt16(tiff[(base_ + 2)..], littleEndian);
            var count = (int)ReadUInt32(tiff[(base_ + 4)..], littleEndian);
            var byteLength = SizeOf(type) * Math.Max(0, count);

            // Values of four bytes or fewer are packed into the entry itself; anything larger points
            // at a separate region, which is the whole reason the block must be read rather than
            // streamed through as it is written.
            var valueOffset = byteLength > 4
                ? (int)ReadUInt32(tiff[(base_ + 8)..], littleEndian)
                : base_ + 8;

            entries.Add(new TiffEntry(tag, type, count, byteLength, valueOffset, base_));
        }

        var link = ReadUInt32(tiff[(offset + 2 + entryCount * 12)..], littleEndian);
        nextIfd = link > 0 && link < (uint)tiff.Length ? (int)link : 0;
        return true;
    }

    private static long ReadScalar(ReadOnlySpan<byte> tiff, bool littleEndian, TiffEntry entry)
    {
        if (entry.Count < 1 || entry.ValueOffset < 0)
            return 0;

        return entry.Type switch
        {
            TiffType.Byte or TiffType.SByte or TiffType.Undefined => entry.ValueOffset < tiff.Length ? tiff[entry.ValueOffset] : 0,
            TiffType.Short or TiffType.SShort => entry.ValueOffset + 2 <= tiff.Length ? ReadUInt16(tiff[entry.ValueOffset..], littleEndian) : 0,
            TiffType.Long or TiffType.SLong => entry.ValueOffset + 4 <= tiff.Length ? ReadUInt32(tiff[entry.ValueOffset..], littleEndian) : 0,
            _ => 0,
        };
    }

    /// <summary>The end of the region an entry points at — inline values point nowhere and count as nothing.</summary>
    private static int EntryHighWater(ReadOnlySpan<byte> tiff, TiffEntry entry) =>
        entry.ByteLength <= 4 || entry.ValueOffset <= 0 || entry.ValueOffset > tiff.Length
            ? 0
            : Math.Min(tiff.Length, entry.ValueOffset + entry.ByteLength);

    /// <summary>
    /// EXIF, GPS and interop are separate IFDs that IFD0 (or the EXIF IFD, for interop) points into,
    /// and nothing says they come before or after the IFD that names them — so their positions count
    /// as much as any other bytes a strict-mode viewer will read.
    /// </summary>
    private static int SubIfdHighWater(ReadOnlySpan<byte> tiff, bool littleEndian, int offset) =>
        SubIfdHighWater(tiff, littleEndian, offset, followInterop: true);

    // The interop IFD is a leaf: any interop pointer found inside it is not followed again, so a
    // directory that names itself cannot recurse without end.
    private static int SubIfdHighWater(ReadOnlySpan<byte> tiff, bool littleEndian, int offset, bool followInterop)
    {
        if (!TryReadIfd(tiff, littleEndian, offset, out var entries, out _, out var ifdEnd))
            return 0;

        var high = ifdEnd;
        foreach (var entry in entries)
        {
            high = Math.Max(high, EntryHighWater(tiff, entry));
            if (followInterop && entry.Tag == TagInteropIfdPointer)
                high = Math.Max(high, SubIfdHighWater(tiff, littleEndian, (int)ReadScalar(tiff, littleEndian, entry), followInterop: false));
        }
        return high;
    }

    private static int SizeOf(TiffType type) => type switch
    {
        TiffType.Byte or TiffType.Ascii or TiffType.SByte or TiffType.Undefined => 1,
        TiffType.Short or TiffType.SShort => 2,
        TiffType.Long or TiffType.SLong or TiffType.Float => 4,
        TiffType.Rational or TiffType.SRational or TiffType.Double => 8,
        _ => 1,
    };

    private static ushort ReadUInt16(ReadOnlySpan<byte> span, bool littleEndian) =>
        littleEndian ? System.Buffers.Binary.BinaryPrimitives.ReadUInt16LittleEndian(span)
            : System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(span);

    private static uint ReadUInt32(ReadOnlySpan<byte> span, bool littleEndian) =>
        littleEndian ? System.Buffers.Binary.BinaryPrimitives.ReadUInt32LittleEndian(span)
            : System.Buffers.Binary.BinaryPrimitives.ReadUInt32BigEndian(span);

    private static void WriteUInt16(Span<byte> span, bool littleEndian, ushort value)
    {
        if (littleEndian)
            System.Buffers.Binary.BinaryPrimitives.WriteUInt16LittleEndian(span, value);
        else
            System.Buffers.Binary.BinaryPrimitives.WriteUInt16BigEndian(span, value);
    }

    private static void WriteUInt32(Span<byte> span, bool littleEndian, uint value)
    {
        if (littleEndian)
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32LittleEndian(span, value);
        else
            System.Buffers.Binary.BinaryPrimitives.WriteUInt32BigEndian(span, value);
    }

    private enum TiffType : ushort
    {
        Byte = 1,
        Ascii = 2,
        Short = 3,
        Long = 4,
        Rational = 5,
        SByte = 6,
        Undefined = 7,
        SShort = 8,
        SLong = 9,
        SRational = 10,
        Float = 11,
        Double = 12,
    }

    private readonly record struct TiffEntry(ushort Tag, TiffType Type, int Count, int ByteLength, int ValueOffset, int Position);
}
