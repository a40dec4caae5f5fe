/*
 * WPF user control whose whole appearance comes from its XAML; the code here only loads that
 * markup.
 */
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ImportDuplicateBulkAdjustmentDialogView_MV.xaml
    /// </summary>
    public partial class ImportDuplicateBulkAdjustmentDialogView_MV : UserControl
    {
        public ImportDuplicateBulkAdjustmentDialogView_MV()
        {
            // Builds the visual tree from the XAML half of this partial class, so it must run
            // first.
            InitializeComponent();
        }
    }
}
