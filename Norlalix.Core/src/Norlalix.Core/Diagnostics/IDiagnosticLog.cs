/*
 * Declares a leveled diagnostic log that takes messages with optional exceptions and can be
 * exported asynchronously to a path.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Norlalix.Core.Diagnostics;

public enum DiagnosticLevel
{
    Information,
    Warning,
    Error,
}

public interface IDiagnosticLog
{
    void Write(DiagnosticLevel level, string message, Exception? exception = null);

    Task ExportAsync(string path, CancellationToken cancellationToken);
}
