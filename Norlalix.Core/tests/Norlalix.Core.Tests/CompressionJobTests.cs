/*
 * Writes JPEG, PNG, WebP, BMP and TIFF pictures with ImageMagick into fresh folders and runs them
 * through the engine. Each run uses the catalog's default preset or a custom, target-size or
 * lossless mode. The tests then read the outputs back to check status, byte counts, extension,
 * format, size and pixels. CompressAsync is the route into the engine everywhere except the
 * folder-tree test's last job, which builds its job with no settings.
 */
using ImageMagick;
using Norlalix.Core.Formatting;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

/// <summary>Compress jobs (E1-E5, E8) run through <c>BatchEngine.RunAsync</c> as the app runs them.</summary>
public class CompressionJobTests
{
    /// <summary>
    /// A null mode means the preset. The convert settings go in on every call, with JPEG unless a
    /// format is given, yet the preset test expects PNG and WebP inputs to keep their own formats.
    /// </summary>
    private static Task<IReadOnlyList<ImageJobResult>> CompressAsync(string input, CompressionMode? mode = null, Operation operation = Operation.Compress, ImageFormat format = ImageFormat.Jpeg) =>
        EngineRun.ResultsAsync(EngineRun.Job(operation, [input],
            compress: new CompressSettings { PresetId = EngineRun.Catalog.DefaultPreset, Compression = mode ?? CompressionMode.Preset },
            convert: new ConvertSettings { Format = format }));

    /// <summary>
    /// The source is 480×360 at quality 95 by default, which the tests expect the preset to shrink;
    /// the name may include subfolders.
    /// </summary>
    private static string Jpeg(string folder, uint quality = 95, string name = "photo.jpg")
    {
        using var picture = TestImages.Picture(480, 360);
        return TestImages.Write(folder, name, picture, MagickFormat.Jpeg, quality);
    }

    /// <summary>
    /// ErrorMetric.Absolute counts differing pixels, so zero means both files decode to the same
    /// pixels.
    /// </summary>
    private static void AssertSamePixels(string expected, string actual)
    {
        using var a = new MagickImage(expected);
        using var b = new MagickImage(actual);
        Assert.Equal(0d, a.Compare(b, ErrorMetric.Absolute));
    }

    [Fact]
    public async Task FolderTreeKeepsNestedFoldersAndSkipsItsOwnOutputFolderNextRun()
    {
        var root = TestImages.NewFolder();
        Jpeg(root, name: "a.jpg");
        Jpeg(root, name: Path.Combine("sub", "deeper", "b.jpg"));

        // The second run finds the first run's stamped folder under root, yet must still pick up
        // only the two sources.
        var first = await CompressAsync(root);
        var second = await CompressAsync(root);

        foreach (var results in new[] { first, second })
        {
            // Each output path is split into segments below root. Segment 0 must be the stamped
            // batch folder and the rest the source's own path, rejoined with '/' so the expected
            // strings hold on any platform.
            var outputs = results.Select(r => Path.GetRelativePath(root, r.OutputPath!).Split(Path.DirectorySeparatorChar)).ToList();
            Assert.Equal(2, outputs.Count);
            Assert.All(outputs, o => Assert.Matches(@"^Norlalix \d{4}-\d{2}-\d{2} \d{2}\.\d{2}\.\d{2}", o[0]));
            Assert.Equal(["a.jpg", "sub/deeper/b.jpg"], outputs.Select(o => string.Join('/', o.Skip(1))).Order());
        }

        // Two folders dropped together keep their names, so their same-named files do not overwrite each other.
        var (trip1, trip2) = (Path.Combine(root, "trip1"), Path.Combine(root, "trip2"));
        Jpeg(trip1, name: "a.jpg");
        Jpeg(trip2, name: "a.jpg");
        // This counts distinct paths that exist, so had both a.jpg files landed on one path the
        // count would be 1.
        var both = await EngineRun.ResultsAsync(EngineRun.Job(Operation.Compress, [trip1, trip2]));
        Assert.Equal(2, both.Select(r => r.OutputPath).Distinct().Count(File.Exists));
    }

    [Fact]
    public async Task PresetCompressesEachFormatInPlaceOfItselfAndMapsBmpAndTiffToPng()
    {
        var folder = TestImages.NewFolder();
        using var picture = TestImages.Picture(480, 360);
        Jpeg(folder);
        TestImages.Write(folder, "photo.png", picture, MagickFormat.Png, quality: 10);
        TestImages.Write(folder, "photo.webp", picture, MagickFormat.WebP, quality: 95);
        TestImages.Write(folder, "photo.bmp", picture, MagickFormat.Bmp3);
        TestImages.Write(folder, "scan.tiff", picture, MagickFormat.Tiff);

        // Five files in one folder. BMP and TIFF are expected to come out as PNG, and the rest
        // keep their format and extension.
        var results = await CompressAsync(folder);

        var expected = new Dictionary<string, (MagickFormat Format, string Extension)>
        {
            ["photo.jpg"] = (MagickFormat.Jpeg, ".jpg"),
            ["photo.png"] = (MagickFormat.Png, ".png"),
            ["photo.webp"] = (MagickFormat.WebP, ".webp"),
            ["photo.bmp"] = (MagickFormat.Png, ".png"),
            ["scan.tiff"] = (MagickFormat.Png, ".png"),
        };
        Assert.Equal(expected.Keys.Order(), results.Select(r => Path.GetFileName(r.SourcePath)).Order());
        foreach (var result in results)
        {
            var (format, extension) = expected[Path.GetFileName(result.SourcePath)];
            Assert.Equal(ProcessStatus.Saved, result.Status);
            // Every output must be strictly smaller, and the reported size must equal the written
            // file's length.
            Assert.True(result.OutputBytes < result.OriginalBytes, result.SourcePath);
            Assert.Equal(new FileInfo(result.OutputPath!).Length, result.OutputBytes);
            Assert.Equal(extension, Path.GetExtension(result.OutputPath));
            using var decoded = new MagickImage(result.OutputPath!);
            Assert.Equal(format, decoded.Format);
            Assert.Equal((480u, 360u), (decoded.Width, decoded.Height));
        }
    }

    [Fact]
    public async Task LowerCustomQualityGivesFewerBytes()
    {
        var source = Jpeg(TestImages.NewFolder());

        // Custom quality 30 against 85 on the same source must give strictly fewer bytes.
        var low = (await CompressAsync(source, CompressionMode.Custom(30))).Single();
        var high = (await CompressAsync(source, CompressionMode.Custom(85))).Single();

        Assert.Equal(ProcessStatus.Saved, low.Status);
        Assert.Equal(ProcessStatus.Saved, high.Status);
        Assert.True(low.OutputBytes < high.OutputBytes, $"{low.OutputBytes} vs {high.OutputBytes}");
    }

    [Fact]
    public async Task TargetSizeFitsTheBudgetOrReportsOverTargetWithTheCatalogMessage()
    {
        var source = Jpeg(TestImages.NewFolder());
        long original = new FileInfo(source).Length;

        // A budget of a tenth of the source must be met with a non-empty output.
        var fits = (await CompressAsync(source, CompressionMode.TargetSize(original / 10))).Single();
        Assert.Equal(ProcessStatus.Saved, fits.Status);
        Assert.InRange(fits.OutputBytes, 1, original / 10);

        // 2,000 bytes is more than this picture is expected to reach. The result is OverTarget,
        // yet the file is still written and SavedBytes is the original minus the output bytes.
        const long tiny = 2_000;
        var over = (await CompressAsync(source, CompressionMode.TargetSize(tiny))).Single();
        Assert.Equal(ProcessStatus.OverTarget, over.Status);
        Assert.True(over.OutputBytes > tiny && File.Exists(over.OutputPath));
        Assert.Equal(original - over.OutputBytes, over.SavedBytes);
        // The message must be the catalog's floor template with both placeholders filled by
        // ByteSize.Format.
        Assert.Equal(
            EngineRun.Catalog.TargetSize.OnFloorReached!.MessageTemplate!
                .Replace("{actualSize}", ByteSize.Format(over.OutputBytes))
                .Replace("{budgetSize}", ByteSize.Format(tiny)),
            over.Message);
    }

    [Fact]
    public async Task LosslessKeepsEveryPixelOfJpegAndPng()
    {
        var folder = TestImages.NewFolder();
        using var picture = TestImages.Picture(480, 360);
        var jpeg = Jpeg(folder);
        var png = TestImages.Write(folder, "photo.png", picture, MagickFormat.Png, quality: 10);

        // Lossless must shrink both the JPEG and the PNG while keeping their extensions and every
        // pixel.
        var results = await CompressAsync(folder, CompressionMode.Lossless);

        foreach (var source in new[] { jpeg, png })
        {
            var result = results.Single(r => r.SourcePath == source);
            Assert.Equal(ProcessStatus.Saved, result.Status);
            Assert.True(result.OutputBytes < result.OriginalBytes);
            Assert.Equal(Path.GetExtension(source), Path.GetExtension(result.OutputPath));
            AssertSamePixels(source, result.OutputPath!);
        }
    }

    [Fact]
    public async Task AlreadySmallFileIsKeptButARequestedConversionMayBeLarger()
    {
        // At quality 20 the preset has nothing to gain, so the result is Kept and the output is a
        // byte-for-byte copy.
        var source = Jpeg(TestImages.NewFolder(), quality: 20);

        var kept = (await CompressAsync(source)).Single();
        Assert.Equal(ProcessStatus.Kept, kept.Status);
        Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(kept.OutputPath!));

        // An explicit conversion to PNG is still written though it exceeds the source, and it is
        // reported as Larger.
        var larger = (await CompressAsync(source, operation: Operation.Convert, format: ImageFormat.Png)).Single();
        Assert.Equal(ProcessStatus.Larger, larger.Status);
        Assert.Equal(".png", Path.GetExtension(larger.OutputPath));
        Assert.True(new FileInfo(larger.OutputPath!).Length > kept.OriginalBytes);
    }
}
