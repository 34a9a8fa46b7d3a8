/*
 * Checks where OutputPathPlanner puts an output file for each output mode, and that an in-place
 * output in the source's own format lands on the source's own path. All paths are built under a
 * temporary root that is never created, so the planner is tested only on path strings.
 */
using Norlalix.Core.Io;
using Norlalix.Core.Pipeline;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

public sealed class OutputPathPlannerTests
{
    private static readonly string Root = Path.Combine(Path.GetTempPath(), "norlalix-paths");
    private static readonly string Dropped = Path.Combine(Root, "dropped");
    private static readonly string Output = Path.Combine(Root, "out");

    /// <summary>
    /// Each row gives a mode, whether to keep the folder structure, and the expected path for
    /// trip/photo.png with suffix "_small" written as JPEG: BatchFolder keeps "trip" under the
    /// output folder, Folder without structure flattens it, and InPlace puts the file next to its
    /// source.
    /// </summary>
    public static TheoryData<OutputMode, bool, string> Placements => new()
    {
        { OutputMode.BatchFolder, true, Path.Combine(Output, "trip", "photo_small.jpg") },
        { OutputMode.Folder, false, Path.Combine(Output, "photo_small.jpg") },
        { OutputMode.InPlace, true, Path.Combine(Dropped, "trip", "photo_small.jpg") },
    };

    [Theory]
    [MemberData(nameof(Placements))]
    public void PlacesTheOutputForEachMode(OutputMode mode, bool keepStructure, string expected)
    {
        // The first argument is the full path and the second is the path relative to the dropped
        // folder that structure is kept from.
        var source = new SourceFile(
            Path.Combine(Dropped, "trip", "photo.png"), Path.Combine("trip", "photo.png"), 100);
        var job = new BatchJob
        {
            Inputs = [Dropped],
            Preset = new PresetCatalogLoader().Load().ResolveDefaultPreset()!,
            Destination = new OutputDestination
            {
                Mode = mode,
                FolderPath = mode == OutputMode.InPlace ? string.Empty : Output,
                KeepFolderStructure = keepStructure,
            },
            FileNameSuffix = "_small",
        };

        // The extension becomes .jpg from the target format, and the suffix goes before it.
        Assert.Equal(expected, OutputPathPlanner.Instance.Plan(source, job, ImageFormat.Jpeg));
    }

    [Fact]
    public void InPlaceOutputInTheSourcesOwnFormatReplacesTheOriginal()
    {
        // The upper-case .JPEG extension checks that a matching format keeps the original name as
        // it is.
        var original = Path.Combine(Dropped, "photo.JPEG");
        var job = new BatchJob
        {
            Inputs = [original],
            Preset = new PresetCatalogLoader().Load().ResolveDefaultPreset()!,
            Destination = new OutputDestination { Mode = OutputMode.InPlace },
        };

        // With no suffix and the same format, the planned path equals the source's path, so the
        // original is overwritten.
        Assert.Equal(original, OutputPathPlanner.Instance.Plan(new SourceFile(original, "photo.JPEG", 100), job, ImageFormat.Jpeg));
    }
}
