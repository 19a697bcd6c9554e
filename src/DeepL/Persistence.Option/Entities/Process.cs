/*
 * Persisted description of a blacklisted process: its names, file path and icon bytes.
 */
using System;
using System.Drawing;
using DeepL.Utilities;
using SerializableImageSource = DeepL.Utilities.StructuralEqualsSerializableArray <byte>;

namespace DeepL.Persistence.Option.Entities;

public sealed record Process {
    public string                         DisplayName { get; set; }
    public string                         ExeName     { get; set; }
    public string                         FileName    { get; set; }
    public string                         ProcessName { get; set; }
    /// <summary>
    /// Starts as an empty byte array through the alias type's explicit conversion; because it has
    /// no setter, it is filled in place.
    /// </summary>
    public SerializableImageSource        Icon        { get; } = (SerializableImageSource) Array.Empty <byte>();
}
