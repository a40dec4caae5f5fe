/*
 * Code-behind for a WPF user control; the constructor only loads the layout from XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AllotmentErrorTabView_MV.xaml
    /// </summary>
    public partial class AllotmentErrorTabView_MV : UserControl
    {
        public AllotmentErrorTabView_MV()
        {
            // Creates the XAML-declared elements; without it the control renders nothing.
            InitializeComponent();
        }
    }
}
