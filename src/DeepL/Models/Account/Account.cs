/*
 * Models who is signed in: a user is either UserNone or one of two identity records, each exposing
 * the token of its ILoginData as Token. UserOrdinary stores whether to keep the login. UserSso
 * always keeps it and has cookies only when its login data is a LoginDataSso.
 */
using System.Collections.Generic;

namespace DeepL.Models.Account;

public enum TeamStatus {
    None,
}

public enum AccountProduct {
    NotSet,
}

public enum SubscriptionStatus {
    None,
}

public interface IUser { }

public interface IUserWithIdentity : IUser {
    string             EMail              { get; }
    string             Name               { get; }
    TeamStatus         TeamStatus         { get; }
    AccountProduct     AccountProduct     { get; }
    SubscriptionStatus SubscriptionStatus { get; }
    string             Token              { get; }
    bool               KeepLogin          { get; }
}

public interface ILoginData {
    string Token { get; }
}

public sealed record LoginData( string Token ) : ILoginData;

public sealed record LoginDataSso( string Token, IReadOnlyDictionary <string, string> SsoData ) : ILoginData;

public sealed record UserNone : IUser;

public sealed record UserOrdinary( string EMail, string Name, TeamStatus TeamStatus, AccountProduct AccountProduct,
    SubscriptionStatus SubscriptionStatus, ILoginData LoginData, bool KeepLogin ) : IUserWithIdentity {
    public string Token => LoginData.Token;
}

/// <summary>
/// A user signed in through single sign-on; the login is kept with its cookies.
/// </summary>
public sealed record UserSso( string EMail, string Name, TeamStatus TeamStatus, AccountProduct AccountProduct,
    SubscriptionStatus SubscriptionStatus, ILoginData LoginData ) : IUserWithIdentity {
    public string Token     => LoginData.Token;
    public bool   KeepLogin => true;

    /// <summary>
    /// Null when LoginData is a plain LoginData or is itself null.
    /// </summary>
    public IReadOnlyDictionary <string, string>? SsoCookies => ( LoginData as LoginDataSso )?.SsoData;
}
