using System;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// The context a view is opened in: a tab of the shell or a dialog opened from another context.
    /// It tracks unsaved changes and busy work of the views in it and knows its parent context.
    /// </summary>
    public interface INavigationContext
    {
        /// <summary>
        /// Gets the identifier of the context.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the module the context was opened for.
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        /// Gets the title of the main view of the context.
        /// </summary>
        string MainViewMainTitle { get; }

        /// <summary>
        /// Gets the context this one was opened from, or null for a top-level context.
        /// </summary>
        INavigationContext ParentNavigationContext { get; }

        /// <summary>
        /// Gets the view shown in the context.
        /// </summary>
        NavigationInfo CurrentView { get; }

        /// <summary>
        /// Gets the view model of the current view, which describes the page shown (its page source).
        /// </summary>
        EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel PageSourceDetails { get; }

        /// <summary>
        /// Gets whether the context or a child context holds unsaved changes.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets whether work is running in the context.
        /// </summary>
        bool IsBusy { get; }

        /// <summary>
        /// Raised when <see cref="IsDirty"/> changes.
        /// </summary>
        event EventHandler IsDirtyChanged;

        /// <summary>
        /// Raised when <see cref="IsBusy"/> changes.
        /// </summary>
        event EventHandler IsBusyChanged;

        /// <summary>
        /// Raised when the context becomes the active one.
        /// </summary>
        event EventHandler Activated;

        /// <summary>
        /// Raised after the context is closed.
        /// </summary>
        event EventHandler Closed;

        /// <summary>
        /// Marks the context dirty on behalf of <paramref name="source"/>.
        /// </summary>
        void AddIsDirty(object source = null);

        /// <summary>
        /// Removes the dirty mark that <paramref name="source"/> added.
        /// </summary>
        void RemoveIsDirty(object source = null);

        /// <summary>
        /// Clears every dirty mark of the context and its children.
        /// </summary>
        void ClearIsDirty();

        /// <summary>
        /// Starts a unit of busy work and returns the number running.
        /// </summary>
        int AddIsBusy();

        /// <summary>
        /// Ends a unit of busy work.
        /// </summary>
        void RemoveIsBusy();

        /// <summary>
        /// Ends all busy work.
        /// </summary>
        void ClearIsBusy();

        /// <summary>
        /// Makes the context the active one.
        /// </summary>
        void Activate();

        /// <summary>
        /// Closes the context and its children.
        /// </summary>
        void Close();

        /// <summary>
        /// Shows <paramref name="navigationInfo"/> as the current view of the context.
        /// </summary>
        void NavigateTo(NavigationInfo navigationInfo);

        /// <summary>
        /// Creates a context opened from this one (for a dialog or a sub view).
        /// </summary>
        INavigationContext CreateChildContext(string moduleName, string title);

        /// <summary>
        /// Gets the parameter the current view was opened with, as <typeparamref name="T"/> (or the default).
        /// </summary>
        T GetNavigationParameter<T>();

        /// <summary>
        /// Gets a value stored in the context (or, failing that, in a parent), or null.
        /// </summary>
        object GetContextVariable(string key);

        /// <summary>
        /// Stores a value in the context.
        /// </summary>
        void SetContextVariable(string key, object value);
    }
}
