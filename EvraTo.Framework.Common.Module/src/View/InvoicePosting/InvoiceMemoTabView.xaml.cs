/*
 * Builds the invoice memo tab by loading its markup, registering the common module resources and
 * binding a new memo tab view model as the data context.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Resource.Controls.Helpers;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceMemoTabView.xaml
    /// </summary>
    public partial class InvoiceMemoTabView : UserControl
    {
        #region Constructor
        public InvoiceMemoTabView()
        {
            InitializeComponent();
            ModuleResourcer.AddCommonResource();
            DataContext = new InvoiceMemoTabViewModel();
        }
        #endregion
    }
}
