/*
 * Wraps the proxy part of the stored user preferences as typed properties, saving the options
 * repository and pushing a Unit signal on every assignment. None of these setters compare before
 * writing, so reassigning the current value still saves and notifies, and subscribers can rebuild
 * their proxy settings from the four properties.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Extensions;

namespace DeepL.Persistence.Option.Handling
{
    public class UserProxyHandling : IUserProxyHandling
    {
        private readonly IRepository<Entities.Options> repository;
        /// <summary>
        /// Single change signal for all four proxy properties; it carries no data, so subscribers
        /// read the properties back.
        /// </summary>
        private readonly Subject<Unit> observeChange = new Subject<Unit>();
        
        public UserProxyHandling(IRepository<Entities.Options> repository, CompositeDisposable compositeDisposable)
        {
            this.repository = repository;
            this.observeChange.DisposeLaterBy(compositeDisposable);
        }

        /// <summary>
        /// Looked up on every call, so each access follows the entity the repository currently
        /// holds.
        /// </summary>
        private UserProxyPreferences GetUserProxyPreferences() => repository.Entity.UserPreferences.ProxyPreferences;

        public IObservable<Unit> ObserveChange => observeChange.AsObservable();

        /// <inheritdoc />
        public bool UseProxy
        {
            get => GetUserProxyPreferences().UseProxy;
            set
            {
                GetUserProxyPreferences().UseProxy = value;
                repository.Save();
                observeChange.OnNextUnit();
            }
        }

        /// <inheritdoc />
        public ProxyProtocolScheme ProtocolScheme
        {
            get => GetUserProxyPreferences().ProtocolScheme;
            set
            {
                GetUserProxyPreferences().ProtocolScheme = value;
                repository.Save();
                observeChange.OnNextUnit();
            }
        }

        /// <inheritdoc />
        public string Host
        {
            // Exposed as Host but stored in the IpAddress field, so a host name is kept there as
            // written.
            get => GetUserProxyPreferences().IpAddress;
            set
            {
                GetUserProxyPreferences().IpAddress = value;
                repository.Save();
                observeChange.OnNextUnit();
            }
        }
        
        /// <inheritdoc />
        public int Port
        {
            get => GetUserProxyPreferences().Port;
            set
            {
                GetUserProxyPreferences().Port = value;
                repository.Save();
                observeChange.OnNextUnit();
            }
        }
    }
}
