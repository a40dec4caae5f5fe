using System;
using System.Threading;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of a group of filters beside a list or dashboard: builds its filter items on
    /// <see cref="Initialise"/>, rebuilds them for the parameter of each refresh and raises
    /// <see cref="ValueChanged"/> when the user's choice changes.
    /// </summary>
    /// <typeparam name="T">The type of the parameter the filters are refreshed for.</typeparam>
    public abstract class BaseFilterCollection<T> : BaseViewModel
    {
        /// <summary>
        /// Creates the filters without context (design time).
        /// </summary>
        protected BaseFilterCollection()
        {
        }

        /// <summary>
        /// Creates the filters on the given screen.
        /// </summary>
        protected BaseFilterCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Raised when the value of the filters changes.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Builds the filter items once, on the view model's current cancellation token.
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();
            InitialiseItems(GetCurrentCancellationToken());
        }

        /// <summary>
        /// Refreshes the filters for the parameter when it is of the filters' parameter type (or
        /// null).
        /// </summary>
        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);

            if (parameter == null || parameter is T)
            {
                Refresh((T)parameter);
            }
        }

        /// <summary>
        /// Builds the filter items.
        /// </summary>
        /// <param name="token">The token that cancels the loads of the items.</param>
        protected abstract void InitialiseItems(CancellationToken token);

        /// <summary>
        /// Refreshes the filters for the parameter; by default nothing changes.
        /// </summary>
        /// <param name="parameter">The parameter of the refresh.</param>
        protected virtual void Refresh(T parameter)
        {
        }

        /// <summary>
        /// Raises <see cref="ValueChanged"/>.
        /// </summary>
        protected void RaiseValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            ValueChanged = null;
            base.Cleanup();
        }
    }
}
