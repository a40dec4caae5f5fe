/*
 * Holds a reference to a WPF control that is set after the provider is created, so view-model code
 * can wait for it and act on it. GetNewProvider builds a provider with a completion callback and a
 * signal. SetInstance stores the control, attaches every registered behavior handler, raises
 * property change, runs the callback and signals waiters. The extension methods await that signal
 * through IsControlLoadedAsync, or wrap the control in a single-use grid or editable-content
 * provider. Cleanup detaches and drops the handlers, the control, the callback and the signal.
 */
using GalaSoft.MvvmLight;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    public partial class ControlInstanceProvider : ObservableObject, IControlInstanceProvider, ICleanup
    {
        /// <summary>
        /// Callback run after each SetInstance; it is assigned only in GetNewProvider and cleared
        /// by Cleanup.
        /// </summary>
        private Action _instanceChanged = null;
        /// <summary>
        /// Signal that WaitForInstanceAsync awaits while no instance is set; it is created only in
        /// GetNewProvider and disposed by Cleanup.
        /// </summary>
        private AsyncSignal<bool> _asyncSignal = null;
        /// <summary>
        /// Keyed by the concrete handler type, so each handler type has at most one instance per
        /// provider.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<Type, IBehaviorHandler> _behaviorHandlers = new System.Collections.Generic.Dictionary<Type, IBehaviorHandler>();

        protected object _instance = null;
        protected bool _isDisposed = false;

        public object Instance => _instance;

        public bool IsDisposed => _isDisposed;

        /// <summary>
        /// A provider with no control yet; instanceChanged runs each time a control instance is set,
        /// and WaitForInstanceAsync completes once the first one is.
        /// </summary>
        public static IControlInstanceProvider GetNewProvider(Action instanceChanged = null)
        {
            var provider = new ControlInstanceProvider();
            provider._instanceChanged = instanceChanged;
            provider._asyncSignal = new AsyncSignal<bool>();
            return provider;
        }
        
        /// <summary>
        /// Handlers are attached before listeners are notified, so code woken by the callback or
        /// the signal finds the handlers already bound to the new control.
        /// </summary>
        public void SetInstance(object instance)
        {
            _instance=instance;

            //set Instance to behaviour handlers
            foreach(var handler in _behaviorHandlers.Values)
            {
                handler.Attach(instance);
            }

            RaisePropertyChanged(() => Instance);
            _instanceChanged?.Invoke();
            
            // Notify that instance has been set
            _asyncSignal?.Signal(true);
        }

        /// <summary>
        /// Creates the handler on first request and caches it. A handler created after SetInstance
        /// is attached at once, and one created before is attached later by SetInstance, so either
        /// order ends with the handler bound.
        /// </summary>
        public THandler GetBehaviorHandler<THandler>()
           where THandler : class, IBehaviorHandler, new()
        {
            var type = typeof(THandler);

            if (!_behaviorHandlers.TryGetValue(type, out var handler))
            {
                handler = new THandler();
                _behaviorHandlers[type] = handler;

                //if instance is already set then attach to handler
                if (_instance != null)
                {
                    handler.Attach(_instance);
                }
            }

            return (THandler)handler;
        }

        /// <summary>
        /// Returns null when no instance is set or the instance is not a T.
        /// </summary>
        public T CastInstanceAs<T>() where T : System.Windows.FrameworkElement => CanCastInstanceTo<T>() ? (T)_instance : default(T);

        internal bool CanCastInstanceTo<T>()
            where T : System.Windows.FrameworkElement => _instance != null && _instance is T;

        /// <summary>
        /// wait until control's instance gets set 
        /// </summary>
        /// <returns></returns>
        public Task WaitForInstanceAsync() => _instance != null ? Task.CompletedTask : _asyncSignal.WaitAsync();

        /// <summary>
        /// _isDisposed is set first so IsControlLoadedAsync reports false from here on. Each
        /// handler is detached before its own Cleanup runs, and the collection is emptied
        /// afterwards.
        /// </summary>
        public void Cleanup()
        {
            _isDisposed = true;
            
            _instanceChanged = null;
            _instance = null;
            
            //cleanup all behaviour handlers
            foreach (var handler in _behaviorHandlers.Values)
            {
                handler.Detach();
                handler.Cleanup();
            }
            _behaviorHandlers.Clear();
            
            // Dispose async signal
            if (_asyncSignal != null)
            {
                _asyncSignal.Dispose();
                _asyncSignal = null;
            }
        }
    }

    public static class ControlInstanceProviderExtension
    {
        /// <summary>
        /// Returns false for a null provider, a disposed one, or when waiting throws, because the
        /// empty catch keeps the initial false.
        /// </summary>
        public static async Task<bool> IsControlLoadedAsync(this IControlInstanceProvider controlInstance)
        {
            bool isReadyForUse = false;

            if (controlInstance == null) return isReadyForUse;
            // The assignment inside the condition stores the readiness check and returns early
            // when the control is already usable.
            if (isReadyForUse = !controlInstance.IsDisposed && controlInstance.Instance != null) return isReadyForUse;

            try
            {
                await controlInstance.WaitForInstanceAsync();
                // Readiness is checked again after the wait, because the provider may have been
                // cleaned up meanwhile.
                isReadyForUse = !controlInstance.IsDisposed && controlInstance.Instance != null;
            }
            catch { }

            return isReadyForUse;
        }

        /// <summary>
        /// Throws when the provider is not a ControlInstanceProvider or its control is missing or
        /// not a RadGridView. Each call returns a new GridViewDataProvider, which serves one
        /// operation.
        /// </summary>
        public static GridViewDataProvider AsGridView(this IControlInstanceProvider controlInstance)
        {
            if (controlInstance != null && controlInstance is ControlInstanceProvider instanceProvider && instanceProvider.CanCastInstanceTo<Telerik.Windows.Controls.RadGridView>())
                return new GridViewDataProvider(instanceProvider.CastInstanceAs<Telerik.Windows.Controls.RadGridView>());

            throw new Exception("Not valid Control Instance Provider for GridView");
        }

        /// <summary>
        /// Follows the same rules as AsGridView, but for an EditableContentControl.
        /// </summary>
        public static EditableContentControlProvider AsEditableContentControl(this IControlInstanceProvider controlInstance)
        {
            if (controlInstance != null && controlInstance is ControlInstanceProvider instanceProvider && instanceProvider.CanCastInstanceTo<EvraTo.Framework.Resource.Controls.EditableContentControl>())
                return new EditableContentControlProvider(instanceProvider.CastInstanceAs<EvraTo.Framework.Resource.Controls.EditableContentControl>());

            throw new Exception("Not valid Control Instance Provider for EditableContentControl");
        }
    }
}
