/*
 * Loads the embedded preset catalog and checks its presets and default, then feeds the loader
 * altered copies of the same JSON to show that a broken rule or a missing required key is refused
 * with an InvalidOperationException naming the problem.
 */
using System.Text;
using Norlalix.Core.Presets;
using Xunit;

namespace Norlalix.Core.Tests;

public class PresetCatalogTests
{
    [Fact]
    public void EmbeddedCatalogLoadsWithItsThreePresets()
    {
        var catalog = new PresetCatalogLoader().Load();

        Assert.Equal("balanced", catalog.ResolveDefaultPreset()?.Id);
        // The order of the three ids is checked as well, not just their presence.
        Assert.Equal(["smallest", "balanced", "best"], catalog.Presets.Select(p => p.Id));
        Assert.Equal(0.8, catalog.FindPreset("balanced")!.Jpeg.Quality);
    }

    [Theory]
    [InlineData("\"upscale\": false", "\"upscale\": true", "resize.upscale")]
    [InlineData("\"defaultPreset\": \"balanced\"", "\"defaultPreset\": \"fastest\"", "defaultPreset")]
    [InlineData("\"statusLabel\": \"Kept\"", "\"statusLabel\": \"Skipped\"", "output.neverLarger.statusLabel")]
    [InlineData("\"png\": {}", "\"gif\": {}", "targetSize.bounds")]
    public void CatalogBreakingARuleIsRefusedNamingTheField(string rule, string broken, string field)
    {
        var json = EmbeddedJson();
        // The rule text must be in the JSON, otherwise Replace would change nothing and the load
        // would not throw.
        Assert.Contains(rule, json);

        var error = Assert.Throws<InvalidOperationException>(
            () => new PresetCatalogLoader().Load(Encoding.UTF8.GetBytes(json.Replace(rule, broken))));

        Assert.Contains(field, error.Message);
    }

    [Fact]
    public void CatalogMissingARequiredKeyDoesNotMatchTheModel()
    {
        // Removing the whole key with its trailing comma keeps the JSON valid, so the failure
        // comes from the model check and not from parsing.
        var json = EmbeddedJson().Replace("\"order\": \"resize-before-compress\",", string.Empty);

        var error = Assert.Throws<InvalidOperationException>(
            () => new PresetCatalogLoader().Load(Encoding.UTF8.GetBytes(json)));

        Assert.Contains("does not match the model", error.Message);
    }

    private static string EmbeddedJson()
    {
        // Reads the same embedded resource that the loader uses by default, so the edits start
        // from the catalog that ships.
        using var stream = typeof(PresetCatalog).Assembly.GetManifestResourceStream(PresetCatalogLoader.EmbeddedResourceName)!;
        return new StreamReader(stream).ReadToEnd();
    }
}
