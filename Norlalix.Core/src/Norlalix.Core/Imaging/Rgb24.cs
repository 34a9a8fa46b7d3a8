using System.Globalization;

namespace Norlalix.Core.Imaging;

/// <summary>
/// An 8-bit sRGB colour, as the user names it.
/// </summary>
public readonly record struct Rgb24(byte R, byte G, byte B)
{
    public static Rgb24 White => new(255, 255, 255);

    /// <summary>The colour as <c>#RRGGBB</c>.</summary>
    public string ToHex() => $"#{R:X2}{G:X2}{B:X2}";

    /// <summary>
    /// Reads an sRGB hex triplet, <c>#RRGGBB</c> or <c>RRGGBB</c>.
    /// </summary>
    public static bool TryParseHex(string? hex, out Rgb24 colour)
    {
        colour = default;
        var digits = hex?.Trim().TrimStart('#');
        if (digits is not { Length: 6 }
            || !int.TryParse(digits, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var value))
        {
            return false;
        }

        colour = new Rgb24((byte)(value >> 16), (byte)(value >> 8), (byte)value);
        return true;
    }
}
