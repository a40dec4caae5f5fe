/*
 * Code-behind for a WPF user control whose content is declared in markup and loaded on
 * construction.
 */
using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for PayrollAllVesselLookupView.xaml
    /// </summary>
    public partial class PayrollAllVesselLookupView : UserControl
    {        
        public PayrollAllVesselLookupView()
        {
            // Loads the markup; named elements are unusable before this returns.
            InitializeComponent();   
        }        
    }
}
