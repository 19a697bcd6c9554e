/*
 * Builds a proxy URL string for Sentry from the user's proxy settings, or returns null when no
 * usable proxy is configured. Each read of SentryProxyUrl recomputes the value from the current
 * settings.
 */
using System;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Logging.Sentry;

namespace DeepL.Persistence.Option.Handling
{
    internal class SentryProxyUrlProvider : ISentryProxyUrlProvider
    {
        private readonly IUserProxyHandling userProxyHandling;

        public string? SentryProxyUrl => DetermineSentryProxyUrl();
        
        public SentryProxyUrlProvider(IUserProxyHandling userProxyHandling)
        {
            this.userProxyHandling = userProxyHandling;
        }

        private string? DetermineSentryProxyUrl()
        {
            try
            {
                // Any exception during validation or building gives null instead of propagating to
                // the caller.
                return AreSettingsApplyable(userProxyHandling) ? BuildProxyServerString(userProxyHandling) : null;
            }
            catch
            {
                return null;
            }
        }

        private static string BuildProxyServerString(IUserProxyHandling userProxyHandling)
        {
            var protocol = userProxyHandling.ProtocolScheme.ToProtocolSchemeString();
            // The protocol text is joined straight to the host with no separator, so any separator
            // must come from ToProtocolSchemeString. Host and port are joined by a colon.
            return $"{protocol}{userProxyHandling.Host}:{userProxyHandling.Port}";
        }

        private static bool AreSettingsApplyable(IUserProxyHandling userProxyHandling)
        {
            if (userProxyHandling.UseProxy && !string.IsNullOrWhiteSpace(userProxyHandling.Host))
            {
                var port = userProxyHandling.Port;
                // This is the full 16-bit port range, and port 0 is accepted.
                if (port >= 0 && port <= 65535)
                {
                    var urlString = BuildProxyServerString(userProxyHandling);
                    // RelativeOrAbsolute also accepts strings that parse only as relative
                    // references, so this check only rejects strings Uri cannot parse at all.
                    return System.Uri.TryCreate(urlString, UriKind.RelativeOrAbsolute, out _);
                }
            }

            return false;
        }
    }
}
