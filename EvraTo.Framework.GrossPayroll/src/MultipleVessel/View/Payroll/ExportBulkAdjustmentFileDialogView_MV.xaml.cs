/*
 * Code-behind for a WPF user control whose content is declared entirely in its paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ExportBulkAdjustmentFileDialogView_MV.xaml
    /// </summary>
    public partial class ExportBulkAdjustmentFileDialogView_MV : UserControl
    {
        public ExportBulkAdjustmentFileDialogView_MV()
        {
            // Loads the markup into this instance so its named elements and bindings exist once
            // construction ends.
            InitializeComponent();
        }
    }
}
