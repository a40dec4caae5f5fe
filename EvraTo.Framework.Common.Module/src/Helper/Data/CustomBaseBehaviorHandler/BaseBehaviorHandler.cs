/*
 * Base for handlers bound to a control of type T, keeping at most one control attached and calling
 * OnDetach for each OnAttach. Attach first detaches any current control, and Cleanup also
 * detaches.
 */
using GalaSoft.MvvmLight;
using System.Windows;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;

namespace EvraTo.Framework.Common.Module.Helper.Data.CustomBaseBehaviorHandler
{
    public abstract partial class BaseBehaviorHandler<T> : IBehaviorHandler, ICleanup where T : class
    {
        /// <summary>
        /// The control the handler is attached to, or null.
        /// </summary>
        protected T Control { get; private set; }

        protected abstract void OnAttach(T control);
        protected abstract void OnDetach(T control);
        public void Attach(object controlInstance)
        {
            Detach();
            // An object that is not a T leaves Control null, so OnAttach is skipped.
            Control = controlInstance as T;
            if (Control != null)
                OnAttach(Control);
        }
        public void Detach()
        {
            if (Control == null)
                return;
            OnDetach(Control);
            this.Control = null;
        }

        /// <summary>
        /// Detaches from the control.
        /// </summary>
        public virtual void Cleanup()
        {
            Detach();
        }
    }
}
