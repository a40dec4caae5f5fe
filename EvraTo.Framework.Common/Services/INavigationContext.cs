using System;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Placeholder for the navigation context (written with the infrastructure): the members the view models use.
    /// </summary>
    public interface INavigationContext
    {
        string ID { get; }

        INavigationContext ParentNavigationContext { get; }

        bool IsDirty { get; }

        bool IsBusy { get; }

        event EventHandler IsDirtyChanged;

        event EventHandler IsBusyChanged;

        void AddIsDirty(string id);

        void RemoveIsDirty(string id);

        void ClearIsDirty();

        void AddIsBusy();

        void RemoveIsBusy();

        void ClearIsBusy();
    }
}
