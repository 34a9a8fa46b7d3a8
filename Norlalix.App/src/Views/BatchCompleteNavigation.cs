using Norlalix.App.ViewModels;
using Norlalix.Core.Batch;
namespace Norlalix.App.Views;

/// <summary>Navigation argument passed to <see cref="BatchCompletePage"/>.</summary>
internal readonly record struct BatchCompleteNavigation(
    BatchCompleteViewModel ViewModel,
    BatchCompleted Completed,
    int TotalRequested);
