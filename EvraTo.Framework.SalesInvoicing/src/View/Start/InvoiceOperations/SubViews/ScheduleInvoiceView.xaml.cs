using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Schedule invoice view for generating a schedule for the selected customer
    /// </summary>
    public partial class ScheduleInvoiceView : UserControl
    {
        #region Construction

        /// <summary>
        /// Initialises a new instance of the ScheduleInvoiceView.
        /// </summary>
        public ScheduleInvoiceView()
        {
            // Loads the schedule view's XAML and assigns its named elements. Adding code above
            // this call would see them null.
            InitializeComponent();
        }

        #endregion
    }
}
