using System.Collections.ObjectModel;

namespace Norlalix.App.ViewModels;

/// <summary>An immutable copy of a list, taken when it is made: later changes to the source do not show through.</summary>
public sealed class ReadOnlyCollectionSnapshot<T>(IEnumerable<T> items) : ReadOnlyCollection<T>(new List<T>(items));
