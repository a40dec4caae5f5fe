/*
 * Bare WPF user control; all content and behaviour come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for CrewTransactionDetailsDialogView.xaml
    /// </summary>
    public partial class CrewTransactionDetailsDialogView : UserControl
    {
        #region Constructor
        public CrewTransactionDetailsDialogView()
        {
            // Loads the markup; without it the control stays empty.
            InitializeComponent();
        }
        #endregion
    }
}
