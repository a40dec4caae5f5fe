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
    /// VNotificationView interaction logic
    /// </summary>
    public partial class VNotificationView : UserControl
    {
        #region Constructor
        /// <summary>
        ///  Initializes a new instance of the <see cref="VNotificationView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public VNotificationView(VNotificationViewModel viewModel)
        {
            ProviderFactory.Logging.Debug("Entered VNotificationView");
            InitializeComponent();
            // The browser binds against this view model, which is injected by the caller.
            DataContext = viewModel;
            // A PopUpHandler is attached here just as in the history view, so pop-ups from the
            // notification page are handled the same way. The browser exists only after
            // InitializeComponent.
            ChromiumWebBrowser.LifeSpanHandler = new PopUpHandler();
            ProviderFactory.Logging.Debug("Exited VNotificationView");
        }
        #endregion
    }
}
