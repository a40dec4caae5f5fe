/*
 * Base view model for dashboard tiles that holds one refresh parameter. Refresh stores the
 * parameter and Cleanup clears it. The generic subclass exposes the parameter as a typed value and
 * sends each refresh to a typed overload before storing it.
 */
using Microsoft.Practices.Prism.PubSubEvents;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.Model
{
    public abstract class BaseTileViewModel : BaseViewModel
    {
        #region Class Member Declarations

        readonly IEventAggregator _eventAggregator;

        private object _parameter;

        #endregion

        #region Public Properties

        public object Parameter
        {
            get => _parameter;
            set => Set(() => Parameter, ref _parameter, value);
        }

        #endregion

        #region Constructors

        public BaseTileViewModel() : base()
        {
        }
        public BaseTileViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Initialise is virtual and is called here, so a derived override runs before the derived
        /// constructor's own body, while the fields that body sets are still default.
        /// </summary>
        public BaseTileViewModel(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;

            Initialise();
        }
        #endregion

        #region Methods

        public virtual void Initialise()
        {
        }

        public virtual void Refresh(object parameter)
        {
            // Writes the field directly, bypassing the Set call the property setter uses.
            _parameter = parameter;
        }

        public override void Cleanup()
        {
            _parameter = null;

            base.Cleanup();
        }

        #endregion
    }

    public abstract class BaseTileViewModel<T> : BaseTileViewModel where T : class
    {
        #region Public Properties
        public new T Parameter
        {
            // Casts the stored object; a value of another type throws InvalidCastException, while
            // null stays null.
            get => (T)base.Parameter;
            set => base.Parameter = value;
        }

        #endregion

        #region Constructors
        public BaseTileViewModel(IEventAggregator eventAggregator) : base(eventAggregator)
        {
        }
        #endregion

        #region Methods
        public sealed override void Refresh(object parameter)
        {
            // The typed overload runs first, so inside it Parameter still returns the previous
            // value.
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
        #endregion
    }
}
