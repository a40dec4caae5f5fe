namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateMasterInvoiceScheduleDialogView.xaml
    /// </summary>
    public partial class CreateMasterInvoiceScheduleDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateMasterInvoiceScheduleDialogView" /> class
        /// </summary>
        public CreateMasterInvoiceScheduleDialogView()
        {
            // InitializeComponent creates the busy indicator and the Save and Cancel buttons.
            // Before this call those named fields are null, so later setup has to follow it.
            this.InitializeComponent();
        }

        #endregion
    }
}
