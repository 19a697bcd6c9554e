/*
 * Root record of the persisted options: a schema version, an app version, and the nested
 * configuration, preferences and remembered input, each created with the record and never
 * replaced.
 */
using System;

namespace DeepL.Persistence.Option.Entities;

public sealed record PersistedInputDto {
    public string SsoIdentityProvider { get; set; } = "";
}

public sealed record Options {
    /// <summary>
    /// The schema version that a compiled version provider can handle.
    /// </summary>
    internal const int CurrentSchemaVersion = 1;

    /// <summary>
    /// Stays 0 unless it is assigned, because that is the default for an int.
    /// </summary>
    public           int                 SchemaVersion            { get; set; }
    public           Version?            Version                  { get; set; }
    public           Configuration       Configuration            { get; } = new();
    public           UserPreferences     UserPreferences          { get; } = new();
    public           PersistedInputDto   PersistedInput           { get; } = new();
}
