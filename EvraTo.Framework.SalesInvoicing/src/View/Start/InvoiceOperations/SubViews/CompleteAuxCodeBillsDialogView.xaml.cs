/*
 * A WPF user control whose layout and behaviour come from its XAML markup, with no logic of its
 * own in this code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SubViews
{
    /// <summary>
    /// Interaction logic for CompleteAuxCodeGenerateBillsDialogView.xaml
    /// </summary>
    public partial class CompleteAuxCodeBillsDialogView : UserControl
    {
        #region Public Constructors

        public CompleteAuxCodeBillsDialogView()
        {
            // Builds the elements declared in the XAML; named child controls stay null until this
            // call runs.
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
