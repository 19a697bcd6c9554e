/*
 * Extension methods that manage the user's process blacklist inside Options. Adding copies a
 * ProcessInfo into a persisted Process, while lookup and removal compare only FileName. Every
 * method returns false when the blacklist list is null.
 */
using System.Linq;
using DeepL.Utilities;
using DeepL.Utilities.Extensions;

namespace DeepL.Persistence.Option.Entities;

public static class OptionsExtensions {
    static Process Map( ProcessInfo processInfo ) {
        return new() {
            ProcessName = processInfo.ProcessName,
            DisplayName = processInfo.DisplayName,
            ExeName     = processInfo.ExeName,
            FileName    = processInfo.FileName,
            
            Icon = { Value = processInfo.Icon }
        };
    }
    
    public static bool AddProcessToBlacklist( this Options options, ProcessInfo processInfo ) {
        var blacklist = options.UserPreferences.ProcessBlacklist.Value;
        if( blacklist is null ) return false;
        var process = Map( processInfo );
        return blacklist.AddDistinct( process );
    }
    
    public static bool RemoveProcessToBlacklist( this Options options, ProcessInfo processInfo ) {
        var blacklist = options.UserPreferences.ProcessBlacklist.Value;
        // RemoveAll drops every entry whose FileName matches, so duplicates are all removed; the
        // result is true when at least one entry was removed.
        return blacklist is not null && blacklist.RemoveAll( x => x.FileName == processInfo.FileName ) >= 1;
    }
    
    public static bool IsProcessBlacklisted( this Options options, ProcessInfo processInfo ) {
        var blacklist = options.UserPreferences.ProcessBlacklist.Value;
        return blacklist is not null && blacklist.Any( x => x.FileName == processInfo.FileName );
    }
}
