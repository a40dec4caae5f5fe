namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    using EvraTo.Framework.Resource.Controls;

    /// <summary>
    /// Interaction logic for CompleteAuxCodeDialogView.xaml
    /// </summary>
    public partial class CompleteAuxCodeDialogView : UserControl
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="CompleteAuxCodeDialogView" /> class
        /// </summary>
        public CompleteAuxCodeDialogView()
        {
            // InitializeComponent must run first, because it creates BusyIndicatorMain,
            // GridViewAuxCodes and the Save and Cancel buttons that later code refers to by name.
            this.InitializeComponent();
        }

        #endregion
    }
}
