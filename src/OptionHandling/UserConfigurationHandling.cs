/*
 * Maps the persisted user section of the options to a user object and back. On read, it picks an
 * SSO user, an ordinary user or the no-user object, depending on which stored fields are present.
 * On write, it copies the identity fields of the assigned user into the stored section and saves
 * only when Apply reports a modification.
 */
using System;
using System.Linq;
using DeepL.Models.Account;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Extensions;

namespace DeepL.Persistence.Option.Handling
{
    internal class UserConfigurationHandling : IUserConfigurationHandling
    {
        private readonly IRepository<Entities.Options> repository;
        private readonly Func<UserNone> userNoneFactory;

        public string? UserToken => repository.Entity.Configuration.User.UserToken;

        public IUser User
        {
            get
            {
                // The order of the arms matters. SSO data together with a token gives an SSO user,
                // and a token alone gives an ordinary user. No token, even with SSO data present,
                // or a null user section, falls through to the factory's no-user object. Missing
                // texts become empty strings and missing enums get their None or NotSet defaults.
                return repository.Entity.Configuration.User switch
                {
                    { SsoData: { } ssoData, UserToken: { } ssoToken } user =>
                        new UserSso(user.UserEmail ?? "", user.UserName ?? "", user.TeamStatus ?? TeamStatus.None,
                            user.AccountProduct ?? AccountProduct.NotSet,
                            user.SubscriptionStatus ?? SubscriptionStatus.None,
                            new LoginDataSso(ssoToken, ssoData)),
                    { UserToken: { } token } user =>
                        new UserOrdinary(user.UserEmail ?? "", user.UserName ?? "",
                            user.TeamStatus ?? TeamStatus.None, user.AccountProduct ?? AccountProduct.NotSet,
                            user.SubscriptionStatus ?? SubscriptionStatus.None,
                            new LoginData(token), user.KeepLogin),
                    _ => userNoneFactory.Invoke(),
                };
            }
            set
            {
                var modified = repository.Entity.Apply(x =>
                {
                    var userConfiguration = x.Configuration.User;
                    // With no user section stored, nothing is written.
                    if (userConfiguration is not null)
                    {
                        // A value that is not an IUserWithIdentity, such as the no-user object,
                        // sets every field to null. With the token null, the next read returns the
                        // factory's no-user object.
                        userConfiguration.UserEmail = (value as IUserWithIdentity)?.EMail;
                        userConfiguration.UserName = (value as IUserWithIdentity)?.Name;
                        userConfiguration.TeamStatus = (value as IUserWithIdentity)?.TeamStatus;
                        userConfiguration.AccountProduct = (value as IUserWithIdentity)?.AccountProduct;
                        userConfiguration.SubscriptionStatus = (value as IUserWithIdentity)?.SubscriptionStatus;
                        userConfiguration.UserToken = (value as IUserWithIdentity)?.Token;
                        // SSO cookies are copied into a new dictionary. Non-SSO users store null
                        // here, so a later read treats them as ordinary users if they have a
                        // token.
                        userConfiguration.SsoData = (value as UserSso)?.SsoCookies?.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                        // KeepLogin falls back to false when the value carries no identity.
                        userConfiguration.KeepLogin = (value as IUserWithIdentity)?.KeepLogin ?? false;
                    }
                });
                if (modified)
                    repository.Save();
            }
        }

        public UserConfigurationHandling(IRepository<Entities.Options> repository, Func<UserNone> userNoneFactory)
        {
            this.repository = repository;
            this.userNoneFactory = userNoneFactory;
        }
    }
}
