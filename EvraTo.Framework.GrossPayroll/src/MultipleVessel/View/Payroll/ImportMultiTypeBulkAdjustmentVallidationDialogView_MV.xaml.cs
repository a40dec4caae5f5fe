/*
 * Code-behind for a WPF user control whose only logic is building itself from its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ImportMultiTypeBulkAdjustmentVallidationDialogView_MV.xaml
    /// </summary>
    public partial class ImportMultiTypeBulkAdjustmentVallidationDialogView_MV : UserControl
    {
        public ImportMultiTypeBulkAdjustmentVallidationDialogView_MV()
        {
            // Loads the paired XAML into this instance.
            InitializeComponent();
        }
    }
}
