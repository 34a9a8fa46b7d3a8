using Norlalix.Core.Batch;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Tests;

/// <summary>
/// The engine joined as the app joins it (AppServices.Create, without HeicSupport), and a job
/// built as the app builds it.
/// </summary>
internal static class EngineRun
{
    public static readonly PresetCatalog Catalog = new PresetCatalogLoader().Load();

    public static BatchJob Job(
        Operation operation,
        IReadOnlyList<string> inputs,
        CompressSettings? compress = null,
        ConvertSettings? convert = null,
        ResizeSettings? resize = null,
        SharedSettings? shared = null) =>
        OperationJobBuilder.Build(
            operation,
            inputs,
            Catalog,
            compress ?? new CompressSettings { PresetId = Catalog.DefaultPreset },
            convert ?? new ConvertSettings { Format = ImageFormat.Jpeg },
            resize ?? new ResizeSettings { Resize = Imaging.ResizeRequest.None },
            shared ?? new SharedSettings());

    /// <summary>Runs the job through <see cref="BatchEngine.RunAsync"/> and returns every event.</summary>
    public static async Task<List<BatchEvent>> RunAsync(BatchJob job, CancellationToken cancellationToken = default)
    {
        var log = new RingBufferDiagnosticLog();
        var engine = new BatchEngine(new ImageSourceCollector(log), ImagePipeline.CreateDefault(Catalog, log), log: log);
        var events = new List<BatchEvent>();
        await foreach (var batchEvent in engine.RunAsync(job, cancellationToken))
        {
            events.Add(batchEvent);
        }

        return events;
    }

    /// <summary>The per-file results of the run's <see cref="BatchEventKind.Finished"/> event.</summary>
    public static async Task<IReadOnlyList<ImageJobResult>> ResultsAsync(BatchJob job) =>
        (await RunAsync(job)).Single(e => e.Kind == BatchEventKind.Finished).Completed!.Value.Results;
}
