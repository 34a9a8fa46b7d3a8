/*
 * Maps the chroma subsampling enum to and from the ratio strings used in the preset JSON, so
 * "4:2:0" reads as Chroma420 and Chroma420 writes back as "4:2:0". Any other string or enum value
 * throws JsonException.
 */
using System.Text.Json.Serialization;
using System.Text.Json;

namespace Norlalix.Core.Presets.Json;

public sealed class ChromaSubsamplingConverter : JsonConverter<ChromaSubsampling>
{
    public override ChromaSubsampling Read(
        ref Utf8JsonReader reader,
        Type typeToConvert,
        JsonSerializerOptions options)
    {
        // Matching is exact and case-sensitive, so "AUTO" or "4:2:0 " falls to the exception. A
        // JSON null gives a null value, which also throws.
        var value = reader.GetString();
        return value switch
        {
            "4:4:4" => ChromaSubsampling.Chroma444,
            "4:2:2" => ChromaSubsampling.Chroma422,
            "4:2:0" => ChromaSubsampling.Chroma420,
            "auto" => ChromaSubsampling.Auto,
            _ => throw new JsonException(
                $"Unknown chromaSubsampling value '{value}' in spec/presets.json. " +
                "Expected 4:4:4, 4:2:2, 4:2:0 or auto."),
        };
    }

    public override void Write(
        Utf8JsonWriter writer,
        ChromaSubsampling value,
        JsonSerializerOptions options)
    {
        var encoded = value switch
        {
            ChromaSubsampling.Chroma444 => "4:4:4",
            ChromaSubsampling.Chroma422 => "4:2:2",
            ChromaSubsampling.Chroma420 => "4:2:0",
            ChromaSubsampling.Auto => "auto",
            _ => throw new JsonException($"Unmapped ChromaSubsampling value '{value}'."),
        };

        writer.WriteStringValue(encoded);
    }
}
