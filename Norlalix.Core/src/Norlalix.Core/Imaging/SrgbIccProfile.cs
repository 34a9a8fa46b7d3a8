namespace Norlalix.Core.Imaging;

/// <summary>
/// The sRGB ICC profile that pixels converted to sRGB are tagged with, from
/// <c>spec/sRGB.icc</c> (embedded).
/// </summary>
internal static class SrgbIccProfile
{
    private static readonly Lazy<byte[]> Profile = new(() =>
    {
        using var stream = typeof(SrgbIccProfile).Assembly.GetManifestResourceStream("Norlalix.Core.Resources.sRGB.icc")
            ?? throw new InvalidOperationException("The sRGB profile is not embedded in Norlalix.Core.");
        using var copy = new MemoryStream();
        stream.CopyTo(copy);
        return copy.ToArray();
    });

    public static ReadOnlyMemory<byte> Bytes => Profile.Value;
}
