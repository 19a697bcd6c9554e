using System.Collections.Generic;
using DeepL.Models.Account;

namespace DeepL.Persistence.Option.Entities
{
    /// <summary>
    /// Login state of the user. Record equality compares SsoData by dictionary reference, not by
    /// its entries.
    /// </summary>
    public sealed record UserConfiguration
    {
        /// <summary>
        /// Email of the user
        /// Empty if not logged in
        /// </summary>
        public string UserEmail { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Team status of the user
        /// Null if login by user without team
        /// </summary>
        public TeamStatus? TeamStatus { get; set; }

        /// <summary>
        /// Nullable, so null means no product value is stored.
        /// </summary>
        public AccountProduct? AccountProduct { get; set; }

        public SubscriptionStatus? SubscriptionStatus { get; set; }

        /// <summary>
        /// Token of user
        /// Empty if not logged in
        /// </summary>
        public string UserToken { get; set; }
        
        /// <summary>
        /// Flag to keep user login for next application using
        /// </summary>
        public bool KeepLogin { get; set; }
        
        /// <summary>
        /// Sso client cookies
        /// </summary>
        public Dictionary<string,string> SsoData { get; set; }
    }
}
