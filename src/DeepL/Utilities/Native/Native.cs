namespace DeepL.Utilities.Native;

/// <summary>
/// Keys as stored in the settings: Win32 virtual-key codes.
/// </summary>
public enum Key {
    None = 0,
    C    = 0x43,
    D    = 0x44,
    Q    = 0x51,
}

public enum VirtualKey {
    VK_C = 0x43,
}

/// <summary>
/// Modifiers of a hot key, as Win32 takes them.
/// </summary>
public enum ModifierKeys {
    Alt     = 1,
    Control = 2,
}
