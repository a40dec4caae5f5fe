/*
 * WPF user control defined by its paired XAML; construction just loads that markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateSalesInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for ScheduleStepView.xaml
    /// </summary>
    public partial class ScheduleStepView : UserControl
    {
        #region Constructor

        public ScheduleStepView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }

        #endregion
    }
}
