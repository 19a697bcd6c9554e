/*
 * Stores and returns the SSO identity provider kept in the PersistedInput section of the options
 * entity, and saves the repository on each Persist call.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;

namespace DeepL.Persistence.Option.Handling
{
    public class PersistedInputHandling : IPersistedInputHandling
    {
        private readonly IRepository<Entities.Options> repository;

        public string? SsoIdentityProvider => repository.Entity.PersistedInput.SsoIdentityProvider;

        public void Persist(IPersistedInput persistedInput)
        {
            // Only this one field is copied from the input. A null provider overwrites any stored
            // value.
            repository.Entity.PersistedInput.SsoIdentityProvider = persistedInput.SsoIdentityProvider;
            repository.Save();
        }

        public PersistedInputHandling(IRepository<Entities.Options> repository)
        {
            this.repository = repository;
        }
    }
}
