/*
 * Builds a folder tree with images that should be found and files and folders that should be
 * skipped, collects from its root and compares the relative paths found. Only a.jpg and
 * nested/b.png should come back, sorted before the comparison because the collector's order is not
 * fixed.
 */
using ImageMagick;
using Norlalix.Core.Batch;
using Xunit;

namespace Norlalix.Core.Tests;

public class ImageSourceCollectorTests
{
    [Fact]
    public async Task CollectorSkipsOutputFoldersHiddenFoldersNonImagesEmptyAndPartFiles()
    {
        var root = TestImages.NewFolder();
        using var picture = TestImages.Picture(40, 30);
        TestImages.Write(root, "a.jpg", picture, MagickFormat.Jpeg);
        TestImages.Write(root, Path.Combine("nested", "b.png"), picture, MagickFormat.Png);
        TestImages.Write(root, Path.Combine("Norlalix 2026-01-02 10.20.30", "c.jpg"), picture, MagickFormat.Jpeg);
        TestImages.Write(root, Path.Combine(".hidden", "d.jpg"), picture, MagickFormat.Jpeg);
        TestImages.Write(root, "e.jpg.norlalix-part", picture, MagickFormat.Jpeg);
        File.WriteAllText(Path.Combine(root, "notes.txt"), "not an image");
        File.WriteAllText(Path.Combine(root, "text.jpg"), "not an image either");
        // The text file named .jpg and the zero-byte .jpg test that files are checked by content
        // and size, not only by their extension.
        File.WriteAllBytes(Path.Combine(root, "empty.jpg"), []);

        var found = new List<string>();
        await foreach (var source in new ImageSourceCollector().CollectAsync([root], CancellationToken.None))
        {
            found.Add(source.RelativePath);
        }

        // Paths are relative to the dropped root, with the platform's separator.
        Assert.Equal(["a.jpg", Path.Combine("nested", "b.png")], found.Order());
    }
}
