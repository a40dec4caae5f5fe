/*
 * WPF user control with no code beyond construction; the XAML defines everything.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for DuplicateAllotmentDetailsDialogView.xaml
    /// </summary>
    public partial class DuplicateAllotmentDetailsDialogView : UserControl
    {
        #region Constructor
        public DuplicateAllotmentDetailsDialogView()
        {
            // Creates the child elements declared in the XAML.
            InitializeComponent();
        }
        #endregion
    }
}
