/*
 * Tracks the state of one open screen as a node in a tree of contexts: dirty marks per source, a
 * busy counter, string-keyed variables and the view currently shown. Children are made only by
 * CreateChildContext, which links them to their parent; closing a child removes it from its
 * parent, and closing a parent closes its children first. A change in dirty state raises
 * IsDirtyChanged and is then rechecked up the chain of parents, since a parent counts as dirty
 * while any child is. A variable not set on a context is looked up in its parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// The default navigation context. Dirty marks are counted per source, busy work is counted, and a
    /// context is dirty while it or one of its open children is.
    /// </summary>
    public class NavigationContext : INavigationContext
    {
        private readonly object _sync = new object();
        /// <summary>
        /// A list, not a set: a source added twice must be removed twice before it stops counting;
        /// a null source stands for the context itself.
        /// </summary>
        private readonly List<object> _dirtySources = new List<object>();
        private readonly List<NavigationContext> _children = new List<NavigationContext>();
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly NavigationContext _parent;
        /// <summary>
        /// Changed only through Interlocked, so busy marks from several threads are counted without
        /// a lock.
        /// </summary>
        private int _busyCount;
        /// <summary>
        /// The dirty state last reported, so IsDirtyChanged fires only on an actual change rather
        /// than on each mark.
        /// </summary>
        private bool _wasDirty;
        private bool _isClosed;

        /// <summary>
        /// Creates a top-level context for a module.
        /// </summary>
        public NavigationContext(string moduleName, string title)
            : this(moduleName, title, null)
        {
        }

        private NavigationContext(string moduleName, string title, NavigationContext parent)
        {
            ID = Guid.NewGuid().ToString();
            ModuleName = moduleName;
            MainViewMainTitle = title;
            _parent = parent;
        }

        /// <inheritdoc />
        public event EventHandler IsDirtyChanged;

        /// <inheritdoc />
        public event EventHandler IsBusyChanged;

        /// <inheritdoc />
        public event EventHandler Activated;

        /// <inheritdoc />
        public event EventHandler Closed;

        /// <inheritdoc />
        public string ID { get; private set; }

        /// <inheritdoc />
        public string ModuleName { get; private set; }

        /// <inheritdoc />
        public string MainViewMainTitle { get; set; }

        /// <inheritdoc />
        public INavigationContext ParentNavigationContext
        {
            get { return _parent; }
        }

        /// <inheritdoc />
        public NavigationInfo CurrentView { get; private set; }

        /// <inheritdoc />
        public EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel PageSourceDetails
        {
            get { return CurrentView?.ViewModel as EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel; }
        }

        /// <summary>
        /// Gets whether the context is the one the user works in (the navigation service's active context).
        /// </summary>
        public bool IsActive { get; internal set; }

        /// <summary>
        /// Gets whether the context has been closed.
        /// </summary>
        public bool IsClosed
        {
            get { return _isClosed; }
        }

        /// <inheritdoc />
        public bool IsDirty
        {
            get
            {
                lock (_sync)
                {
                    // Recurses into the open children (closed ones have been removed), taking each
                    // child's lock while this one is held.
                    return _dirtySources.Count > 0 || _children.Any(c => c.IsDirty);
                }
            }
        }

        /// <inheritdoc />
        public bool IsBusy
        {
            get { return _busyCount > 0; }
        }

        /// <summary>
        /// Creates a context for design-time view models and views opened without a shell.
        /// </summary>
        public static INavigationContext DesignContext()
        {
            return new NavigationContext("Design", string.Empty);
        }

        /// <summary>
        /// Gets a context as this class, which every navigation context is (the view models type their
        /// context by it).
        /// </summary>
        /// <param name="context">The context, or null.</param>
        /// <exception cref="ArgumentException">The context is of another class.</exception>
        public static NavigationContext From(INavigationContext context)
        {
            if (context == null)
            {
                return null;
            }

            var navigationContext = context as NavigationContext;
            if (navigationContext == null)
            {
                throw new ArgumentException("A navigation context must be a " + typeof(NavigationContext).FullName + ".", nameof(context));
            }

            return navigationContext;
        }

        /// <inheritdoc />
        public void AddIsDirty(object source = null)
        {
            lock (_sync)
            {
                // Two edits marking the same source add two entries; one RemoveIsDirty leaves one,
                // and the context stays dirty.
                _dirtySources.Add(source ?? this);
            }

            OnDirtyStateMayHaveChanged();
        }

        /// <inheritdoc />
        public void RemoveIsDirty(object source = null)
        {
            lock (_sync)
            {
                // Removes a single occurrence; removing a source that was never added changes
                // nothing but still rechecks up the chain.
                _dirtySources.Remove(source ?? this);
            }

            OnDirtyStateMayHaveChanged();
        }

        /// <inheritdoc />
        public void ClearIsDirty()
        {
            List<NavigationContext> children;
            lock (_sync)
            {
                _dirtySources.Clear();
                // The children are copied under the lock and cleared outside it; each child's
                // clear also rechecks this context through its own parent chain.
                children = _children.ToList();
            }

            foreach (var child in children)
            {
                child.ClearIsDirty();
            }

            OnDirtyStateMayHaveChanged();
        }

        /// <inheritdoc />
        public int AddIsBusy()
        {
            var count = System.Threading.Interlocked.Increment(ref _busyCount);
            // Only the step from 0 to 1 raises IsBusyChanged; three calls in a row return 1, 2 and
            // 3 and raise it once.
            if (count == 1)
            {
                IsBusyChanged?.Invoke(this, EventArgs.Empty);
            }

            return count;
        }

        /// <inheritdoc />
        public void RemoveIsBusy()
        {
            var count = System.Threading.Interlocked.Decrement(ref _busyCount);
            // An extra RemoveIsBusy would go below zero; the counter is set back to zero with no
            // event, so the next AddIsBusy raises it again.
            if (count < 0)
            {
                System.Threading.Interlocked.Exchange(ref _busyCount, 0);
                return;
            }

            // Only the step from 1 to 0 raises the event.
            if (count == 0)
            {
                IsBusyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        public void ClearIsBusy()
        {
            // The event fires only when there was busy work to drop.
            if (System.Threading.Interlocked.Exchange(ref _busyCount, 0) > 0)
            {
                IsBusyChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        public void Activate()
        {
            Activated?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public void Close()
        {
            // A repeated Close returns here, so Closed is raised once for sequential calls.
            if (_isClosed)
            {
                return;
            }

            List<NavigationContext> children;
            lock (_sync)
            {
                children = _children.ToList();
            }

            foreach (var child in children)
            {
                // Children close first, each removing itself from this context and raising its own
                // Closed before this one does.
                child.Close();
            }

            _isClosed = true;
            // The parent drops this context from its children and rechecks, so marks left in a
            // closed child no longer keep the parent dirty.
            _parent?.RemoveChild(this);
            Closed?.Invoke(this, EventArgs.Empty);
        }

        /// <inheritdoc />
        public void NavigateTo(NavigationInfo navigationInfo)
        {
            if (navigationInfo == null)
            {
                throw new ArgumentNullException(nameof(navigationInfo));
            }

            // The info is stamped with this context and, when it has no module name, this
            // context's module; it then replaces the current view, and earlier views are not kept.
            navigationInfo.NavigationContext = this;
            if (navigationInfo.ModuleName == null)
            {
                navigationInfo.ModuleName = ModuleName;
            }

            CurrentView = navigationInfo;
        }

        /// <inheritdoc />
        public INavigationContext CreateChildContext(string moduleName, string title)
        {
            // A null module name takes the parent's; the child is listed before it is returned, so
            // its dirty marks count toward this context at once.
            var child = new NavigationContext(moduleName ?? ModuleName, title, this);
            lock (_sync)
            {
                _children.Add(child);
            }

            return child;
        }

        /// <inheritdoc />
        public T GetNavigationParameter<T>()
        {
            // A parameter of another type, or no current view, gives default(T), such as 0 for
            // int.
            return CurrentView?.Parameter is T parameter ? parameter : default(T);
        }

        /// <inheritdoc />
        public object GetContextVariable(string key)
        {
            lock (_sync)
            {
                // The lookup ignores case; a null key is not looked up here but is still passed
                // up, ending in null at the top context.
                if (key != null && _variables.TryGetValue(key, out var value))
                {
                    return value;
                }
            }

            return _parent?.GetContextVariable(key);
        }

        /// <inheritdoc />
        public void SetContextVariable(string key, object value)
        {
            lock (_sync)
            {
                // Sets the value only on this context, where it hides a parent's variable with the
                // same key for this context and its children.
                _variables[key] = value;
            }
        }

        private void RemoveChild(NavigationContext child)
        {
            lock (_sync)
            {
                _children.Remove(child);
            }

            OnDirtyStateMayHaveChanged();
        }

        private void OnDirtyStateMayHaveChanged()
        {
            var isDirty = IsDirty;
            if (isDirty != _wasDirty)
            {
                _wasDirty = isDirty;
                IsDirtyChanged?.Invoke(this, EventArgs.Empty);
            }

            // The recheck continues up the chain whether or not this context's own state changed.
            _parent?.OnDirtyStateMayHaveChanged();
        }
    }
}
