using System;
using System.Windows;

namespace EvraTo.Framework.Common.DataServiceContracts.Common
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public static class Execute
    {
        /// <summary>
        /// Runs the action at once when already on the UI thread (or when there is no
        /// application), otherwise waits for the UI dispatcher to run it.
        /// </summary>
        public static void OnUIThread(Action action)
        {
            if (action == null)
            {
                return;
            }

            var dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
            if (dispatcher == null || dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }
    }
}
