using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Norlalix.App.ViewModels;

/// <summary>Minimal <see cref="INotifyPropertyChanged"/> base for the app's view models.</summary>
public abstract class ObservableBase : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void Raise([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>Stores <paramref name="value"/> and raises the change notification; returns false when nothing changed.</summary>
    protected bool Set<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        Raise(propertyName);
        return true;
    }
}
