// Stand-in for Windows' imaging API (Windows.Graphics.Imaging / Windows.Storage.Streams), used only
// by the net10.0 (Linux) build of Norlalix.Core; the decode is handed to Magick.NET.
// This file: the asynchronous operation type those APIs return, here a wrapper round a Task.

namespace Windows.Foundation;

/// <summary>An asynchronous operation with a result; await it through <c>AsTask</c>.</summary>
public interface IAsyncOperation<TResult>
{
    /// <summary>The task that carries the operation's outcome.</summary>
    internal Task<TResult> Task { get; }
}

/// <summary>An <see cref="IAsyncOperation{TResult}"/> over a task that is already running.</summary>
internal sealed class TaskAsyncOperation<TResult>(Task<TResult> task) : IAsyncOperation<TResult>
{
    Task<TResult> IAsyncOperation<TResult>.Task => task;
}
