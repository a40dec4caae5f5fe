/*
 * Plain WPF user control in which everything it shows is declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for AllotmentErrorTabView.xaml
    /// </summary>
    public partial class AllotmentErrorTabView : UserControl
    {
        public AllotmentErrorTabView()
        {
            // Without this call the markup is never applied, leaving an empty control.
            InitializeComponent();
        }
    }
}
