namespace Norlalix.App.Platform;

// Progress indicator shown in the window's taskbar entry.
public enum TaskbarProgressState
{
    None,
    Indeterminate,
    Normal,
    Error,
    Paused,
}

public interface ITaskbarProgress
{
    void SetState(TaskbarProgressState state);

    void SetValue(long completed, long total);
}
