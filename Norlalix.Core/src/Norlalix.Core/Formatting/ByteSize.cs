using System.Globalization;
using Norlalix.Core.Presets;

namespace Norlalix.Core.Formatting;

/// <summary>
/// Turns a byte count into the short figure people actually read, choosing the unit by size rather
/// than always saying kilobytes.
///
/// Under 1,000 bytes it is B, from a kilobyte up to a megabyte it is KB, from a megabyte up to a
/// gigabyte it is MB, and a gigabyte or more is GB. The bases are decimal (1,000 rather than 1,024).
///
/// Bytes are written as a full number (no decimal place) and sizes of ten or more of a larger unit
/// are written whole, but sizes under ten of KB, MB or GB keep one decimal place.
///
/// Negative amounts (a conversion that grew the file) are written with a real minus sign.
/// </summary>
public static class ByteSize
{
    public const long Kilobyte = 1_000;
    public const long Megabyte = 1_000_000;
    public const long Gigabyte = 1_000_000_000;

    /// <summary>The actual typographic minus, not a hyphen.</summary>
    public const char MinusSign = '−';

    /// <param name="culture">Defaults to the current culture, which is what a user-facing string wants.</param>
    public static string Format(long bytes, CultureInfo? culture = null)
    {
        culture ??= CultureInfo.CurrentCulture;

        var sign = bytes < 0 ? MinusSign.ToString() : string.Empty;
        var magnitude = Math.Abs(bytes);

        (double Amount, string Unit) tier = magnitude switch
        {
            >= Gigabyte => (magnitude / (double)Gigabyte, "GB"),
            >= Megabyte => (magnitude / (double)Megabyte, "MB"),
            >= Kilobyte => (magnitude / (double)Kilobyte, "KB"),
            _ => (magnitude, "B"),
        };

        var numeral = tier.Unit == "B" || tier.Amount >= 10
            ? tier.Amount.ToString("N0", culture)
            : tier.Amount.ToString("0.0", culture);

        return $"{sign}{numeral} {tier.Unit}";
    }

    /// <summary>
    /// A fraction (0.08 for 8%) as a whole-number percentage without the sign: 8. Never fractional.
    /// </summary>
    public static string FormatPercent(double fraction, CultureInfo? culture = null)
    {
        culture ??= CultureInfo.CurrentCulture;
        if (!double.IsFinite(fraction))
        {
            return "0";
        }

        return Math.Round(Math.Abs(fraction) * 100d, MidpointRounding.AwayFromZero)
            .ToString("N0", culture);
    }

    /// <summary>
    /// Converts a user-entered size amount into exact bytes using the documented rounding rule
    /// (0.1 of a KB is 100 bytes, never 102). Returns <see langword="null"/> for an amount that is
    /// not a finite positive number.
    /// </summary>
    public static long? ToBytes(double value, bool megabytes, TargetSizeBudget? budget)
    {
        if (!double.IsFinite(value) || value <= 0)
        {
            return null;
        }

        var unitBytes = megabytes ? budget?.MegabyteBytes ?? Megabyte : budget?.KilobyteBytes ?? Kilobyte;
        var bytes = Math.Round(value * unitBytes, MidpointRounding.AwayFromZero);
        return bytes is > 0 and <= long.MaxValue ? (long)bytes : null;
    }
}
