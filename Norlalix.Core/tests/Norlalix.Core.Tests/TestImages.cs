using ImageMagick;

namespace Norlalix.Core.Tests;

/// <summary>
/// Images the tests make for themselves, written into a fresh temporary folder.
/// </summary>
internal static class TestImages
{
    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "norlalix-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>A photograph-like picture: a gradient with fine noise, so it compresses like one.</summary>
    public static MagickImage Picture(uint width, uint height)
    {
        var image = new MagickImage("gradient:#2050c0-#f0b040", new MagickReadSettings { Width = width, Height = height });
        image.AddNoise(NoiseType.Gaussian, 0.3);
        return image;
    }

    /// <summary>A picture whose left half is fully transparent.</summary>
    public static MagickImage Transparent(uint width, uint height)
    {
        var image = Picture(width, height);
        image.Alpha(AlphaOption.Set);
        using var mask = new MagickImage(MagickColors.Transparent, width / 2, height);
        image.Composite(mask, 0, 0, CompositeOperator.Copy);
        return image;
    }

    /// <summary>Writes <paramref name="image"/> in <paramref name="format"/> and returns the path.</summary>
    public static string Write(string folder, string name, MagickImage image, MagickFormat format, uint quality = 92)
    {
        var path = Path.Combine(folder, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        image.Quality = quality;
        image.Write(path, format);
        return path;
    }

    /// <summary>Sets the EXIF orientation tag the picture is written with.</summary>
    public static MagickImage WithOrientation(this MagickImage image, ushort orientation)
    {
        var exif = image.GetExifProfile() ?? new ExifProfile();
        exif.SetValue(ExifTag.Orientation, orientation);
        image.SetProfile(exif);
        image.Orientation = (OrientationType)orientation;
        return image;
    }
}
