/*
 * A plain WPF user control whose visual content is all declared in the matching XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for BulkAdjustmentNavigationDilogView_MV.xaml
    /// </summary>
    public partial class BulkAdjustmentNavigationDilogView_MV : UserControl
    {
        public BulkAdjustmentNavigationDilogView_MV()
        {
            // This must run before any element named in the XAML is used.
            InitializeComponent();
        }
    }
}
