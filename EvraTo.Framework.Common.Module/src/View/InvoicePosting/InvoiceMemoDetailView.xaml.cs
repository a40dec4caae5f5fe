/*
 * Builds the invoice memo detail view by loading its markup, registering common resources and
 * binding a new memo detail view model.
 */
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.InvoicePosting;
using EvraTo.Framework.Resource.Controls.Helpers;

namespace EvraTo.Framework.Common.Module.View.InvoicePosting
{
    /// <summary>
    /// Interaction logic for InvoiceMemoDetailView.xaml
    /// </summary>
    public partial class InvoiceMemoDetailView : UserControl
    {
        #region Constructor

        public InvoiceMemoDetailView()
        {
            InitializeComponent();
            ModuleResourcer.AddCommonResource();
            DataContext = new InvoiceMemoDetailViewModel();
            // Merging into this control's own Resources lets lookups from the control and its
            // children resolve the common entries.
            Resources.MergedDictionaries.Add(ModuleResourcer.GetCommonResource());
        }
        #endregion
    }
}
