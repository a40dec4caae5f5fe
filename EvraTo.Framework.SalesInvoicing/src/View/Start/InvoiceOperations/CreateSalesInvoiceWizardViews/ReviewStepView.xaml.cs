/*
 * WPF user control whose layout lives in its paired XAML, loaded once on construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for ReviewStepView.xaml
    /// </summary>
    public partial class ReviewStepView : UserControl
    {
        #region Constructor

        public ReviewStepView()
        {
            // Builds the element tree from the XAML before the control is shown.
            InitializeComponent();
        }

        #endregion
    }
}
