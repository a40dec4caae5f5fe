using System;
using EvraTo.Framework.Common.ViewModel;
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.HSEQManager.Model;
using EvraTo.Framework.Dashboard.HSEQManager.Shared.Events;

namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            var vmName = this.GetType().Name;

            // Drops subscriptions this view model type registered earlier, keyed by type name, so
            // re-creating a tile does not leave an older instance still receiving refreshes.
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().ClearAllSubscriptions(vmName);
            SubscriptionToken _refreshDashboardContentSubscriptionToken = eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(Refresh);
            // Records the token under the type name so the next construction of this type can find
            // and remove it.
            AddEventAggregatorDetails("RefreshDashboardContentEvent", vmName, _refreshDashboardContentSubscriptionToken);

            // Runs after subscribing, so overrides of Initialise execute while the derived
            // constructor has not yet run its own body.
            Initialise();
        }

        private object _parameter;

        /// <summary>
        /// Hook to the parameter used to load the content
        /// </summary>
        public object Parameter
        {
            get { return _parameter; }
            set { Set<object>(() => Parameter, ref _parameter, value); }
        }

        /// <summary>
        /// Setup the basic requirements required to execute
        /// </summary>
        public virtual void Initialise()
        {
        }

        /// <summary>
        /// Perform basic refresh operations
        /// </summary>
        /// <param name="parameter"></param>
        public virtual void Refresh(object parameter)
        {
            // Stores the parameter without raising change notification, unlike the Parameter
            // setter.
            _parameter = parameter;
        }

        public override void Cleanup()
        {
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Unsubscribe(Refresh);
            _parameter = null;
            base.Cleanup();
        }
    }

    /// <summary>
    /// Typed tile base; the parameter published by the refresh event must be a T or null, otherwise
    /// the cast throws.
    /// </summary>
    public abstract class BaseTileViewModel<T> : BaseTileViewModel where T : class
    {
        /// <summary>
        /// Hook to the parameter used to load the content
        /// </summary>
        public new T Parameter
        {
            get { return (T)base.Parameter; }
            set
            {
                base.Parameter = value;
                RaisePropertyChanged(() => Parameter);
            }
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {

        }

        /// <summary>
        /// Proxy class to overried and pass throgh the T parameter
        /// </summary>
        public sealed override void Refresh(object parameter)
        {
            // Typed handler runs first, then the untyped base stores the parameter, so overrides
            // still see the previous Parameter value.
            Refresh((T)parameter);
            base.Refresh(parameter);
        }

        /// <summary>
        /// To be overridden
        /// </summary>
        public virtual void Refresh(T parameter)
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
