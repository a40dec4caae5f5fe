/*
 * Code-behind for a user control that takes its view model through the constructor, loads its
 * markup and sets the save button's caption. It then gives that same view model to the control and
 * to one named grid.
 */
#region Namespaces
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.Provider;
using EvraTo.Framework.Common.Module.ViewModel.Voyage.PortCall;
using SD.LLBLGen.Pro.ORMSupportClasses;
using GalaSoft.MvvmLight.Messaging;
#endregion
namespace EvraTo.Framework.Common.Module.View.Voyage.PortCall
{
    public partial class PortCallAgentsDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PortCallAgentsDetailsView" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public PortCallAgentsDetailsView(EvraTo.Framework.Common.Module.ViewModel.Voyage.PortCall.PortCallAgentsDetailsViewModel viewModel)
        {
            ProviderFactory.Logging.Debug("Entered PortCallAgentsDetailsView()");
            InitializeComponent();
            // This must follow InitializeComponent, because ButtonSave exists only once the markup
            // has loaded. The caption comes from a resource lookup keyed by a shared constant.
            ButtonSave.Content = VResourceHelper.GetResourceValue(VConstants.SAVE_BUTTON);
            DataContext = viewModel;
            EvraTo.Framework.Common.View.Shell.SetViewModel(GridAdvancedNotification, viewModel);
            ProviderFactory.Logging.Debug("Exited PortCallAgentsDetailsView()");
        }
        #endregion
    }
}
