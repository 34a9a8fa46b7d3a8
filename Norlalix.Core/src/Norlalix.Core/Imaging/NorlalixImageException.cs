/*
 * Gives image failures a common base type that carries a ProcessStatus, so callers can map any of
 * them to an outcome without knowing the concrete type. Every subclass reports Failed except the
 * multi-frame case, which reports Kept.
 */
namespace Norlalix.Core.Imaging;

public abstract class NorlalixImageException : Exception
{
    protected NorlalixImageException(string message, Exception? innerException = null) : base(message, innerException)
    {
    }

    /// <summary>
    /// Each subclass states which process outcome its failure stands for.
    /// </summary>
    public abstract Presets.ProcessStatus Status { get; }
}

public sealed class UnsupportedImageFormatException : NorlalixImageException
{
    public UnsupportedImageFormatException(string message, Presets.ImageFormat format = Presets.ImageFormat.Unknown, Exception? innerException = null)
        : base(message, innerException)
    {
        Format = format;
    }

    public Presets.ImageFormat Format { get; }
    public override Presets.ProcessStatus Status => Presets.ProcessStatus.Failed;
}

public sealed class ImageTooLargeException : NorlalixImageException
{
    /// <summary>
    /// The N0 format adds group separators from the current culture, so 120000000 is shown as
    /// "120,000,000" under an English culture.
    /// </summary>
    public ImageTooLargeException(long pixelCount, long maxPixels)
        : base($"The image is too large to process ({pixelCount:N0} pixels; the limit is {maxPixels:N0}).")
    {
        PixelCount = pixelCount;
        MaxPixels = maxPixels;
    }

    public long PixelCount { get; }
    public long MaxPixels { get; }
    public override Presets.ProcessStatus Status => Presets.ProcessStatus.Failed;
}

public sealed class MultiFrameImageException : NorlalixImageException
{
    public MultiFrameImageException(int frameCount)
        : base("Animated and multi-page images are copied unchanged.")
    {
        FrameCount = frameCount;
    }

    public int FrameCount { get; }
    /// <summary>
    /// Multi-frame input is reported as Kept, not Failed, which matches the message that such
    /// images are copied unchanged.
    /// </summary>
    public override Presets.ProcessStatus Status => Presets.ProcessStatus.Kept;
}

public sealed class ImageEncodeException : NorlalixImageException
{
    public ImageEncodeException(Presets.ImageFormat format, string message, Exception? innerException = null)
        : base(message, innerException)
    {
        Format = format;
    }

    public Presets.ImageFormat Format { get; }
    public override Presets.ProcessStatus Status => Presets.ProcessStatus.Failed;
}

public sealed class BackgroundColourRequiredException : NorlalixImageException
{
    public BackgroundColourRequiredException()
        : base("This image is transparent and JPEG has no transparency. Choose a background colour first.")
    {
    }

    public override Presets.ProcessStatus Status => Presets.ProcessStatus.Failed;
}
