/*
 * Runs the app as a single instance. The first launch registers under a fixed key, builds the
 * shared services and the main window, and collects paths from its own activation. Later launches
 * pass their activation to that instance and then exit. Paths from file activations or the command
 * line build up in a locked pending list, and the setup page is shown to gather them. Starting a
 * batch snapshots that list and runs a background-colour check off the UI thread. The compressing
 * screen opens only if the queue did not grow during the check and the settings validate.
 */
using Norlalix.App.ViewModels;
using Norlalix.App.Views;
using Norlalix.Core.Batch;
using Norlalix.Core.Diagnostics;
using Norlalix.Core.Imaging;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Microsoft.UI.Xaml;
using Microsoft.Windows.AppLifecycle;
using Windows.ApplicationModel.Activation;
using Windows.Storage;

namespace Norlalix.App;

public partial class App : Application
{
    /// <summary>
    /// Every launch uses this same key, so a second launch finds the instance the first one
    /// registered.
    /// </summary>
    private const string InstanceKey = "norlalix-main";

    private AppInstance? _instance;
    private Window? _window;
    private readonly List<string> _pendingFiles = [];

    public App()
    {
        InitializeComponent();
    }

    internal Window? Window => _window;

    protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
    {
        // FindOrRegisterForKey returns the instance already registered under the key, or registers
        // this one; IsCurrent tells which case applies.
        var instance = _instance = AppInstance.FindOrRegisterForKey(InstanceKey);

        if (!instance.IsCurrent)
        {
            var activated = AppInstance.GetCurrent().GetActivatedEventArgs();
            // Exit runs only in a continuation after the redirect task completes, so the
            // activation reaches the first instance before this process ends.
            instance.RedirectActivationToAsync(activated).AsTask()
                .ContinueWith(_ => Exit(), TaskScheduler.Default);
            return;
        }

        // Subscribing before anything else is built means activations redirected from later
        // launches reach OnInstanceActivated.
        instance.Activated += OnInstanceActivated;

        // The services must exist before MainWindow is constructed, because its constructor passes
        // AppServices.Current to its first page.
        AppServices.Create();
        _window = new MainWindow();
        var paths = ExtractPaths(AppInstance.GetCurrent().GetActivatedEventArgs());
        _window.Activate();

        // This runs after _window is assigned, because HandleActivatedFiles ignores paths until
        // the window is a MainWindow.
        if (paths.Count > 0)
        {
            HandleActivatedFiles(paths);
        }
    }

    internal void HandleActivatedFiles(IReadOnlyList<string> paths)
    {
        ArgumentNullException.ThrowIfNull(paths);

        // Paths that arrive before the window exists are dropped rather than queued.
        if (paths.Count == 0 || _window is not MainWindow window)
        {
            return;
        }

        lock (_pendingFiles)
        {
            _pendingFiles.AddRange(paths);
        }

        // Only the list update is locked; showing the page is posted to the window's dispatcher
        // queue so that it runs on the UI thread whichever thread raised the activation.
        window.DispatcherQueue.TryEnqueue(window.ShowSetup);
    }

    internal IReadOnlyList<string> PeekPendingInputs()
    {
        lock (_pendingFiles)
        {
            // Copies the list without clearing it, unlike TakePendingInputs, so the queue stays
            // intact for the batch.
            return [.. _pendingFiles];
        }
    }

    internal void StartBatch()
    {
        if (_window is MainWindow window)
        {
            StartQueuedBatch(window);
        }
    }

    internal IReadOnlyList<string> TakePendingInputs()
    {
        lock (_pendingFiles)
        {
            // The copy and the clear happen under one lock, so no path added concurrently is lost
            // or taken twice.
            var taken = _pendingFiles.ToArray();
            _pendingFiles.Clear();
            return taken;
        }
    }

    /// <summary>
    /// Set across the await, so a second call made while the check runs returns at once. Once the
    /// check ends, the queue's count reveals any files that arrived in the meantime.
    /// </summary>
    private bool _startingBatch;

    // Probing colour profiles can take real time, so the check runs off the UI thread before
    // the compressing screen opens.
    private async void StartQueuedBatch(MainWindow window)
    {
        if (_startingBatch)
        {
            return;
        }

        string[] snapshot;
        lock (_pendingFiles)
        {
            snapshot = [.. _pendingFiles];
        }

        // A null Current means no services were created, so there is nothing to start.
        if (snapshot.Length == 0 || AppServices.Current is not { } services)
        {
            return;
        }

        _startingBatch = true;
        try
        {
            var requested = services.Settings.OutputFormat;
            var needsColourAnswer = await Task.Run(() =>
                BackgroundColourPreflight.NeedsBackgroundColourAsync(
                    services.Sources,
                    snapshot,
                    requested,
                    services.Catalog.Convert,
                    CancellationToken.None));

            services.Settings.InputsNeedBackgroundColour = needsColourAnswer;
        }
        catch (Exception error) when (error is not OutOfMemoryException)
        {
            services.Settings.InputsNeedBackgroundColour = false;
            services.Log.Write(
                DiagnosticLevel.Warning,
                "The background-colour check before the batch could not finish: "
                    + error.Message);
        }
        finally
        {
            _startingBatch = false;
        }

        int count;
        lock (_pendingFiles)
        {
            count = _pendingFiles.Count;
        }

        if (count == 0)
        {
            return;
        }

        // Files that arrived while the check ran were not part of it, so the check runs again
        // over everything that is queued now.
        if (count > snapshot.Length)
        {
            window.DispatcherQueue.TryEnqueue(() => StartQueuedBatch(window));
            return;
        }

        // A non-null result from Validate means the settings cannot run a batch, so the user is
        // sent back to the setup page.
        if (services.Settings.Validate() is not null)
        {
            window.ShowSetup();
            return;
        }

        // Named after the first queued input: the folder itself, or the folder holding the file.
        string sourceName;
        lock (_pendingFiles)
        {
            // Count is checked again because the list may have been emptied between the earlier
            // lock and this one.
            sourceName = _pendingFiles.Count > 0 ? DescribeSource(_pendingFiles[0]) : string.Empty;
        }

        window.ShowCompressing(count, sourceName);
    }

    /// <summary>
    /// Turns the path C:\Photos\a.jpg into "Photos", and a folder path into its own name. Any
    /// exception gives an empty name, which ShowCompressing replaces with a count-based title.
    /// </summary>
    private static string DescribeSource(string path)
    {
        try
        {
            if (Directory.Exists(path))
            {
                return new DirectoryInfo(path).Name;
            }

            var folder = Path.GetDirectoryName(path);
            return folder is { Length: > 0 } ? new DirectoryInfo(folder).Name : string.Empty;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    private void OnInstanceActivated(object? sender, AppActivationArguments args)
    {
        var paths = ExtractPaths(args);
        if (paths.Count > 0)
        {
            HandleActivatedFiles(paths);
        }
    }

    private static IReadOnlyList<string> ExtractPaths(AppActivationArguments? args)
    {
        if (args is null)
        {
            return [];
        }

        // A file activation carries the shell's items; anything else falls back to the
        // command line.
        if (args.Kind == ExtendedActivationKind.File && args.Data is IFileActivatedEventArgs file)
        {
            var paths = new List<string>(file.Files.Count);
            foreach (var item in file.Files)
            {
                // Items without a path are skipped.
                if (!string.IsNullOrEmpty(item.Path))
                {
                    paths.Add(item.Path);
                }
            }

            return paths;
        }

        return PathsFromCommandLine();
    }

    // Arguments that do not name an existing file or folder — switches, or a path a shell
    // mangled — are dropped rather than queued to fail confusingly on their own.
    private static IReadOnlyList<string> PathsFromCommandLine()
    {
        var args = Environment.GetCommandLineArgs();
        var paths = new List<string>(args.Length);

        // Starts at 1 because element 0 of GetCommandLineArgs is the program itself.
        for (var i = 1; i < args.Length; i++)
        {
            var raw = args[i];
            // A leading '-' or '/' is treated as a switch.
            if (string.IsNullOrWhiteSpace(raw) || raw[0] is '-' or '/')
            {
                continue;
            }

            try
            {
                if (File.Exists(raw) || Directory.Exists(raw))
                {
                    // Stored as a full path, so a relative argument does not depend on the current
                    // directory at a later point.
                    paths.Add(Path.GetFullPath(raw));
                }
            }
            catch (Exception)
            {
                // Not a path at all; there is nothing to queue.
            }
        }

        return paths;
    }
}

/// <summary>
/// Holds the process-wide log, preset catalog, decoder capabilities, pipeline, source collector,
/// batch engine and job settings. The instance published through Current is shared by the app and
/// its pages.
/// </summary>
internal sealed class AppServices
{
    private AppServices(
        PresetCatalog catalog,
        IDiagnosticLog log,
        IDecoderCapabilities capabilities,
        IImagePipeline pipeline,
        IBatchEngine engine,
        IImageSourceCollector sources)
    {
        Catalog = catalog;
        Log = log;
        Capabilities = capabilities;
        Pipeline = pipeline;
        Engine = engine;
        Sources = sources;
        // The settings start empty here; Create fills them through Reset once the capabilities
        // probe has finished.
        Settings = new JobSettingsViewModel();
    }

    internal static AppServices? Current { get; private set; }

    internal PresetCatalog Catalog { get; }

    internal IDiagnosticLog Log { get; }

    internal IDecoderCapabilities Capabilities { get; }

    internal IImagePipeline Pipeline { get; }

    internal IBatchEngine Engine { get; }

    internal IImageSourceCollector Sources { get; }

    internal JobSettingsViewModel Settings { get; }

    internal static AppServices Create()
    {
        var log = new RingBufferDiagnosticLog();
        var catalog = new PresetCatalogLoader().Load();
        var capabilities = new Platform.HeicSupport();
        var pipeline = ImagePipeline.CreateDefault(catalog, log);
        var sources = new ImageSourceCollector(log);
        var engine = new BatchEngine(sources, pipeline, capabilities, log);

        var services = new AppServices(catalog, log, capabilities, pipeline, engine, sources);
        // The probe (a look at the installed codecs) ends before the settings list the output
        // formats, which offer AVIF only where it decodes.
        services.RefreshCapabilitiesAsync(CancellationToken.None).GetAwaiter().GetResult();
        services.Settings.Reset(catalog, capabilities);
        // Published only after the settings are reset, so readers of Current never see
        // half-prepared settings.
        Current = services;
        return services;
    }

    internal Task RefreshCapabilitiesAsync(CancellationToken cancellationToken) =>
        Capabilities.RefreshAsync(cancellationToken);
}
