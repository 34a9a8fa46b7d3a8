// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the AsTask bridge from IAsyncOperation to Task, and the WindowsRuntime interop
// namespace that the decoder names in a using directive.

using Windows.Foundation;

namespace System
{
    /// <summary>Turns the stand-in's asynchronous operations into tasks.</summary>
    public static class WindowsRuntimeSystemExtensions
    {
        /// <summary>
        /// A task that completes with the operation; cancelling the token stops the wait (the
        /// work already started runs on and its result is dropped).
        /// </summary>
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source, CancellationToken cancellationToken)
        {
            ArgumentNullException.ThrowIfNull(source);
            return source.Task.WaitAsync(cancellationToken);
        }
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    /// <summary>
    /// Declared only so that the namespace exists for <c>using System.Runtime.InteropServices.WindowsRuntime;</c>;
    /// nothing of it is used.
    /// </summary>
    internal static class NamespaceAnchor
    {
    }
}
