#region Namespaces
using System.Diagnostics;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.VNotification;
using EvraTo.Framework.Resource.Controls;
#endregion
namespace EvraTo.Framework.Common.Module.View.VNotification
{
    /// <summary>
    /// VNotificationHistoryView interaction logic
    /// </summary>
    public partial class VNotificationHistoryView : UserControl
    {
        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="VNotificationHistoryView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public VNotificationHistoryView(VNotificationHistoryViewModel viewModel)
        {
            ProviderFactory.Logging.Debug("Entered VNotificationHistoryView");
            InitializeComponent();
            // DataContext is set before the handler is attached, so bindings on the browser
            // resolve against this view model.
            DataContext = viewModel;
            // The pop-up handler is attached to the browser created by InitializeComponent, so it
            // has to come after that call. It replaces the browser's default LifeSpanHandler for
            // pop-ups opened from the history page.
            ChromiumWebBrowser.LifeSpanHandler = new PopUpHandler();
            ProviderFactory.Logging.Debug("Exited VNotificationHistoryView");
        }
        #endregion
    }
}
