using System;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence;

/// <summary>
/// Keeps an entity in a stream, through a serializer.
/// </summary>
public abstract class RepositoryBase <T> : IRepository <T> where T : class {
    private readonly IStreamProvider streamProvider;
    private readonly ISerializer     serializer;
    private readonly ILogger         logger;

    protected RepositoryBase( IStreamProvider streamProvider, ISerializer serializer, ILogger logger ) {
        this.streamProvider = streamProvider;
        this.serializer     = serializer;
        this.logger         = logger;
    }

    public abstract T Entity { get; set; }

    /// <summary>
    /// Brings an entity loaded from the stream up to the current schema.
    /// </summary>
    protected virtual T MigrationStep( T loadedEntity ) {
        return loadedEntity;
    }

    /// <summary>
    /// Loads the entity from the stream, migrates and saves it.
    /// Without a stream, or when it can't be read, the entity stays as it is.
    /// </summary>
    public void Load() {
        T? loadedEntity;
        try {
            using var stream = streamProvider.OpenRead();
            loadedEntity = stream is null ? null : serializer.Deserialize <T>( stream );
        } catch( Exception ex ) {
            logger.Error( "Could not load {Entity}, keeping the defaults: {Exception}", typeof( T ).Name, ex );
            return;
        }

        if( loadedEntity is null ) return;
        Entity = MigrationStep( loadedEntity );
        Save();
    }

    public void Save() {
        using var stream = streamProvider.OpenWrite();
        serializer.Serialize( stream, Entity );
    }
}
