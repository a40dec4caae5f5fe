using System.Windows.Controls;
namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// The group schedule tab of the invoice operation screen
    /// </summary>
    public partial class InvoiceOperationsGroupScheduleTabView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the InvoiceOperationsGroupScheduleTabView.
        /// </summary>
        public InvoiceOperationsGroupScheduleTabView()
        {
            // Loads the tab's XAML markup and connects its named elements. Until this runs, those
            // fields are null and the tab shows nothing.
            InitializeComponent();
        }

        #endregion
    }
}
