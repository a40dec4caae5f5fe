/*
 * WPF user control whose code-behind adds nothing beyond loading its markup.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for RequestFundPaycenterNavigationView_MV.xaml
    /// </summary>
    public partial class RequestFundPaycenterNavigationView_MV : System.Windows.Controls.UserControl
    {
        public RequestFundPaycenterNavigationView_MV()
        {
            // Must come first in the constructor, since fields for named XAML elements stay unset
            // until this call returns.
            InitializeComponent();
        }
    }
}
