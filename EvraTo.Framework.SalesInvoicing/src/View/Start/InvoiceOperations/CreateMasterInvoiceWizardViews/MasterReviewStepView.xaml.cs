/*
 * A user control whose code-behind only loads its XAML-defined content through InitializeComponent
 * and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.CreateMasterInvoiceWizardViews
{
    /// <summary>
    /// Interaction logic for MasterReviewStepView.xaml
    /// </summary>
    public partial class MasterReviewStepView : UserControl
    {
        public MasterReviewStepView()
        {
            InitializeComponent();
        }
    }
}
