/*
 * The code-behind only constructs this WPF user control; its layout lives in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for EditCrewOpeningBalanceNavigationView.xaml
    /// </summary>
    public partial class EditCrewOpeningBalanceNavigationView : UserControl
    {
        #region Constructor
        public EditCrewOpeningBalanceNavigationView()
        {
            // Without this call, named elements from the markup stay null.
            InitializeComponent();
        }
        #endregion
    }
}
