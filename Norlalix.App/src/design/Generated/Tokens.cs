/*
 * Holds the app's design values as constants and static readonly fields, grouped into nested
 * static classes: dark and light palettes, brand colors, spacing steps, layout sizes, corner
 * radii, type styles and font family names. Most values appear twice, once as a WinUI struct
 * (Color, Thickness, CornerRadius, FontWeight) for use in code and once as a plain number or hex
 * string. Nothing here derives one form from the other, so both must be edited together. No method
 * runs and no state changes, since every field is set once when the type initializes.
 */
using Microsoft.UI.Xaml;
using Windows.UI;
using Windows.UI.Text;

namespace Norlalix.Design;

// Design-system tokens, taken from design/tokens.json.
public static class Tokens
{
    /// <summary>
    /// This is only a path string and nothing reads that file at runtime, so a changed token takes
    /// effect only when the values in this code change.
    /// </summary>
    public const string Source = "design/tokens.json";

    /// <summary>
    /// Dark-theme colors, all fully opaque, because Color.FromArgb takes alpha first and every call
    /// here passes 0xff.
    /// </summary>
    public static class Palette
    {
        public static readonly Color BgBase = Color.FromArgb(0xff, 0x0b, 0x13, 0x28);
        public static readonly Color BgWindow = Color.FromArgb(0xff, 0x11, 0x1c, 0x36);
        public static readonly Color BgTitlebar = Color.FromArgb(0xff, 0x0e, 0x18, 0x30);
        public static readonly Color BgSurface = Color.FromArgb(0xff, 0x14, 0x21, 0x3d);
        public static readonly Color BgRaised = Color.FromArgb(0xff, 0x1c, 0x2b, 0x4d);
        public static readonly Color Border = Color.FromArgb(0xff, 0x24, 0x31, 0x4f);
        public static readonly Color BorderStrong = Color.FromArgb(0xff, 0x2e, 0x3d, 0x60);
        public static readonly Color TextPrimary = Color.FromArgb(0xff, 0xee, 0xf0, 0xf4);
        public static readonly Color TextSecondary = Color.FromArgb(0xff, 0x8e, 0x99, 0xb0);
        public static readonly Color Accent = Color.FromArgb(0xff, 0xf2, 0xa5, 0x41);
        public static readonly Color AccentText = Color.FromArgb(0xff, 0x14, 0x21, 0x3d);
        public static readonly Color Success = Color.FromArgb(0xff, 0x3d, 0xba, 0x82);
        public static readonly Color Danger = Color.FromArgb(0xff, 0xe5, 0x61, 0x5a);

        /// <summary>
        /// Hex twins of the Color fields above, written as #RRGGBB without alpha; for example the
        /// BgBase bytes 0x0b, 0x13, 0x28 become "#0B1328".
        /// </summary>
        public static class Hex
        {
            public const string BgBase = "#0B1328";
            public const string BgWindow = "#111C36";
            public const string BgTitlebar = "#0E1830";
            public const string BgSurface = "#14213D";
            public const string BgRaised = "#1C2B4D";
            public const string Border = "#24314F";
            public const string BorderStrong = "#2E3D60";
            public const string TextPrimary = "#EEF0F4";
            public const string TextSecondary = "#8E99B0";
            public const string Accent = "#F2A541";
            public const string AccentText = "#14213D";
            public const string Success = "#3DBA82";
            public const string Danger = "#E5615A";
        }
    }

    /// <summary>
    /// Light-theme colors; Accent and AccentText equal their dark counterparts, while Success is a
    /// darker green than the dark palette's Success.
    /// </summary>
    public static class LightPalette
    {
        public static readonly Color Bg = Color.FromArgb(0xff, 0xfa, 0xf7, 0xf2);
        public static readonly Color Surface = Color.FromArgb(0xff, 0xff, 0xff, 0xff);
        public static readonly Color Border = Color.FromArgb(0xff, 0xec, 0xe7, 0xdf);
        public static readonly Color TextPrimary = Color.FromArgb(0xff, 0x14, 0x21, 0x3d);
        public static readonly Color TextSecondary = Color.FromArgb(0xff, 0x5b, 0x64, 0x72);
        public static readonly Color Accent = Color.FromArgb(0xff, 0xf2, 0xa5, 0x41);
        public static readonly Color AccentText = Color.FromArgb(0xff, 0x14, 0x21, 0x3d);
        public static readonly Color Success = Color.FromArgb(0xff, 0x2e, 0x9e, 0x6b);

        public static class Hex
        {
            public const string Bg = "#FAF7F2";
            public const string Surface = "#FFFFFF";
            public const string Border = "#ECE7DF";
            public const string TextPrimary = "#14213D";
            public const string TextSecondary = "#5B6472";
            public const string Accent = "#F2A541";
            public const string AccentText = "#14213D";
            public const string Success = "#2E9E6B";
        }
    }

    /// <summary>
    /// Brand colors repeat palette values: Ink matches AccentText, Amber matches Accent, Leaf the
    /// light Success, Paper the light Bg and Slate the light TextSecondary, so changing one copy
    /// leaves its twin unchanged.
    /// </summary>
    public static class Brand
    {
        public static readonly Color Ink = Color.FromArgb(0xff, 0x14, 0x21, 0x3d);
        public static readonly Color Amber = Color.FromArgb(0xff, 0xf2, 0xa5, 0x41);
        public static readonly Color Leaf = Color.FromArgb(0xff, 0x2e, 0x9e, 0x6b);
        public static readonly Color Paper = Color.FromArgb(0xff, 0xfa, 0xf7, 0xf2);
        public static readonly Color Slate = Color.FromArgb(0xff, 0x5b, 0x64, 0x72);

        public static class Hex
        {
            public const string Ink = "#14213D";
            public const string Amber = "#F2A541";
            public const string Leaf = "#2E9E6B";
            public const string Paper = "#FAF7F2";
            public const string Slate = "#5B6472";
        }
    }

    /// <summary>
    /// Spacing steps grow from 4 to 48; they are 4 apart up to 16, then 8 apart, then 16 apart.
    /// </summary>
    public static class Space
    {
        public const double X1 = 4;
        public const double X2 = 8;
        public const double X3 = 12;
        public const double X4 = 16;
        public const double X5 = 24;
        public const double X6 = 32;
        public const double X7 = 48;

        /// <summary>
        /// Lists the steps in ascending order, so index 0 is X1 (4) and index 6 is X7 (48);
        /// readonly fixes only the array reference, not its elements.
        /// </summary>
        public static readonly double[] Scale = [ X1, X2, X3, X4, X5, X6, X7 ];
    }

    public static class Layout
    {
        public const double WindowPadding = 24;
        public const double ListRowHeight = 52;
        public const double MacTitlebar = 44;
        public const double MacSidebar = 240;
        public const double ExtensionWidth = 360;
        public const double WindowsTitlebar = 40;

        /// <summary>
        /// Uniform Thickness of 24 on all four sides, the same number as WindowPadding, so the two
        /// must change together.
        /// </summary>
        public static readonly Thickness WindowPaddingThickness = new(24);
    }

    public static class Radius
    {
        public const double Thumb = 6;
        public const double Control = 8;
        public const double Card = 12;
        public const double Dropzone = 16;
        /// <summary>
        /// Large enough that a control's corners round fully into pill-shaped ends.
        /// </summary>
        public const double Bar = 9999;

        /// <summary>
        /// CornerRadius forms of the numbers above, each uniform across all four corners.
        /// </summary>
        public static class Corners
        {
            public static readonly CornerRadius Thumb = new(6);
            public static readonly CornerRadius Control = new(8);
            public static readonly CornerRadius Card = new(12);
            public static readonly CornerRadius Dropzone = new(16);
            public static readonly CornerRadius Bar = new(9999);
        }
    }

    /// <summary>
    /// Each type style stores its weight twice, as an int and as a FontWeight, and its tracking
    /// twice, as WinUI CharacterSpacing in thousandths of an em and as an em string.
    /// </summary>
    public static class Typography
    {
        public static class Display
        {
            public const double Size = 40;
            public const int WeightValue = 800;
            public static readonly FontWeight Weight = new() { Weight = 800 };
            /// <summary>
            /// -30 thousandths of an em equals the -0.03em tracking string below.
            /// </summary>
            public const int CharacterSpacing = -30;
            public const string Tracking = "-0.03em";
            public const bool IsUppercase = false;
        }

        public static class Title
        {
            public const double Size = 22;
            public const int WeightValue = 700;
            public static readonly FontWeight Weight = new() { Weight = 700 };
            public const int CharacterSpacing = 0;
            public const string Tracking = "0em";
            public const bool IsUppercase = false;
        }

        public static class Body
        {
            public const double Size = 15;
            public const int WeightValue = 500;
            public static readonly FontWeight Weight = new() { Weight = 500 };
            public const int CharacterSpacing = 0;
            public const string Tracking = "0em";
            public const bool IsUppercase = false;
        }

        public static class Caption
        {
            public const double Size = 13;
            public const int WeightValue = 600;
            public static readonly FontWeight Weight = new() { Weight = 600 };
            public const int CharacterSpacing = 0;
            public const string Tracking = "0em";
            public const bool IsUppercase = false;
        }

        public static class Label
        {
            public const double Size = 11;
            public const int WeightValue = 800;
            public static readonly FontWeight Weight = new() { Weight = 800 };
            /// <summary>
            /// 80 thousandths of an em matches the 0.08em tracking; Label is the only style with
            /// IsUppercase set, and that constant only records the choice without applying it.
            /// </summary>
            public const int CharacterSpacing = 80;
            public const string Tracking = "0.08em";
            public const bool IsUppercase = true;
        }
    }

    public static class Fonts
    {
        public const string Brand = "Manrope";
        public const string Mac = "SF Pro";
        public const string Windows = "Segoe UI Variable";
        /// <summary>
        /// A CSS font-variant-numeric keyword for equal-width digits, not a family name.
        /// </summary>
        public const string Numbers = "tabular-nums";
    }
}
