using System;
using System.Linq;

namespace DeepL.Utilities;

/// <summary>
/// An array that serializes as its <see cref="Value"/> and equals another with the same items.
/// </summary>
public sealed record StructuralEqualsSerializableArray <T> {
    public T[]? Value { get; set; }

    public static explicit operator StructuralEqualsSerializableArray <T>( T[] value ) {
        return new() { Value = value };
    }

    public bool Equals( StructuralEqualsSerializableArray <T>? other ) {
        return other is not null && ( Value ?? Array.Empty <T>() ).SequenceEqual( other.Value ?? Array.Empty <T>() );
    }

    public override int GetHashCode() {
        return Value?.Length ?? 0;
    }
}
