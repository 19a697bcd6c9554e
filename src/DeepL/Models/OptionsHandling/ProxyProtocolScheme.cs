namespace DeepL.Models.OptionsHandling;

public enum ProxyProtocolScheme {
    Http,
    Https,
}

public static class ProxyProtocolSchemeExtensions {
    /// <summary>
    /// The scheme as the start of a URL, e.g. "http://".
    /// </summary>
    public static string ToProtocolSchemeString( this ProxyProtocolScheme scheme ) {
        return scheme == ProxyProtocolScheme.Https ? "https://" : "http://";
    }
}
