using System.Globalization;

namespace Norlalix.Core.Diagnostics;

/// <summary>
/// The default diagnostic log: a fixed-capacity ring that keeps the most recent lines and silently
/// drops the oldest. Thread-safe so callbacks on separate thread-pool threads can write safely.
///
/// Every line passes through <see cref="Redact"/> before it is stored, so path prefixes (profile
/// and user folder names) never enter the ring in the first place.
/// </summary>
public sealed class RingBufferDiagnosticLog : IDiagnosticLog
{
    /// <summary>The default ring: 2,000 lines.</summary>
    public const int DefaultCapacity = 2000;

    private readonly object _gate = new();
    private readonly Queue<string> _lines;
    private readonly int _capacity;
    private readonly TimeProvider _time;

    public RingBufferDiagnosticLog(int capacity = DefaultCapacity, TimeProvider? time = null)
    {
        ArgumentOutOfRangeException.ThrowIfNegativeOrZero(capacity);
        _capacity = capacity;
        _lines = new Queue<string>(Math.Min(capacity, 256));   // grow on demand, never pre-pay for the cap
        _time = time ?? TimeProvider.System;
    }

    /// <summary>Lines currently retained.</summary>
    public int Count
    {
        get
        {
            lock (_gate)
            {
                return _lines.Count;
            }
        }
    }

    public void Write(DiagnosticLevel level, string message, Exception? exception = null)
    {
        ArgumentNullException.ThrowIfNull(message);
        var stamp = _time.GetUtcNow().ToString("HH:mm:ss.fff", CultureInfo.InvariantCulture);
        var line = $"{stamp} {Label(level)} {Redact(message)}";
        if (exception is not null)
        {
            line += $" [{exception.GetType().Name}: {Redact(exception.Message)}]";
        }

        lock (_gate)
        {
            _lines.Enqueue(line);
            while (_lines.Count > _capacity)
            {
                _lines.Dequeue();                  // drop the oldest
            }
        }
    }

    /// <summary>Writes a plain text file the user attaches to a bug report.</summary>
    public async Task ExportAsync(string path, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        string[] snapshot;
        lock (_gate)
        {
            snapshot = _lines.ToArray();
        }

        var text = new System.Text.StringBuilder();
        text.AppendLine("Norlalix diagnostic log");
        text.AppendLine("Processed on this device. Nothing uploaded.");
        text.AppendLine(CultureInfo.InvariantCulture, $"Exported {_time.GetUtcNow().ToString("u", CultureInfo.InvariantCulture)}");
        text.AppendLine(CultureInfo.InvariantCulture, $"{snapshot.Length} lines (oldest first; the buffer keeps {_capacity})");
        text.AppendLine();
        foreach (var line in snapshot)
        {
            text.AppendLine(line);
        }

        await File.WriteAllTextAsync(path, text.ToString(), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Strips everything up to and including the last path separator on any space-separated token
    /// that contains a separator, so only the bare file or directory name survives; a token ending
    /// in a separator becomes "(folder)".
    /// </summary>
    public static string Redact(string message)
    {
        if (string.IsNullOrEmpty(message) || (!message.Contains('\\', StringComparison.Ordinal) && !message.Contains('/', StringComparison.Ordinal)))
        {
            return message;
        }

        var tokens = message.Split(' ');
        for (var i = 0; i < tokens.Length; i++)
        {
            var token = tokens[i];
            if (!token.Contains('\\', StringComparison.Ordinal) && !token.Contains('/', StringComparison.Ordinal))
            {
                continue;
            }

            var cut = Math.Max(token.LastIndexOf('\\'), token.LastIndexOf('/'));
            tokens[i] = cut == token.Length - 1 ? "(folder)" : token[(cut + 1)..];
        }

        return string.Join(' ', tokens);
    }

    private static string Label(DiagnosticLevel level) => level switch
    {
        DiagnosticLevel.Warning => "WARN",
        DiagnosticLevel.Error => "ERROR",
        _ => "INFO",
    };
}
