/*
 * Decodes images made with Magick.NET through WicImageDecoder with the catalog's decode and colour
 * rules, and checks orientation, alpha layout and refusal of unreadable bytes.
 */
using ImageMagick;
using Norlalix.Core.Imaging;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

public class WicImageDecoderTests
{
    private static readonly PresetCatalog Catalog = new PresetCatalogLoader().Load();

    private static readonly DecodeOptions Options = new() { Rules = Catalog.Decode, ColorManagement = Catalog.ColorManagement };

    [Fact]
    public async Task JpegWithOrientationSixDecodesToTheRotatedSize()
    {
        // Orientation 6 is a quarter turn, so the stored 60×40 picture must come out as 40×60.
        using var picture = TestImages.Picture(60, 40).WithOrientation(6);
        using var file = new MemoryStream(picture.ToByteArray(MagickFormat.Jpeg));

        using var decoded = await new WicImageDecoder().DecodeAsync(file, Options, CancellationToken.None);

        Assert.Equal((40, 60), (decoded.PixelWidth, decoded.PixelHeight));
        Assert.Equal(ExifOrientation.Rotate90, decoded.SourceOrientation);
    }

    [Fact]
    public async Task PngWithRealTransparencyDecodesToBgraWithTransparency()
    {
        using var picture = TestImages.Transparent(32, 16);
        using var file = new MemoryStream(picture.ToByteArray(MagickFormat.Png));

        using var decoded = await new WicImageDecoder().DecodeAsync(file, Options, CancellationToken.None);

        Assert.Equal(PixelLayout.Bgra8, decoded.Layout);
        Assert.True(decoded.HasTransparency);
        // In the Bgra8 layout byte 3 is the alpha of the top-left pixel, which lies in the clear
        // half. Byte Stride−1 is the alpha of the last pixel in the first row, which lies in the
        // opaque half.
        Assert.Equal(0, decoded.Pixels.Span[3]);
        Assert.Equal(255, decoded.Pixels.Span[decoded.Stride - 1]);
    }

    [Fact]
    public async Task BytesThatAreNoImageAreRefused()
    {
        // These bytes match no image signature, so the decoder must reject them with its own
        // exception type.
        using var file = new MemoryStream("no image format starts like this"u8.ToArray());

        await Assert.ThrowsAsync<UnsupportedImageFormatException>(
            () => new WicImageDecoder().DecodeAsync(file, Options, CancellationToken.None));
    }
}
