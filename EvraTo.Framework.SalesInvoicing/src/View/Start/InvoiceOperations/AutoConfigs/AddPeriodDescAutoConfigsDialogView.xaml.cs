/*
 * A WPF user control whose code-behind does nothing except load its XAML layout at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.AutoConfigs
{
    /// <summary>
    /// Interaction logic for AddPeriodDescAutoConfigsDialogView.xaml
    /// </summary>
    public partial class AddPeriodDescAutoConfigsDialogView : UserControl
    {
        public AddPeriodDescAutoConfigsDialogView()
        {
            // Builds the visual tree from the XAML markup; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }

}
