// The Linux stand-in for the app's start: the app's part of AppServices.Create (catalog, log, default
// pipeline, collector, engine; no HeicSupport), then one job through BatchEngine.RunAsync.
using Norlalix.Core.Batch;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Formatting;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

// Compress needs at least one path, while convert and resize also need their value before the
// paths, so they need three arguments.
if (args.Length < 2 || (args[0] is "convert" or "resize" && args.Length < 3))
{
    Console.Error.WriteLine("usage: compress PATH... | convert FORMAT PATH... | resize LONGEST-EDGE PATH...");
    // Exit code 2 marks a usage error; 0 is returned after a run.
    return 2;
}

var log = new RingBufferDiagnosticLog();
var catalog = new PresetCatalogLoader().Load();
var pipeline = ImagePipeline.CreateDefault(catalog, log);
var sources = new ImageSourceCollector(log);
// The collector, the pipeline and the engine share one diagnostic log.
var engine = new BatchEngine(sources, pipeline, log: log);

var operation = args[0] switch
{
    "convert" => Operation.Convert,
    "resize" => Operation.Resize,
    _ => Operation.Compress,
};
// Skips the operation word, and also the format or edge value for convert and resize.
var paths = args.Skip(operation == Operation.Compress ? 1 : 2).ToArray();
// JPEG is the convert format whenever the operation is not convert, and it is then only used to
// fill in ConvertSettings.
var format = ImageFormat.Jpeg;
if (operation == Operation.Convert && !ImageFormatInfo.TryParseSpecId(args[1], out format))
{
    Console.Error.WriteLine($"'{args[1]}' is not a format Norlalix writes.");
    return 2;
}

// For resize, int.Parse throws if the longest edge given is not an integer, before the job is
// built.
var job = OperationJobBuilder.Build(
    operation,
    paths,
    catalog,
    new CompressSettings { PresetId = catalog.DefaultPreset },
    new ConvertSettings { Format = format },
    new ResizeSettings { Resize = operation == Operation.Resize ? ResizeRequest.LongestEdge(int.Parse(args[1])) : ResizeRequest.None },
    // As the app's background picker does, transparent sources flatten onto the catalog's colour.
    new SharedSettings
    {
        FlattenBackground = Rgb24.TryParseHex(catalog.Convert.TransparentToJpeg?.Default, out var background) ? background : null,
    });

// Events arrive as the engine works; only finished files and the final summary are printed.
await foreach (var batchEvent in engine.RunAsync(job, CancellationToken.None))
{
    // A failed file has no output path, so its message is printed in that column.
    if (batchEvent.Kind == BatchEventKind.FileFinished && batchEvent.Result is { } result)
    {
        Console.WriteLine(
            $"{result.StatusId,-11} {ByteSize.Format(result.OriginalBytes),10} -> {ByteSize.Format(result.OutputBytes),10}  " +
            $"{result.SourcePath} -> {result.OutputPath ?? result.Message}");
    }
    else if (batchEvent.Kind == BatchEventKind.Finished && batchEvent.Completed is { } completed)
    {
        var results = completed.Results;
        // The summary counts each status from the Finished event's results, and totals the
        // original and output bytes across every file.
        Console.WriteLine(
            $"{results.Count} files: {results.Count(r => r.Status == ProcessStatus.Saved)} saved, " +
            $"{results.Count(r => r.Status == ProcessStatus.Kept)} kept, " +
            $"{results.Count(r => r.Status == ProcessStatus.OverTarget)} over target, " +
            $"{results.Count(r => r.Status == ProcessStatus.Larger)} larger, " +
            $"{results.Count(r => r.Status == ProcessStatus.Failed)} failed; " +
            $"{ByteSize.Format(results.Sum(r => r.OriginalBytes))} -> {ByteSize.Format(results.Sum(r => r.OutputBytes))} " +
            $"in {completed.Elapsed.TotalSeconds:0.0} s");
    }
}

// The exit code is 0 even when some files failed; failures show only in the printed lines.
return 0;
