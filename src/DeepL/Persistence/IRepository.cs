namespace DeepL.Persistence;

/// <summary>
/// Holds an entity that is kept in a store.
/// </summary>
public interface IRepository <T> {
    T Entity { get; }

    /// <summary>
    /// Writes the entity to the store.
    /// </summary>
    void Save();
}

public interface IResetEntity <T> {
    /// <summary>
    /// Sets the entity back to its defaults.
    /// </summary>
    T Reset();
}
