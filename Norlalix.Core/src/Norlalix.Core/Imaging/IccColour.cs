/*
 * Converts one sRGB colour into the display space of an embedded ICC profile. TryParse reads the
 * header and tag table and builds the profile's colorant matrix and tone curves. SrgbToProfile
 * then linearises the sRGB bytes, moves them to D50 XYZ with a fixed matrix, and solves the
 * profile's matrix back to linear RGB. It finally inverts each tone curve by bisection to get the
 * encoded bytes. Only RGB matrix/TRC profiles and grey profiles with a kTRC curve are handled, and
 * anything else gives null.
 */
using System.Buffers.Binary;

namespace Norlalix.Core.Imaging;

/// <summary>
/// Converts one colour from sRGB into a simple RGB or grey ICC display profile.
/// </summary>
public static class IccColour
{
    // Rec. 709 primaries with a D65 white point expressed in the ICC PCS (D50)
    // using the conventional IEC 61966-2.1 sRGB matrix.
    private static readonly double[,] SrgbToXyzD50 =
    {
        { 0.4360747, 0.3850649, 0.1430804 },
        { 0.2225045, 0.7168786, 0.0606169 },
        { 0.0139322, 0.0971045, 0.7141733 },
    };

    /// <summary>
    /// Transforms a display-encoded sRGB colour to an embedded profile's display
    /// space. Returns <see langword="null"/> for profiles that cannot be parsed
    /// as a simple matrix/TRC or grey TRC profile rather than guessing.
    /// </summary>
    public static Rgb24? SrgbToProfile(Rgb24 colour, ReadOnlySpan<byte> profile)
    {
        // A profile that fails to parse gives null, so the caller keeps the colour unchanged
        // instead of guessing.
        if (!TryParse(profile, out var isGrey, out var matrix, out var curves))
        {
            return null;
        }

        var rgb = new[] { ToLinear(colour.R), ToLinear(colour.G), ToLinear(colour.B) };
        var xyz = new double[3];
        for (var row = 0; row < 3; row++)
        {
            // Row-by-row product of the 3x3 matrix with the linear RGB vector. For white (1, 1, 1)
            // the rows sum to X≈0.9642, Y=1.0, Z≈0.8252, which is the D50 white.
            xyz[row] = (SrgbToXyzD50[row, 0] * rgb[0]) + (SrgbToXyzD50[row, 1] * rgb[1]) + (SrgbToXyzD50[row, 2] * rgb[2]);
        }

        if (isGrey)
        {
            // Grey profiles keep only Y, which is then inverted through the TRC.
            var encoded = ToByte(Invert(curves[0], xyz[1]));
            return new Rgb24(encoded, encoded, encoded);
        }

        // The profile's colorant columns map linear RGB to XYZ, so solving that system for the XYZ
        // gives the linear RGB the profile expects.
        var linearRgb = Solve(matrix, xyz);
        if (linearRgb is null)
        {
            return null;
        }

        return new Rgb24(
            ToByte(Invert(curves[0], linearRgb[0])),
            ToByte(Invert(curves[1], linearRgb[1])),
            ToByte(Invert(curves[2], linearRgb[2])));
    }

    /// <summary>
    /// Scales to 0–255 with half values rounded up, then clamps, so curve results slightly outside
    /// [0, 1] still give a valid byte.
    /// </summary>
    private static byte ToByte(double encoded)
        => (byte)Math.Clamp((int)Math.Round(encoded * 255.0, MidpointRounding.AwayFromZero), 0, 255);

    private static double ToLinear(byte value)
    {
        var c = value / 255.0;
        // The standard sRGB decoding curve: a linear segment below 0.04045 and a 2.4 power above
        // it.
        return c <= 0.04045 ? c / 12.92 : Math.Pow((c + 0.055) / 1.055, 2.4);
    }

    /// <summary>
    /// Invert a forward TRC by bisection. This avoids assuming that every
    /// parametric curve is closed-form in its inverse and therefore keeps the
    /// parser small. Profile curve domains are [0, 1].
    /// </summary>
    private static double Invert(Func<double, double> curve, double linear)
    {
        // The target is clamped to [0, 1] because the search only looks in the curve domain [0,
        // 1].
        var target = Math.Clamp(linear, 0, 1);
        double low = 0, high = 1;
        // Forty halvings shrink the bracket to 2^-40, far finer than one step of an 8-bit output.
        // The search assumes the curve does not decrease, and a decreasing table or curve gives an
        // arbitrary point.
        for (var i = 0; i < 40; i++)
        {
            var mid = (low + high) / 2;
            if (curve(mid) < target)
            {
                low = mid;
            }
            else
            {
                high = mid;
            }
        }

        return (low + high) / 2;
    }

    /// <summary>
    /// Each entry of columns is one colorant's XYZ triple, such as rXYZ, so it becomes one column
    /// of the system.
    /// </summary>
    private static double[]? Solve(double[][] columns, double[] y)
    {
        // Column-major 3x3 system solved by Cramer's rule.
        static double Det(double[,] m)
            => (m[0, 0] * ((m[1, 1] * m[2, 2]) - (m[1, 2] * m[2, 1])))
             - (m[0, 1] * ((m[1, 0] * m[2, 2]) - (m[1, 2] * m[2, 0])))
             + (m[0, 2] * ((m[1, 0] * m[2, 1]) - (m[1, 1] * m[2, 0])));

        var system = new double[3, 3];
        for (var row = 0; row < 3; row++)
        {
            for (var col = 0; col < 3; col++)
            {
                system[row, col] = columns[col][row];
            }
        }

        var determinant = Det(system);
        // A singular or nearly singular colorant matrix has no usable inverse, so the caller gets
        // null.
        if (Math.Abs(determinant) < 1e-12)
        {
            return null;
        }

        var result = new double[3];
        for (var column = 0; column < 3; column++)
        {
            // Cramer's rule replaces one column with the target vector at a time. Cloning keeps
            // the original system intact for the next column.
            var replaced = (double[,])system.Clone();
            for (var row = 0; row < 3; row++)
            {
                replaced[row, column] = y[row];
            }

            result[column] = Det(replaced) / determinant;
        }

        return result;
    }

    private static bool TryParse(
        ReadOnlySpan<byte> bytes,
        out bool isGrey,
        out double[][] matrix,
        out Func<double, double>[] curves)
    {
        isGrey = false;
        matrix = Array.Empty<double[]>();
        curves = Array.Empty<Func<double, double>>();

        // The buffer needs at least the 128-byte header plus the 4-byte tag count. Offset 36 must
        // hold the 'acsp' file signature and offset 20 must give XYZ as the connection space,
        // because the fixed conversion matrix produces XYZ.
        if (bytes.Length < 132
            || Sig(bytes, 36) != "acsp"
            || Sig(bytes, 20) != "XYZ ")
        {
            return false;
        }

        // The data colour space signature at offset 16 chooses between the grey path and the RGB
        // path.
        var colorSpace = Sig(bytes, 16);
        var tags = new Dictionary<string, int>(StringComparer.Ordinal);
        var count = BinaryPrimitives.ReadUInt32BigEndian(bytes[128..]);
        // Tag entries are 12 bytes each (signature, offset, size), starting at 132. The loop stops
        // at the end of the buffer even if the stored count is larger, and a repeated signature
        // keeps its last offset.
        for (var i = 0; i < count && (132 + (i * 12) + 12) <= bytes.Length; i++)
        {
            var at = 132 + (i * 12);
            // Only the offset is kept. An offset at or above 2^31 turns negative in the cast, and
            // the bounds checks in Xyz and Curve then reject it.
            tags[Sig(bytes, at)] = (int)BinaryPrimitives.ReadUInt32BigEndian(bytes[(at + 4)..]);
        }

        if (colorSpace == "GRAY")
        {
            var curve = Curve(bytes, tags, "kTRC");
            if (curve is null)
            {
                return false;
            }

            isGrey = true;
            curves = [curve];
            return true;
        }

        if (colorSpace != "RGB ")
        {
            return false;
        }

        var rX = Xyz(bytes, tags, "rXYZ");
        var gX = Xyz(bytes, tags, "gXYZ");
        var bX = Xyz(bytes, tags, "bXYZ");
        var r = Curve(bytes, tags, "rTRC");
        var g = Curve(bytes, tags, "gTRC");
        var b = Curve(bytes, tags, "bTRC");
        if (rX is null || gX is null || bX is null || r is null || g is null || b is null)
        {
            return false;
        }

        matrix = [rX, gX, bX];
        curves = [r, g, b];
        return true;
    }

    /// <summary>
    /// A signature past the end of the buffer reads as an empty string, which never matches any
    /// expected signature.
    /// </summary>
    private static string Sig(ReadOnlySpan<byte> bytes, int at)
        => at + 4 > bytes.Length ? string.Empty : System.Text.Encoding.ASCII.GetString(bytes.Slice(at, 4));

    /// <summary>
    /// Reads one ICC s15Fixed16 number: a signed <see cref="int"/> scaled by 65536.
    /// </summary>
    private static double S15(ReadOnlySpan<byte> bytes, int at)
        => BinaryPrimitives.ReadInt32BigEndian(bytes[at..]) / 65536.0;

    private static double[]? Xyz(ReadOnlySpan<byte> bytes, Dictionary<string, int> tags, string name)
    {
        // An XYZ tag needs 20 bytes: the type signature, 4 reserved bytes and three s15Fixed16
        // values. The type must also be 'XYZ '.
        if (!tags.TryGetValue(name, out var at) || at < 0 || at > bytes.Length - 20 || Sig(bytes, at) != "XYZ ")
        {
            return null;
        }

        return [S15(bytes, at + 8), S15(bytes, at + 12), S15(bytes, at + 16)];
    }

    private static Func<double, double>? Curve(
        ReadOnlySpan<byte> bytes,
        Dictionary<string, int> tags,
        string name)
    {
        // Both curve types need at least a 12-byte header before their data.
        if (!tags.TryGetValue(name, out var at) || at < 0 || at > bytes.Length - 12)
        {
            return null;
        }

        var type = Sig(bytes, at);
        if (type == "curv")
        {
            // The curv entry count sits after the type signature and the reserved bytes.
            var storedCount = BinaryPrimitives.ReadUInt32BigEndian(bytes[(at + 8)..]);
            if (storedCount == 0)
            {
                // A count of zero means the identity response.
                return x => x;
            }

            // Each entry is 2 bytes, so the count must fit in the bytes left after the header.
            // Comparing as unsigned also stops a huge count from overflowing the int cast.
            if (storedCount > (uint)(bytes.Length - at - 12) / 2)
            {
                return null;
            }

            var count = (int)storedCount;
            if (count == 1)
            {
                // u8Fixed8: the profile stores gamma in 8.8 fixed point.
                var gamma = BinaryPrimitives.ReadUInt16BigEndian(bytes[(at + 12)..]) / 256.0;
                return x => Math.Pow(x, gamma);
            }

            var table = new double[count];
            for (var i = 0; i < count; i++)
            {
                table[i] = BinaryPrimitives.ReadUInt16BigEndian(bytes[(at + 12 + (i * 2))..]) / 65535.0;
            }

            return x =>
            {
                // The table is interpolated linearly between neighbouring entries. With 3 entries
                // and x = 0.75, position is 1.5, so the result is halfway between table[1] and
                // table[2].
                var position = Math.Clamp(x, 0, 1) * (table.Length - 1);
                var low = (int)Math.Floor(position);
                var high = Math.Min(table.Length - 1, low + 1);
                return table[low] + ((table[high] - table[low]) * (position - low));
            };
        }

        if (type == "para")
        {
            // The function type selects the parametric formula. countsByFunction gives how many
            // parameters types 0 to 4 store.
            var function = BinaryPrimitives.ReadUInt16BigEndian(bytes[(at + 8)..]);
            var countsByFunction = new[] { 1, 3, 4, 5, 7 };
            // An unknown type, or parameters that would run past the buffer, means the curve
            // cannot be read.
            if (function >= countsByFunction.Length || (countsByFunction[function] * 4) > bytes.Length - at - 12)
            {
                return null;
            }

            var p = new double[7];
            p[1] = 1.0;
            for (var i = 0; i < countsByFunction[function]; i++)
            {
                // All parametric curve numbers are s15Fixed16.
                p[i] = S15(bytes, at + 12 + (i * 4));
            }

            var (g, a, b, c, d, e, f) = (p[0], p[1], p[2], p[3], p[4], p[5], p[6]);
            // These are the five ICC parametric forms in the order g, a, b, c, d, e, f. The
            // branches below the threshold return the linear or constant segment.
            return function switch
            {
                0 => x => Math.Pow(x, g),
                1 => x => x >= (-b / a) ? Math.Pow((a * x) + b, g) : 0.0,
                2 => x => x >= (-b / a) ? Math.Pow((a * x) + b, g) + c : c,
                3 => x => x >= d ? Math.Pow((a * x) + b, g) : (c * x),
                _ => x => x >= d ? Math.Pow((a * x) + b, g) + e : (c * x) + f,
            };
        }

        // Any other curve type, such as a lookup-table type, is unsupported.
        return null;
    }
}
