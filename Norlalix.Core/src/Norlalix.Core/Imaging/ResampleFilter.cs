namespace Norlalix.Core.Imaging;

/// <summary>Kernel used by the in-process linear-light resampler.</summary>
public enum ResampleFilter
{
    /// <summary>Sharper, ringing-prone; recommended for most resizes.</summary>
    Lanczos3,
    /// <summary>Softer with no ringing; recommended for noisy photographic sources.</summary>
    CatmullRom,
}
