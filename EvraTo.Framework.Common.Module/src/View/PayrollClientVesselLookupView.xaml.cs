/*
 * Code-behind for a WPF user control; everything it shows is declared in markup loaded here.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PayrollClientVesselLookupView.xaml
    /// </summary>
    public partial class PayrollClientVesselLookupView : UserControl
    {       
        public PayrollClientVesselLookupView()
        {
            // Parses the markup and connects its named elements before use.
            InitializeComponent();
        }
    }
}
