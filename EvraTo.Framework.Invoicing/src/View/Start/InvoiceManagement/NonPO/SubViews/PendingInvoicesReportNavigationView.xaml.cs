using System.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    /// <summary>
    /// Interaction logic for PendingInvoicesReportNavigationView.xaml
    /// </summary>
    public partial class PendingInvoicesReportNavigationView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingInvoicesReportNavigationView"/> class.
        /// </summary>
        public PendingInvoicesReportNavigationView()
        {
            // Builds the named elements from the XAML, so fields such as ComboBoxTypeList and
            // LookupControlVessel stay null until this call returns and must not be touched
            // earlier.
            InitializeComponent();
        }
        #endregion
    }
}
