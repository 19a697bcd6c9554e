using System.IO;

namespace DeepL.Persistence;

public interface IStreamProvider {
    /// <returns>null when there is nothing stored yet</returns>
    Stream? OpenRead();

    /// <summary>
    /// Opens the store emptied, for writing.
    /// </summary>
    Stream OpenWrite();
}

/// <summary>
/// Streams of one file, which is made with its folder when first written.
/// </summary>
public sealed class FileStreamProvider : IStreamProvider {
    private readonly string fileName;

    public FileStreamProvider( string fileName ) {
        this.fileName = fileName;
    }

    public Stream? OpenRead() {
        return File.Exists( fileName ) ? File.OpenRead( fileName ) : null;
    }

    public Stream OpenWrite() {
        Directory.CreateDirectory( Path.GetDirectoryName( Path.GetFullPath( fileName ) )! );
        return File.Create( fileName );
    }
}
