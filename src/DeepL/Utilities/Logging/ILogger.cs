namespace DeepL.Utilities.Logging;

/// <summary>
/// The client's log, handed in by the caller; messages are templates with named holes for the args.
/// </summary>
public interface ILogger {
    void Info( string messageTemplate, params object[] args );
    void Error( string messageTemplate, params object[] args );
}
