// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the decoder — sizes and frame count from a Magick.NET ping, pixels from a Magick.NET read.

using System.Buffers.Binary;
using System.Runtime.InteropServices;
using ImageMagick;
using Windows.Foundation;
using Windows.Storage.Streams;

namespace Windows.Graphics.Imaging;

public sealed class BitmapDecoder
{
    // WINCODEC_ERR_COMPONENTNOTFOUND: what Windows reports for bytes no installed codec reads.
    private const int ComponentNotFound = unchecked((int)0x88982F50);

    // The formats Windows reads out of the box (HEIC with Microsoft's extension installed), by
    // Magick.NET module; the Heic module reads both HEIC and AVIF.
    private static readonly MagickFormat[] Readable =
    [
        MagickFormat.Jpeg, MagickFormat.Png, MagickFormat.Gif, MagickFormat.Bmp,
        MagickFormat.Tiff, MagickFormat.WebP, MagickFormat.Heic,
    ];

    private readonly byte[] _file;

    private BitmapDecoder(byte[] file, IMagickImage first, uint frameCount)
    {
        _file = file;
        PixelWidth = first.Width;
        PixelHeight = first.Height;
        var swapsAxes = first.Orientation is OrientationType.LeftTop or OrientationType.RightTop
            or OrientationType.RightBottom or OrientationType.LeftBottom;
        OrientedPixelWidth = swapsAxes ? PixelHeight : PixelWidth;
        OrientedPixelHeight = swapsAxes ? PixelWidth : PixelHeight;
        FrameCount = frameCount;
    }

    /// <summary>The stored width of the first frame, before any orientation.</summary>
    public uint PixelWidth { get; }

    /// <summary>The stored height of the first frame, before any orientation.</summary>
    public uint PixelHeight { get; }

    /// <summary>The width once the file's EXIF orientation is applied.</summary>
    public uint OrientedPixelWidth { get; }

    /// <summary>The height once the file's EXIF orientation is applied.</summary>
    public uint OrientedPixelHeight { get; }

    /// <summary>Frames of an animation or pages of a multi-page file; 1 for a still image.</summary>
    public uint FrameCount { get; }

    /// <summary>Opens the image held in <paramref name="stream"/> from its position; fails for bytes it cannot read.</summary>
    public static IAsyncOperation<BitmapDecoder> CreateAsync(IRandomAccessStream stream)
    {
        ArgumentNullException.ThrowIfNull(stream);
        var file = stream.ReadToEnd();
        return new TaskAsyncOperation<BitmapDecoder>(Task.Run(() => Open(file)));
    }

    /// <summary>
    /// Decodes the first frame into tightly packed rows of <paramref name="pixelFormat"/>, straight
    /// alpha, with <paramref name="transform"/> applied (flip, then clockwise rotation) and the file's
    /// own orientation tag ignored.
    /// </summary>
    public IAsyncOperation<PixelDataProvider> GetPixelDataAsync(
        BitmapPixelFormat pixelFormat,
        BitmapAlphaMode alphaMode,
        BitmapTransform transform,
        ExifOrientationMode exifOrientationMode,
        ColorManagementMode colorManagementMode)
    {
        ArgumentNullException.ThrowIfNull(transform);
        if (pixelFormat is not (BitmapPixelFormat.Bgra8 or BitmapPixelFormat.Rgba16
            or BitmapPixelFormat.Gray8 or BitmapPixelFormat.Gray16))
        {
            throw new ArgumentOutOfRangeException(nameof(pixelFormat), pixelFormat, "Unsupported pixel format.");
        }

        if (alphaMode != BitmapAlphaMode.Straight)
        {
            throw new ArgumentOutOfRangeException(nameof(alphaMode), alphaMode, "Only straight alpha is supported.");
        }

        if (exifOrientationMode != ExifOrientationMode.IgnoreExifOrientation)
        {
            throw new ArgumentOutOfRangeException(nameof(exifOrientationMode), exifOrientationMode, "Only IgnoreExifOrientation is supported.");
        }

        var flip = transform.Flip;
        var rotation = transform.Rotation;
        return new TaskAsyncOperation<PixelDataProvider>(Task.Run(
            () => new PixelDataProvider(Decode(pixelFormat, flip, rotation, colorManagementMode))));
    }

    private static BitmapDecoder Open(byte[] file)
    {
        var format = MagickFormatInfo.Create(file)?.ModuleFormat ?? MagickFormat.Unknown;
        if (!Readable.Contains(format))
        {
            throw new COMException("No imaging component suitable to complete this operation was found.", ComponentNotFound);
        }

        // A ping reads headers only: every frame's size, no pixels.
        using var frames = new MagickImageCollection();
        frames.Ping(file);
        return new BitmapDecoder(file, frames[0], (uint)frames.Count);
    }

    private byte[] Decode(BitmapPixelFormat pixelFormat, BitmapFlip flip, BitmapRotation rotation, ColorManagementMode colorManagementMode)
    {
        // Magick.NET never applies the EXIF orientation on its own (that would take AutoOrient).
        using var image = new MagickImage(_file, new MagickReadSettings { FrameIndex = 0, FrameCount = 1 });

        if (colorManagementMode == ColorManagementMode.ColorManageToSRgb && image.GetColorProfile() != null)
        {
            image.TransformColorSpace(ColorProfiles.SRGB);
        }

        if (image.ColorSpace is not (ColorSpace.sRGB or ColorSpace.RGB or ColorSpace.Gray or ColorSpace.LinearGray
            or ColorSpace.Transparent or ColorSpace.Undefined))
        {
            // CMYK (and any other non-RGB encoding) turned into RGB by plain arithmetic.
            image.ColorSpace = ColorSpace.sRGB;
        }

        var gray = pixelFormat is BitmapPixelFormat.Gray8 or BitmapPixelFormat.Gray16;
        if (gray && image.ColorSpace is not (ColorSpace.Gray or ColorSpace.LinearGray))
        {
            image.Grayscale();
        }

        switch (flip)
        {
            case BitmapFlip.Horizontal:
                image.Flop();
                break;
            case BitmapFlip.Vertical:
                image.Flip();
                break;
        }

        switch (rotation)
        {
            case BitmapRotation.Clockwise90Degrees:
                image.Rotate(90);
                break;
            case BitmapRotation.Clockwise180Degrees:
                image.Rotate(180);
                break;
            case BitmapRotation.Clockwise270Degrees:
                image.Rotate(270);
                break;
        }

        using var pixels = image.GetPixelsUnsafe();
        var mapping = gray ? "R" : pixelFormat == BitmapPixelFormat.Bgra8 ? "BGRA" : "RGBA";
        if (pixelFormat is BitmapPixelFormat.Bgra8 or BitmapPixelFormat.Gray8)
        {
            return pixels.ToByteArray(mapping) ?? throw new InvalidOperationException("Magick.NET returned no pixels.");
        }

        var values = pixels.ToShortArray(mapping) ?? throw new InvalidOperationException("Magick.NET returned no pixels.");
        var bytes = new byte[values.Length * 2];
        for (var i = 0; i < values.Length; i++)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(bytes.AsSpan(i * 2), values[i]);
        }

        return bytes;
    }
}
