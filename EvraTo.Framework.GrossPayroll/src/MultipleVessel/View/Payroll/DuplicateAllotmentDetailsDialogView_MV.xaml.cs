/*
 * Dialog-style WPF user control whose code-behind only loads its XAML, leaving the content to the
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for DuplicateAllotmentDetailsDialogView_MV.xaml
    /// </summary>
    public partial class DuplicateAllotmentDetailsDialogView_MV : UserControl
    {
        public DuplicateAllotmentDetailsDialogView_MV()
        {
            // Loads the XAML tree; code added to this constructor that reads named elements must
            // follow this call.
            InitializeComponent();
        }
    }
}
