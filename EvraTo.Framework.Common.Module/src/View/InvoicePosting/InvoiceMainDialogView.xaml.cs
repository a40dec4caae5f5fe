/*
 * Code-behind for the invoice main dialog that loads its markup and gives the control a new main
 * dialog view model as its data context, with no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Resource.Controls.Helpers;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceMainDialogView.xaml
    /// </summary>
    public partial class InvoiceMainDialogView : System.Windows.Controls.UserControl
    {
        #region Constructor

        public InvoiceMainDialogView()
        {
            InitializeComponent();
            DataContext = new InvoiceMainDialogViewModel();
        }
        #endregion
    }
}
