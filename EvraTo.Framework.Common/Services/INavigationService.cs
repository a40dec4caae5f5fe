using System.Collections.Generic;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Opens registered views (as shell tabs or as dialogs), keeps the open top-level contexts, and keeps
    /// the event-aggregator subscriptions that view models made, so that an event can drop those of one
    /// view model.
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Gets or sets the navigation context the user works in (the shell's active tab).
        /// </summary>
        INavigationContext ActiveContext { get; set; }

        /// <summary>
        /// Gets the top-level contexts open in the shell, in the order they were opened.
        /// </summary>
        IEnumerable<INavigationContext> OpenContexts { get; }

        /// <summary>
        /// Opens the view <paramref name="viewName"/> of <paramref name="moduleName"/> in a new top-level
        /// context and returns that context.
        /// </summary>
        INavigationContext NavigateNew(string moduleName, string viewName, object parameter = null);

        /// <summary>
        /// Brings forward the open context that shows the view (with an equal parameter, where one is
        /// given); opens the view in a new top-level context when none does. Returns the context.
        /// </summary>
        INavigationContext NavigateExisting(string moduleName, string viewName, object parameter = null);

        /// <summary>
        /// Opens the view as a dialog from <paramref name="navigationContext"/> (or on its own when null).
        /// </summary>
        void NavigateDialog(string moduleName, string viewName, INavigationContext navigationContext, object parameter = null);

        /// <summary>
        /// Records a subscription.
        /// </summary>
        void AddEventData(EventAggregatorData eventData);

        /// <summary>
        /// Gets the subscriptions recorded for <paramref name="eventName"/> by <paramref name="viewModelName"/>.
        /// </summary>
        List<EventAggregatorData> GetEventArrregatorDataByTypeAndVM(string eventName, string viewModelName);

        /// <summary>
        /// Removes a recorded subscription.
        /// </summary>
        void RemoveEventData(EventAggregatorData eventData);
    }
}
