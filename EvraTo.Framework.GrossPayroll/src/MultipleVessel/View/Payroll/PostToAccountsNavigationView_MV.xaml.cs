/*
 * Code-behind for a WPF user control; the constructor only builds the visual tree from the
 * matching XAML.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for PostToAccountsNavigationView_MV.xaml
    /// </summary>
    public partial class PostToAccountsNavigationView_MV : System.Windows.Controls.UserControl
    {
        public PostToAccountsNavigationView_MV()
        {
            InitializeComponent();
        }
    }
}
