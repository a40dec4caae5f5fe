/*
 * Base classes for dashboard tiles that hold a refresh parameter and give derived tiles
 * Initialise, Refresh and Cleanup hooks. The generic subclass wraps the parameter with a typed
 * view and routes Refresh(object) to a typed overload.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModels
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        private readonly IEventAggregator _eventAggregator;

        private object _parameter;
        public object Parameter
        {
            get => _parameter;
            set => Set(() => Parameter, ref _parameter, value);
        }

        public BaseTileViewModel()
        {
        }

        public BaseTileViewModel(INavigationContext navigationContext) : base(navigationContext)
        {

        }
        /// <summary>
        /// Initialise is virtual and is called here, so a derived override runs before the derived
        /// constructor's own body has run.
        /// </summary>
        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            Initialise();
        }

        public virtual void Initialise() { }

        public virtual void Refresh(object parameter)
        {
            // This writes the field directly and bypasses Set, so no change notification for
            // Parameter is raised.
            _parameter = parameter;
        }

        public override void Cleanup()
        {
            _parameter = null;

            base.Cleanup();
        }
    }

    public abstract class BaseTileViewModel<T> : BaseTileViewModel where T : class
    {
        /// <summary>
        /// This hides the untyped property; a stored value that is not a T throws
        /// InvalidCastException on read, and null reads as null.
        /// </summary>
        public new T Parameter
        {
            get => (T)base.Parameter;
            set => base.Parameter = value;
        }

        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator) { }

        /// <summary>
        /// The typed overload runs before the base stores the value, so while Refresh(T) runs,
        /// Parameter still holds the previous parameter.
        /// </summary>
        public sealed override void Refresh(Object parameter)
        {
            Refresh((T)parameter);
            base.Refresh(parameter);
        }

        public virtual void Refresh(T parameter)
        {
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
