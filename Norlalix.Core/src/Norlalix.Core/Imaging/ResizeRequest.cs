using Norlalix.Core.Presets;

namespace Norlalix.Core.Imaging;

/// <summary>
/// What a resize was asked for.
/// </summary>
/// <param name="Mode">
/// Which kind of resize. <see cref="ResizeMode.None"/> means no resize.
/// </param>
/// <param name="Value">The width, height, longest edge or percentage that matched <paramref name="Mode"/>.</param>
public readonly record struct ResizeRequest(ResizeMode Mode, int Value)
{
    /// <summary>
    /// Only for <see cref="ResizeMode.ExactCrop"/>: <see cref="Value"/> is then the box's width and
    /// this its height.
    /// </summary>
    public int BoxHeight { get; init; }

    /// <summary>No resize.</summary>
    public static ResizeRequest None => new(ResizeMode.None, 0);

    /// <summary>
    /// Exactly <paramref name="width"/>x<paramref name="height"/>, cropped where the aspect differs
    /// rather than fitted.
    /// </summary>
    public static ResizeRequest ExactSize(int width, int height)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(width);
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(height);
        return new(ResizeMode.ExactCrop, width) { BoxHeight = height };
    }

    /// <summary>
    /// A width cap.
    /// </summary>
    public static ResizeRequest Width(int pixels) => Pixels(ResizeMode.Width, pixels);

    /// <summary>A height cap.</summary>
    public static ResizeRequest Height(int pixels) => Pixels(ResizeMode.Height, pixels);

    /// <summary>A cap on the longer of the edges, orientation-agnostic.</summary>
    public static ResizeRequest LongestEdge(int pixels) => Pixels(ResizeMode.LongestEdge, pixels);

    public static ResizeRequest Percentage(int percent) => Pixels(ResizeMode.Percentage, percent);

    /// <summary>Whether there is a resize to apply at all.</summary>
    public bool IsRequested => Mode != ResizeMode.None;

    private static ResizeRequest Pixels(ResizeMode mode, int value)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(value);
        return new(mode, value);
    }
}
