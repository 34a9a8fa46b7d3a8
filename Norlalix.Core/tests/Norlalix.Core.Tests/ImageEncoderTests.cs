/*
 * Checks the encoders end to end by building pictures with Magick.NET, decoding them through the
 * WIC decoder and the catalog's decode rules, encoding them with the registry's encoder for a
 * format, and reading the bytes back with Magick.NET to inspect them. Every encode starts from the
 * request the encoder builds from the catalog's default preset, and each test changes only the
 * fields it is about. The tests cover size and alpha, the effect of JPEG quality, colour profile
 * and EXIF handling, lossless JPEG optimising and cancelling an encode.
 */
using ImageMagick;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

public class ImageEncoderTests
{
    private static readonly PresetCatalog Catalog = EngineRun.Catalog;
    private static readonly Preset Balanced = Catalog.ResolveDefaultPreset()!;
    private static readonly ImageEncoderRegistry Encoders = ImageEncoderRegistry.CreateDefault();

    [Theory]
    [InlineData(ImageFormat.Jpeg, false)]
    [InlineData(ImageFormat.Png, true)]
    [InlineData(ImageFormat.Webp, true)]
    [InlineData(ImageFormat.Avif, true)]
    public async Task EncodesBackToTheSameSizeKeepingTransparency(ImageFormat format, bool transparent)
    {
        // In the transparent picture the left 32 of the 64 columns are clear, which is what the
        // alpha checks below rely on.
        using var source = await DecodeAsync(transparent ? TestImages.Transparent(64, 48) : TestImages.Picture(64, 48));

        // The identity adjustment encodes with the preset's own request, unchanged.
        using var encoded = await EncodeAsync(source, format, request => request);
        using var output = new MagickImage(encoded.Bytes.Span);

        Assert.Equal((64u, 48u), (output.Width, output.Height));
        Assert.Equal(transparent, output.HasAlpha);
        if (transparent)
        {
            using var pixels = output.GetPixels();
            // Pixel (2,2) lies in the clear left half and pixel (60,2) in the opaque right half,
            // so one transparent and one opaque alpha are checked.
            Assert.Equal(0, pixels.GetPixel(2, 2).ToColor()!.A);
            Assert.Equal(255, pixels.GetPixel(60, 2).ToColor()!.A);
        }
    }

    [Fact]
    public async Task LowerJpegQualityGivesFewerBytes()
    {
        using var source = await DecodeAsync(TestImages.Picture(200, 150));

        // Both encodes share one decoded source and differ only in quality, so the byte counts can
        // be compared directly.
        using var low = await EncodeAsync(source, ImageFormat.Jpeg, request => request with { Quality = 0.3 });
        using var high = await EncodeAsync(source, ImageFormat.Jpeg, request => request with { Quality = 0.9 });

        Assert.True(low.ByteLength < high.ByteLength, $"{low.ByteLength} >= {high.ByteLength}");
    }

    [Theory]
    [InlineData(ImageFormat.Jpeg, false)]
    [InlineData(ImageFormat.Png, false)]
    [InlineData(ImageFormat.Png, true)]
    [InlineData(ImageFormat.Webp, false)]
    [InlineData(ImageFormat.Avif, false)]
    public async Task ProfileIsAlwaysWrittenAndExifOnlyWhenThePolicyKeepsIt(ImageFormat format, bool greyInRgb)
    {
        using var picture = TestImages.Picture(64, 48).WithOrientation(1);
        if (greyInRgb)
        {
            // A black-and-white photograph stored as RGB, as cameras write it.
            picture.Grayscale();
            // PNG colour type 2 is truecolour without alpha, so the grey pixels are written as
            // three channels.
            picture.Settings.SetDefine(MagickFormat.Png, "color-type", "2");
        }

        using (var profile = typeof(PresetCatalog).Assembly.GetManifestResourceStream("Norlalix.Core.Resources.sRGB.icc")!)
        {
            picture.SetProfile(new ColorProfile(profile));
        }

        var exif = picture.GetExifProfile()!;
        exif.SetValue(ExifTag.Artist, "Norlalix");
        picture.SetProfile(exif);
        using var source = await DecodeAsync(picture, greyInRgb ? MagickFormat.Png : MagickFormat.Jpeg);
        // The grey-in-RGB case must still decode to four-channel Bgra8, so the encoders get the
        // same layout in every case.
        Assert.Equal(PixelLayout.Bgra8, source.Layout);

        // One decoded source is encoded once per policy, so the two results differ only in the
        // metadata policy.
        foreach (var policy in new[] { MetadataPolicy.KeepOptional, MetadataPolicy.StripOptional })
        {
            using var encoded = await EncodeAsync(source, format, request => request with { MetadataPolicy = policy });
            using var output = new MagickImage(encoded.Bytes.Span);

            Assert.NotNull(output.GetColorProfile());
            // The colour profile must be there under both policies, while the Artist tag must
            // appear only under KeepOptional.
            Assert.Equal(policy == MetadataPolicy.KeepOptional, output.GetExifProfile()?.GetValue(ExifTag.Artist) is not null);
        }
    }

    [Fact]
    public async Task LosslessJpegOptimiseKeepsEveryPixel()
    {
        using var picture = TestImages.Picture(120, 80);
        var original = picture.ToByteArray(MagickFormat.Jpeg);

        using var optimised = await new JpegImageEncoder().OptimiseAsync(original, progressive: true, CancellationToken.None);

        using var before = new MagickImage(original);
        using var after = new MagickImage(optimised.Bytes.Span);
        // The Absolute metric counts the pixels that differ, so zero means every pixel came
        // through unchanged.
        Assert.Equal(0d, before.Compare(after, ErrorMetric.Absolute));
    }

    [Fact]
    public async Task CancellingStopsAnEncodeUnderWay()
    {
        // A 3200×2400 source with effort 6 keeps the WebP encode busy long enough for the cancel
        // at 50 ms to arrive while it is still running.
        using var source = await DecodeAsync(TestImages.Picture(3200, 2400));
        using var cancel = new CancellationTokenSource();

        // A thread of its own, so a busy thread pool cannot hold the cancel back until the encode is done.
        new Thread(() => { Thread.Sleep(50); cancel.Cancel(); }).Start();

        // ThrowsAnyAsync also accepts subclasses such as TaskCanceledException.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() =>
            Encoders.Resolve(ImageFormat.Webp).EncodeAsync(
                source, Encoders.Resolve(ImageFormat.Webp).BuildRequest(Balanced, Catalog) with { Effort = 6 }, cancel.Token));
    }

    /// <summary>
    /// Takes ownership of the image: it is serialised in the given format (PNG unless set) and
    /// disposed before the bytes are decoded.
    /// </summary>
    private static async Task<DecodedImage> DecodeAsync(MagickImage image, MagickFormat format = MagickFormat.Png)
    {
        using var file = new MemoryStream(image.ToByteArray(format));
        image.Dispose();
        return await new WicImageDecoder().DecodeAsync(
            file, new DecodeOptions { Rules = Catalog.Decode, ColorManagement = Catalog.ColorManagement }, CancellationToken.None);
    }

    /// <summary>
    /// The adjust function receives the preset's request and returns the one that is actually
    /// encoded.
    /// </summary>
    private static Task<EncodedImage> EncodeAsync(DecodedImage source, ImageFormat format, Func<EncodeRequest, EncodeRequest> adjust)
    {
        var encoder = Encoders.Resolve(format);
        return encoder.EncodeAsync(source, adjust(encoder.BuildRequest(Balanced, Catalog)), CancellationToken.None);
    }
}
