/*
 * Base view models for dashboard tiles. Each instance subscribes to the refresh event when it is
 * constructed, keeps the last parameter it received, and unsubscribes in Cleanup. The generic
 * subclass casts the incoming object to T and hands it to a typed Refresh override before the base
 * stores it. Initialise is called from the base constructor, so overrides run before the body of
 * any derived constructor.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.Shared.Events;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;
        private object _parameter;

        public object Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            eventAggregator.GetEvent<RefreshDashboardContentEvent>().Subscribe(Refresh);
            Initialise();
        }

        public virtual void Initialise() { }

        public virtual void Refresh(object parameter)
        {
            // This writes the field directly and bypasses the Parameter setter, so no property
            // change notification is raised.
            _parameter = parameter;
        }

        public override void Cleanup()
        {
            _eventAggregator.GetEvent<RefreshDashboardContentEvent>().Unsubscribe(Refresh);
            _parameter = null;
            base.Cleanup();
        }
    }

    public abstract class BaseTileViewModel<T> : BaseTileViewModel
        where T : class 
    {
        public new T Parameter
        {
            get
            {
                // Direct cast: it throws InvalidCastException if the stored value has another
                // type, and null stays null.
                return (T)base.Parameter;
            }
            set
            {
                base.Parameter = value;
                RaisePropertyChanged(() => Parameter);
            }
        }

        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }

        public sealed override void Refresh(object parameter)
        {
            // The typed override runs first, so while it runs the stored parameter still holds the
            // previous value. A parameter of the wrong type throws here before anything is stored.
            Refresh((T)parameter);
            base.Refresh(parameter);
        }
        
        public virtual void Refresh(T parameter) { }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
