/*
 * Runs whole batches through BatchEngine. Each test makes its inputs with TestImages and
 * ImageMagick, builds a job with EngineRun.Job, runs it and reads the written files back with
 * ImageMagick. The local RunAsync builds its own engine so a test can cancel mid-run and inspect
 * every event. ExifWithThumbnail hand-writes the EXIF block the orientation test needs. The log
 * test drives RingBufferDiagnosticLog directly.
 */
using System.Globalization;
using System.Text;
using ImageMagick;
using Norlalix.Core.Batch;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

/// <summary>The engine's jobs E6, E7 and E9-E14 run end to end through <see cref="BatchEngine.RunAsync"/>.</summary>
public class EngineJobTests
{
    /// <summary>
    /// The assertions assume the transparent fixture is see-through near x=8 and opaque and
    /// blue-heavy near x=56; the loose bounds allow for JPEG error. With no flatten colour, the
    /// file must fail with the exception's message and no output path.
    /// </summary>
    [Fact]
    public async Task E6_TransparentPngToJpegIsFlattenedOntoTheColourAndFailsWithoutOne()
    {
        using var logo = TestImages.Transparent(64, 48);
        var png = TestImages.Write(TestImages.NewFolder(), "logo.png", logo, MagickFormat.Png);

        var red = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Convert, [png],
            shared: new SharedSettings { FlattenBackground = new Rgb24(255, 0, 0) }))).Single();
        using var output = new MagickImage(red.OutputPath!);
        Assert.Equal(MagickFormat.Jpeg, output.Format);
        using var pixels = output.GetPixels();
        var (behind, picture) = (pixels.GetPixel(8, 24).ToColor()!, pixels.GetPixel(56, 24).ToColor()!);
        Assert.True(behind is { R: > 240, G: < 15, B: < 15 } && picture.B > 100, $"{behind} {picture}");

        var none = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Convert, [png]))).Single();
        Assert.Equal((ProcessStatus.Failed, new BackgroundColourRequiredException().Message, null), (none.Status, none.Message, none.OutputPath));
    }

    /// <summary>
    /// The source is 400×300. Width 200 keeps 4:3 for 200×150. Height 100 gives 400×100/300 =
    /// 133.3, written as 133. Longest edge 80 gives 80×60, and 25% gives 100×75. Exact 100 gives a
    /// 100×100 square. Width 800 would enlarge, so the size stays 400×300.
    /// </summary>
    [Theory]
    [InlineData("width", 200, 200, 150)]
    [InlineData("height", 100, 133, 100)]
    [InlineData("longest", 80, 80, 60)]
    [InlineData("percent", 25, 100, 75)]
    [InlineData("exact", 100, 100, 100)]
    [InlineData("width", 800, 400, 300)]
    public async Task E7_ResizeGivesTheRequestedSizeAndNeverUpscales(string mode, int value, int width, int height)
    {
        using var picture = TestImages.Picture(400, 300);
        var jpeg = TestImages.Write(TestImages.NewFolder(), "photo.jpg", picture, MagickFormat.Jpeg);
        var request = mode switch
        {
            "width" => ResizeRequest.Width(value),
            "height" => ResizeRequest.Height(value),
            "longest" => ResizeRequest.LongestEdge(value),
            "percent" => ResizeRequest.Percentage(value),
            _ => ResizeRequest.ExactSize(value, value),
        };

        var result = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Resize, [jpeg], resize: new ResizeSettings { Resize = request }))).Single();

        var written = new MagickImageInfo(result.OutputPath!);
        Assert.Equal((width, height), ((int)written.Width, (int)written.Height));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task E9_OrientationIsAppliedThumbnailDroppedProfileKeptAndOptionalMetadataStrippedOnRequest(bool strip)
    {
        // The gradient runs blue (top) to orange (bottom); orientation 6 turns the top to the right.
        using var picture = TestImages.Picture(300, 200);
        using var thumbnail = TestImages.Picture(30, 20);
        // The EXIF block states orientation 6 and carries a 30×20 JPEG thumbnail. An Adobe RGB
        // profile and a minimal XMP packet follow, so each kind of metadata can be checked.
        picture.SetProfile(new ExifProfile(ExifWithThumbnail(6, thumbnail.ToByteArray(MagickFormat.Jpeg))));
        picture.Orientation = OrientationType.RightTop;
        picture.SetProfile(ColorProfiles.AdobeRGB1998);
        picture.SetProfile(new XmpProfile(Encoding.UTF8.GetBytes(
            "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\"><rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\"/></x:xmpmeta>")));
        var jpeg = TestImages.Write(TestImages.NewFolder(), "turned.jpg", picture, MagickFormat.Jpeg, quality: 98);
        // Guards the fixture: the written JPEG must still hold the thumbnail, or the zero-length
        // check below would prove nothing.
        using (var source = new MagickImage(jpeg))
        {
            Assert.True(source.GetExifProfile()!.ThumbnailLength > 0);
        }

        var result = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Compress, [jpeg],
            shared: new SharedSettings { StripMetadata = strip }))).Single();

        Assert.Equal(ProcessStatus.Saved, result.Status);
        using var output = new MagickImage(result.OutputPath!);
        Assert.Equal((200u, 300u), (output.Width, output.Height));
        using var pixels = output.GetPixels();
        // Across row 150 the left edge must be the orange end and the right edge the blue top,
        // where a clockwise turn puts them; 300×200 has become 200×300.
        var (left, right) = (pixels.GetPixel(0, 150).ToColor()!, pixels.GetPixel(199, 150).ToColor()!);
        Assert.True(left.R > left.B && right.B > right.R, "the picture was not turned clockwise");
        // The ICC profile is kept byte for byte whether or not metadata is stripped.
        Assert.Equal(ColorProfiles.AdobeRGB1998.ToByteArray(), output.GetColorProfile()?.ToByteArray());
        var exif = output.GetExifProfile();
        if (strip)
        {
            Assert.Null(exif);
            Assert.Null(output.GetXmpProfile());
        }
        else
        {
            // Kept EXIF must say orientation 1, since the pixels are already turned, and must no
            // longer hold the thumbnail.
            Assert.Equal((ushort)1, exif!.GetValue(ExifTag.Orientation)!.Value);
            Assert.Equal(0u, exif.ThumbnailLength);
            Assert.NotNull(output.GetXmpProfile());
        }
    }

    /// <summary>
    /// The source sits at trip/photo.jpg under the dropped root. Each mode must keep the trip
    /// folder: under the stamped folder inside root, under the chosen folder, or beside the source.
    /// </summary>
    [Theory]
    [InlineData(OutputMode.BatchFolder, "")]
    [InlineData(OutputMode.Folder, "_small")]
    [InlineData(OutputMode.InPlace, "_small")]
    public async Task E10_OutputsArePlacedPerDestinationWithTheSuffix(OutputMode mode, string suffix)
    {
        var (root, chosen) = (TestImages.NewFolder(), TestImages.NewFolder());
        using var picture = TestImages.Picture(200, 150);
        TestImages.Write(root, Path.Combine("trip", "photo.jpg"), picture, MagickFormat.Jpeg, quality: 98);
        var destination = mode switch
        {
            OutputMode.BatchFolder => OutputDestination.BatchFolder,
            OutputMode.Folder => new OutputDestination { Mode = mode, FolderPath = chosen },
            _ => new OutputDestination { Mode = mode },
        };

        var result = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Compress, [root],
            shared: new SharedSettings { Destination = destination, FileNameSuffix = suffix }))).Single();

        var folder = mode switch
        {
            OutputMode.BatchFolder => Directory.GetDirectories(root, "Norlalix *").Single(),
            OutputMode.Folder => chosen,
            _ => root,
        };
        Assert.Equal(Path.Combine(folder, "trip", "photo" + suffix + ".jpg"), result.OutputPath);
        Assert.True(File.Exists(result.OutputPath));
        if (mode == OutputMode.BatchFolder)
        {
            // The batch folder's name must parse as 'Norlalix' plus a local timestamp taken within
            // the minute before this check.
            var stamp = DateTime.ParseExact(Path.GetFileName(folder), "'Norlalix' yyyy-MM-dd HH.mm.ss", CultureInfo.InvariantCulture);
            Assert.InRange(DateTime.Now - stamp, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }
    }

    [Fact]
    public async Task E11_AnimatedGifIsCopiedUnchanged()
    {
        using var frames = new MagickImageCollection();
        for (var i = 0; i < 3; i++)
        {
            frames.Add(new MagickImage(new MagickColor((byte)(i * 100), 80, 200), 32, 32) { AnimationDelay = 10 });
        }

        var gif = Path.Combine(TestImages.NewFolder(), "spin.gif");
        frames.Write(gif, MagickFormat.Gif);

        var result = (await EngineRun.ResultsAsync(EngineRun.Job(Operation.Compress, [gif]))).Single();

        // A three-frame file is kept with the MultiFrameImageException message and copied byte for
        // byte.
        Assert.Equal((ProcessStatus.Kept, new MultiFrameImageException(3).Message), (result.Status, result.Message));
        Assert.Equal(File.ReadAllBytes(gif), File.ReadAllBytes(result.OutputPath!));

        // A copy that cannot be written is a failed row, and the batch goes on.
        var taken = Path.Combine(TestImages.NewFolder(), "taken");
        // An empty file named taken stands where the output folder should go, so the copy cannot
        // be written. The run must finish uncancelled with one failed row.
        File.WriteAllText(taken, "");
        var blocked = (await EngineRun.RunAsync(EngineRun.Job(Operation.Compress, [gif], shared: new SharedSettings
        {
            Destination = new OutputDestination { Mode = OutputMode.Folder, FolderPath = taken },
        })))[^1].Completed!.Value;
        Assert.Equal((false, ProcessStatus.Failed), (blocked.WasCancelled, blocked.Results.Single().Status));
    }

    [Fact]
    public async Task DamagedImageIsAFailedRowAndTheBatchGoesOn()
    {
        var folder = TestImages.NewFolder();
        using var picture = TestImages.Picture(64, 48);
        TestImages.Write(folder, "good.png", picture, MagickFormat.Png);
        var png = picture.ToByteArray(MagickFormat.Png);
        // idat points at the chunk type, so +12 skips the type and the first 8 bytes of compressed
        // data. Forty bytes of 0xFF there spoil the data while the signature and earlier chunks
        // stay intact.
        var idat = png.AsSpan().IndexOf("IDAT"u8);
        png.AsSpan(idat + 12, 40).Fill(0xFF);
        File.WriteAllBytes(Path.Combine(folder, "damaged.png"), png);
        File.WriteAllBytes(Path.Combine(folder, "truncated.jpg"), picture.ToByteArray(MagickFormat.Jpeg)[..20]);

        var completed = (await EngineRun.RunAsync(EngineRun.Job(Operation.Compress, [folder])))[^1].Completed!.Value;

        Assert.False(completed.WasCancelled);
        // Results are sorted by name, so the check does not depend on the order in which the
        // engine finished the files.
        Assert.Equal(
            [("damaged.png", ProcessStatus.Failed), ("good.png", ProcessStatus.Saved), ("truncated.jpg", ProcessStatus.Failed)],
            completed.Results.Select(r => (Path.GetFileName(r.SourcePath), r.Status)).Order());
    }

    [Fact]
    public async Task E12_ProgressEndsInFinishedWithTotalsAndACancelledRunSaysSo()
    {
        var root = TestImages.NewFolder();
        using var picture = TestImages.Picture(120, 90);
        var files = Enumerable.Range(0, 3).Select(i => TestImages.Write(root, $"p{i}.jpg", picture, MagickFormat.Jpeg, quality: 98)).ToList();
        var job = EngineRun.Job(Operation.Compress, [root]);

        // The events must open with Started, include three FileFinished, and end with a Progress
        // of 3 of 3 followed by Finished.
        var events = await RunAsync(job, cancelOnStart: false);

        Assert.Equal(3, events[0].Started!.Value.TotalFiles);
        Assert.Equal(3, events.Count(e => e.Kind == BatchEventKind.FileFinished));
        var (last, progress) = (events[^1].Completed!.Value, events[^2].Progress!.Value);
        Assert.Equal(BatchEventKind.Finished, events[^1].Kind);
        Assert.False(last.WasCancelled);
        Assert.Equal(3, last.Results.Count);
        Assert.Equal((3, 3), (progress.Completed, progress.Total));
        // The progress byte totals must equal the sum of the source sizes and the sum of the
        // results' output bytes.
        Assert.Equal((files.Sum(f => new FileInfo(f).Length), last.Results.Sum(r => r.OutputBytes)), (progress.OriginalBytes, progress.OutputBytes));

        // Cancelling right after Started still ends in Finished, marked cancelled, with fewer than
        // 3 results; some files may already be done, so zero is not required.
        var cancelled = (await RunAsync(job, cancelOnStart: true))[^1];
        Assert.Equal(BatchEventKind.Finished, cancelled.Kind);
        Assert.True(cancelled.Completed!.Value.WasCancelled);
        Assert.True(cancelled.Completed.Value.Results.Count < 3);
    }

    [Fact]
    public async Task E14_DiagnosticLogRedactsPathsAndExportsItsLatestLines()
    {
        // Capacity 2 keeps only the two newest of three lines, so the first line is gone from the
        // export.
        var log = new RingBufferDiagnosticLog(capacity: 2);
        log.Write(DiagnosticLevel.Information, "the oldest line");
        log.Write(DiagnosticLevel.Warning, @"C:\Users\alice\Pictures\beach.jpg was skipped");
        log.Write(DiagnosticLevel.Error, "/home/alice/photos/cat.png failed", new IOException("/home/alice/photos/ is locked"));
        var path = Path.Combine(TestImages.NewFolder(), "log.txt");

        await log.ExportAsync(path, CancellationToken.None);

        var lines = File.ReadAllLines(path);
        // No user folder name may appear: Windows and Unix paths both shrink to their file names.
        Assert.DoesNotContain(lines, line => line.Contains("alice") || line.Contains("the oldest line"));
        Assert.EndsWith("WARN beach.jpg was skipped", lines[^2]);
        // The folder inside the exception's message becomes (folder), and the levels are written
        // as WARN and ERROR; lines are checked from the end of the file.
        Assert.EndsWith("ERROR cat.png failed [IOException: (folder) is locked]", lines[^1]);
    }

    /// <summary>Runs the job as <see cref="EngineRun.RunAsync"/> does, cancelling as soon as the scan reports.</summary>
    private static async Task<List<BatchEvent>> RunAsync(BatchJob job, bool cancelOnStart)
    {
        var log = new RingBufferDiagnosticLog();
        var engine = new BatchEngine(new ImageSourceCollector(log), ImagePipeline.CreateDefault(EngineRun.Catalog, log), log: log);
        using var cancel = new CancellationTokenSource();
        var events = new List<BatchEvent>();
        // The token is cancelled inside the loop, after Started has been handed out, so the scan
        // has already counted the files. The loop never breaks, so every later event down to
        // Finished is collected.
        await foreach (var batchEvent in engine.RunAsync(job, cancel.Token))
        {
            events.Add(batchEvent);
            if (cancelOnStart && batchEvent.Kind == BatchEventKind.Started)
            {
                cancel.Cancel();
            }
        }

        return events;
    }

    /// <summary>An EXIF block (little-endian TIFF) with an orientation in IFD0 and a JPEG thumbnail in IFD1.</summary>
    private static byte[] ExifWithThumbnail(ushort orientation, byte[] thumbnail)
    {
        using var stream = new MemoryStream();
        using var writer = new BinaryWriter(stream);
        writer.Write("Exif\0\0II*\0"u8);
        // Offsets count from the II byte-order mark, so IFD0 starts 8 bytes in, right after the
        // TIFF header.
        writer.Write(8u);
        writer.Write((ushort)1);
        // Tag 0x0112, type 3 (SHORT), one value. The value sits in a 4-byte field, and in
        // little-endian order the orientation fills its low two bytes.
        writer.Write([0x12, 0x01, 3, 0]);
        writer.Write(1u);
        writer.Write((uint)orientation);
        // IFD1 starts at 8 + 2 count bytes + 12 entry bytes + 4 link bytes = 26.
        writer.Write(26u);
        writer.Write((ushort)2);
        // Tag 0x0201 holds the thumbnail's offset as a LONG, and 0x0202 below holds its byte
        // length.
        writer.Write([0x01, 0x02, 4, 0]);
        writer.Write(1u);
        // 26 + 2 + 2×12 + 4 = 56, so the thumbnail follows IFD1 directly; the zero link written
        // before it ends the IFD chain.
        writer.Write(56u);
        writer.Write([0x02, 0x02, 4, 0]);
        writer.Write(1u);
        writer.Write((uint)thumbnail.Length);
        writer.Write(0u);
        writer.Write(thumbnail);
        return stream.ToArray();
    }
}
