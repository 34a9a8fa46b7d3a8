/*
 * Shows progress on one window's taskbar button through the shell's COM taskbar object. The
 * constructor tries once to create and initialise that object. If that fails, IsAvailable is false
 * and every later call does nothing. SetState maps the app's state to a native flag, SetValue
 * sends throttled completed/total pairs, and Dispose clears any shown progress before releasing
 * the COM object. COM errors from single calls are swallowed, so progress reporting never
 * interrupts the caller.
 */
using System.Runtime.InteropServices;

namespace Norlalix.App.Platform;

/// <summary>
/// Progress on this window's own taskbar button.
/// </summary>
public sealed class TaskbarProgress : ITaskbarProgress
{
    private const string TaskbarListClsid = "56FDF344-FD6D-11d0-958A-006097C9A090";
    private const string TaskbarList3Iid = "EA1AFB91-9E28-4B86-90E9-9E9F8A5EEFAF";

    /// <summary>
    /// These values go straight to SetProgressState, so they must equal the native flag values;
    /// Error and Paused are separate bits, not a sequence.
    /// </summary>
    private enum TaskbarProgressFlag
    {
        NoProgress = 0,
        Indeterminate = 1,
        Normal = 2,
        Error = 4,
        Paused = 8,
    }

    /// <summary>
    /// Methods map to native vtable slots in declaration order after IUnknown, so none may be
    /// removed or reordered, even the unused ones.
    /// </summary>
    [ComImport]
    [Guid(TaskbarList3Iid)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    private interface ITaskbarList3
    {
        void HrInit();
        void AddTab(nint hwnd);
        void DeleteTab(nint hwnd);
        void ActivateTab(nint hwnd);
        void SetActiveAlt(nint hwnd);
        void MarkFullscreenWindow(nint hwnd, [MarshalAs(UnmanagedType.Bool)] bool fullscreen);
        void SetProgressValue(nint hwnd, ulong completed, ulong total);
        void SetProgressState(nint hwnd, TaskbarProgressFlag flags);
    }

    /// <summary>How often the taskbar progress is allowed to be updated during a run.</summary>
    public static readonly TimeSpan UpdateInterval = TimeSpan.FromMilliseconds(100);

    private readonly nint _window;
    private readonly ITaskbarList3? _taskbar;
    /// <summary>
    /// Stopwatch timestamp of the last value actually sent, read by SetValue's throttle.
    /// </summary>
    private long _lastUpdate;
    /// <summary>
    /// Last state requested, so Dispose can tell whether progress is still showing.
    /// </summary>
    private TaskbarProgressState _state;
    private bool _disposed;

    public TaskbarProgress(nint windowHandle)
    {
        _window = windowHandle;

        try
        {
            var clsid = new Guid(TaskbarListClsid);
            var type = Type.GetTypeFromCLSID(clsid, throwOnError: false);
            // An object that does not cast to ITaskbarList3 leaves _taskbar null, the same as a
            // failed creation.
            if (type is not null && Activator.CreateInstance(type) is ITaskbarList3 taskbar)
            {
                // The object is kept only if HrInit succeeds; a COMException here is caught below
                // and _taskbar stays null.
                taskbar.HrInit();
                _taskbar = taskbar;
            }
        }
        catch (Exception exception) when (exception is COMException or NotSupportedException)
        {
            // No shell to report progress to.
        }
    }

    public bool IsAvailable => _taskbar is not null;

    public void SetState(TaskbarProgressState state)
    {
        if (_taskbar is null || _disposed)
        {
            return;
        }

        _state = state;

        try
        {
            _taskbar.SetProgressState(_window, ToFlag(state));
        }
        catch (COMException)
        {
        }
    }

    public void SetValue(long completed, long total)
    {
        // A total of zero or less cannot form a fraction, so such calls are dropped.
        if (_taskbar is null || _disposed || total <= 0)
        {
            return;
        }

        long now = System.Diagnostics.Stopwatch.GetTimestamp();
        // Intermediate values within 100 ms of the last sent one are skipped, but completion
        // always goes through: after a send at 0 ms, 50/100 at 40 ms is dropped while 100/100 at
        // 40 ms is sent.
        if (completed < total &&
            System.Diagnostics.Stopwatch.GetElapsedTime(_lastUpdate, now) < UpdateInterval)
        {
            return;
        }

        _lastUpdate = now;

        try
        {
            // A negative completed value is clamped to 0, because casting a negative long to ulong
            // would wrap to a huge number.
            _taskbar.SetProgressValue(_window, (ulong)Math.Max(0, completed), (ulong)total);
        }
        catch (COMException)
        {
        }
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }

        // Clear the progress explicitly so the taskbar button does not keep
        // showing it.
        if (_taskbar is not null && _state != TaskbarProgressState.None)
        {
            // This must run before _disposed is set, because SetState returns early once disposed.
            SetState(TaskbarProgressState.None);
        }

        _disposed = true;

        if (_taskbar is not null)
        {
            try
            {
                Marshal.ReleaseComObject(_taskbar);
            }
            catch (ArgumentException)
            {
            }
        }
    }

    /// <summary>
    /// None and any unlisted value map to NoProgress, which clears the progress.
    /// </summary>
    private static TaskbarProgressFlag ToFlag(TaskbarProgressState state) => state switch
    {
        TaskbarProgressState.Indeterminate => TaskbarProgressFlag.Indeterminate,
        TaskbarProgressState.Normal => TaskbarProgressFlag.Normal,
        TaskbarProgressState.Error => TaskbarProgressFlag.Error,
        TaskbarProgressState.Paused => TaskbarProgressFlag.Paused,
        _ => TaskbarProgressFlag.NoProgress,
    };
}
