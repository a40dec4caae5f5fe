/*
 * Tracks the top-level contexts the shell has open and flags which one is active, in a list
 * guarded by a lock on that list. A context joins the list when NavigateNew opens it or when it is
 * made the ActiveContext, and leaves it when its Closed event fires. NavigateExisting searches a
 * snapshot of that list before falling back to NavigateNew. The shell and the dialog service come
 * from the service locator; a missing one becomes an InvalidOperationException. Event-aggregator
 * records live in a second locked list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Opens registered views through the shell and the dialog service, keeps the top-level contexts the
    /// shell has open (each one becomes known when it is made the active context and is dropped when it
    /// closes), and keeps the recorded event-aggregator subscriptions of the view models.
    /// </summary>
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Guarded by a lock on the list itself, so lookups return filtered copies rather than the
        /// live list.
        /// </summary>
        private readonly List<EventAggregatorData> _eventData = new List<EventAggregatorData>();
        /// <summary>
        /// Holds only parentless contexts, each once, in the order they were added; readers get a
        /// copy through OpenContexts.
        /// </summary>
        private readonly List<INavigationContext> _openContexts = new List<INavigationContext>();
        private INavigationContext _activeContext;

        /// <inheritdoc />
        public INavigationContext ActiveContext
        {
            get
            {
                return _activeContext;
            }

            set
            {
                // Only the concrete NavigationContext carries the IsActive flag, so other
                // implementations are stored and tracked but never flagged. Setting the same
                // context again clears its flag and then sets it again.
                if (_activeContext is NavigationContext previous)
                {
                    previous.IsActive = false;
                }

                _activeContext = value;
                // Null clears the active context without touching the list.
                if (value != null)
                {
                    // Track ignores child contexts, so a child can become active without being
                    // listed as open.
                    Track(value);
                    if (value is NavigationContext current)
                    {
                        current.IsActive = true;
                    }
                }
            }
        }

        /// <inheritdoc />
        public IEnumerable<INavigationContext> OpenContexts
        {
            get
            {
                lock (_openContexts)
                {
                    // The copy lets callers enumerate while closing contexts remove themselves
                    // from the list.
                    return _openContexts.ToList();
                }
            }
        }

        /// <inheritdoc />
        public INavigationContext NavigateNew(string moduleName, string viewName, object parameter = null)
        {
            // Resolve yields null, not an exception, when no locator is set or nothing is
            // registered.
            var shell = Resolve<IShellNavigation>();
            if (shell == null)
            {
                throw new InvalidOperationException("No shell is open to show " + moduleName + "/" + viewName + ".");
            }

            var context = shell.OpenView(moduleName, viewName, parameter);
            // A context that is already closed when OpenView returns is still returned, but it is
            // not listed as open.
            if (context != null && !(context is NavigationContext closed && closed.IsClosed))
            {
                // Opening does not make the context active; only the ActiveContext setter does
                // that.
                Track(context);
            }

            return context;
        }

        /// <inheritdoc />
        public INavigationContext NavigateExisting(string moduleName, string viewName, object parameter = null)
        {
            // The first match in insertion order wins, so the oldest open context showing that
            // view is reused.
            var existing = OpenContexts.FirstOrDefault(c => Shows(c, moduleName, viewName, parameter));
            if (existing == null)
            {
                return NavigateNew(moduleName, viewName, parameter);
            }

            ActiveContext = existing;
            existing.Activate();
            return existing;
        }

        /// <inheritdoc />
        public void NavigateDialog(string moduleName, string viewName, INavigationContext navigationContext, object parameter = null)
        {
            var dialogService = Resolve<IDialogService>();
            if (dialogService == null)
            {
                throw new InvalidOperationException("No dialog service is registered to show " + moduleName + "/" + viewName + ".");
            }

            dialogService.ShowInContext(moduleName, viewName, parameter, navigationContext);
        }

        /// <inheritdoc />
        public void AddEventData(EventAggregatorData eventData)
        {
            // Rejecting null keeps the filter lambda in the lookup from dereferencing a null
            // entry.
            if (eventData == null)
            {
                throw new ArgumentNullException(nameof(eventData));
            }

            lock (_eventData)
            {
                _eventData.Add(eventData);
            }
        }

        /// <inheritdoc />
        public List<EventAggregatorData> GetEventArrregatorDataByTypeAndVM(string eventName, string viewModelName)
        {
            lock (_eventData)
            {
                // The comparison is ordinal and case-sensitive, so "Saved" and "saved" differ.
                // With no match, the result is an empty new list.
                return _eventData.Where(e => string.Equals(e.EventName, eventName, StringComparison.Ordinal)
                    && string.Equals(e.ViewModelName, viewModelName, StringComparison.Ordinal)).ToList();
            }
        }

        /// <inheritdoc />
        public void RemoveEventData(EventAggregatorData eventData)
        {
            lock (_eventData)
            {
                // An entry that is not present is ignored, because List.Remove just returns false.
                _eventData.Remove(eventData);
            }
        }

        /// <summary>
        /// The module name is taken from the view, falling back to the context's module. Names are
        /// compared ignoring case. A null parameter matches any parameter; otherwise object.Equals
        /// decides, so a boxed 5 matches another boxed 5.
        /// </summary>
        private static bool Shows(INavigationContext context, string moduleName, string viewName, object parameter)
        {
            var view = context.CurrentView;
            return view != null
                && string.Equals(view.ModuleName ?? context.ModuleName, moduleName, StringComparison.OrdinalIgnoreCase)
                && string.Equals(view.ViewName, viewName, StringComparison.OrdinalIgnoreCase)
                && (parameter == null || Equals(view.Parameter, parameter));
        }

        private static T Resolve<T>() where T : class
        {
            // Without a provider, ServiceLocator.Current cannot be used, so the method returns
            // null instead.
            if (!ServiceLocator.IsLocationProviderSet)
            {
                return null;
            }

            try
            {
                // Only ActivationException becomes null; any other exception from the container
                // propagates.
                return ServiceLocator.Current.GetInstance<T>();
            }
            catch (ActivationException)
            {
                return null;
            }
        }

        private void Track(INavigationContext context)
        {
            if (context.ParentNavigationContext != null)
            {
                return;
            }

            lock (_openContexts)
            {
                // The duplicate check keeps the Closed handler from being subscribed twice.
                if (_openContexts.Contains(context))
                {
                    return;
                }

                _openContexts.Add(context);
            }

            context.Closed += OnContextClosed;
        }

        private void OnContextClosed(object sender, EventArgs e)
        {
            var context = (INavigationContext)sender;
            // Unsubscribing drops the service's handler from the closed context.
            context.Closed -= OnContextClosed;
            lock (_openContexts)
            {
                _openContexts.Remove(context);
            }

            // Going through the setter also clears IsActive on the closed context.
            if (ReferenceEquals(_activeContext, context))
            {
                ActiveContext = null;
            }
        }
    }
}
