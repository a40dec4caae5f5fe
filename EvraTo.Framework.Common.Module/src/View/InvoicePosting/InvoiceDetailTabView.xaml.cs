/*
 * Sets up the invoice detail tab: it loads the markup and common resources, creates its view
 * model, and binds that model's chat details and record navigation to two child controls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Resource.Controls.Helpers;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceDetailTabView.xaml
    /// </summary>
    public partial class InvoiceDetailTabView : UserControl
    {
        #region Constructor
        public InvoiceDetailTabView()
        {
            InitializeComponent();
            ModuleResourcer.AddCommonResource();
            this.DataContext = new InvoiceDetailTabViewModel();

            // Both child bindings read the view model assigned just above; if that assignment came
            // later, the as-cast would yield null and these lines would throw.
            VChatCreateControl.DataContext = (this.DataContext as InvoiceDetailTabViewModel).ChatDetails;

            VChatNavigationControl.DataContext = (this.DataContext as InvoiceDetailTabViewModel).RecordLevelNavigation;
        }
        #endregion

        #region Events

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Hands the clicked link's absolute URI to Process.Start.
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
        }

        #endregion
    }
}
