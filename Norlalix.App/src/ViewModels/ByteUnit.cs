/*
 * Lists two size units, kilobytes and megabytes, as enum values.
 */
namespace Norlalix.App.ViewModels;

public enum ByteUnit
{
    Kilobytes,
    Megabytes,
}
