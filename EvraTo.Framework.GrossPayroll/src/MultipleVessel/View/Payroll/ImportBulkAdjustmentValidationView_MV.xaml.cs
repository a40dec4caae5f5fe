/*
 * WPF user control that adds no logic of its own; its layout and content come from the matching
 * XAML.
 */
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ImportBulkAdjustmentValidationView_MV.xaml
    /// </summary>
    public partial class ImportBulkAdjustmentValidationView_MV : UserControl
    {
        public ImportBulkAdjustmentValidationView_MV()
        {
            // Loads the XAML-defined elements into this control; without this call the control
            // would show nothing.
            InitializeComponent();
        }
    }
}
