namespace DeepL.Utilities.Logging.Sentry;

public interface ISentryProxyUrlProvider {
    /// <summary>
    /// The URL of the proxy that error reports go through, or null when they go direct.
    /// </summary>
    string? SentryProxyUrl { get; }
}
