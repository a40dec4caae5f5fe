using System;
using System.Threading;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of the filter panels that sit beside a list or dashboard: the subclass builds its filter
    /// items in <see cref="InitialiseItems"/>, rebuilds them for a typed parameter in
    /// <see cref="Refresh(T)"/>, and tells the owner through <see cref="ValueChanged"/> when the user
    /// changes a filter.
    /// </summary>
    /// <typeparam name="T">The type of the parameter the owner refreshes the filters with.</typeparam>
    public abstract class BaseFilterCollection<T> : BaseViewModel
    {
        /// <summary>
        /// Raised when a filter value has changed.
        /// </summary>
        public event EventHandler ValueChanged;

        protected BaseFilterCollection(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Builds the filter items, cancelling a build still running from an earlier call.
        /// </summary>
        public override void Initialise()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            InitialiseItems(token);
        }

        /// <summary>
        /// Hands the parameter on, typed, to <see cref="Refresh(T)"/>; a parameter of another type is
        /// passed on as the default.
        /// </summary>
        public override void Refresh(object parameter)
        {
            Refresh(parameter is T typed ? typed : default(T));
        }

        /// <summary>
        /// Builds the filter items.
        /// </summary>
        protected virtual void InitialiseItems(CancellationToken token)
        {
        }

        /// <summary>
        /// Rebuilds the filter items for the parameter.
        /// </summary>
        protected virtual void Refresh(T parameter)
        {
        }

        /// <summary>
        /// Tells the listeners that a filter value has changed.
        /// </summary>
        protected void RaiseValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public override void Cleanup()
        {
            ValueChanged = null;
            base.Cleanup();
        }
        /// <summary>
        /// Creates the filters without context (design time).
        /// </summary>
        protected BaseFilterCollection()
        {
        }
    }
}
