using System.IO;
using Newtonsoft.Json;

namespace DeepL.Persistence;

public interface ISerializer {
    /// <returns>null when the stream is empty</returns>
    T? Deserialize <T>( Stream stream );

    void Serialize <T>( Stream stream, T value );
}

/// <summary>
/// Indented JSON through Newtonsoft.Json, which fills get-only members from the stream
/// and writes versions and cultures as strings.
/// </summary>
public sealed class JsonStreamSerializer : ISerializer {
    private readonly JsonSerializer serializer = JsonSerializer.Create( new JsonSerializerSettings {
        Formatting = Formatting.Indented,
    } );

    public T? Deserialize <T>( Stream stream ) {
        using var reader = new JsonTextReader( new StreamReader( stream ) );
        return serializer.Deserialize <T>( reader );
    }

    public void Serialize <T>( Stream stream, T value ) {
        using var writer = new StreamWriter( stream );
        serializer.Serialize( writer, value );
    }
}
