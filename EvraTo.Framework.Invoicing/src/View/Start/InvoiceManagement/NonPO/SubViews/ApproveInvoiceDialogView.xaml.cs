using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.NonPO.SubViews
{
    /// <summary>
    /// Interaction logic for ApproveInvoiceDialogView.xaml
    /// </summary>
    public partial class ApproveInvoiceDialogView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ApproveInvoiceDialogView"/> class.
        /// </summary>
        public ApproveInvoiceDialogView()
        {
            // Loads the XAML so the grid, its selection behavior and the count text blocks exist;
            // the total, successful and failed values are blank until something fills them.
            InitializeComponent();
        }
        #endregion
    }
}
