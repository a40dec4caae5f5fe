/*
 * WPF user control code-behind with no behavior beyond loading its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for RequestFundPaycenterNavigationView.xaml
    /// </summary>
    public partial class RequestFundPaycenterNavigationView : UserControl
    {
        public RequestFundPaycenterNavigationView()
        {
            // Without this call the control's XAML content is never loaded.
            InitializeComponent();
        }
    }
}
