/*
 * Describes a program by its process, executable, file and display names, fixed in the
 * constructor, plus an optional icon that can be set later.
 */
namespace DeepL.Utilities;

/// <summary>
/// A program as the blacklist shows it.
/// </summary>
public sealed class ProcessInfo {
    public ProcessInfo( string processName, string exeName, string fileName, string displayName ) {
        ProcessName = processName;
        ExeName     = exeName;
        FileName    = fileName;
        DisplayName = displayName;
    }

    public string  ProcessName { get; }
    public string  ExeName     { get; }
    public string  FileName    { get; }
    public string  DisplayName { get; }
    public byte[]? Icon        { get; set; }
}
