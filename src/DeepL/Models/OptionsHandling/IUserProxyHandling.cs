using System;
using System.Reactive;

namespace DeepL.Models.OptionsHandling;

public interface IUserProxyHandling {
    /// <summary>
    /// Fires after each change of the proxy settings.
    /// </summary>
    IObservable <Unit> ObserveChange { get; }

    /// <summary>Whether the proxy is used.</summary>
    bool UseProxy { get; set; }

    /// <summary>The scheme of the proxy's URL.</summary>
    ProxyProtocolScheme ProtocolScheme { get; set; }

    /// <summary>The proxy's host name or IP address.</summary>
    string Host { get; set; }

    /// <summary>The proxy's port.</summary>
    int Port { get; set; }
}
