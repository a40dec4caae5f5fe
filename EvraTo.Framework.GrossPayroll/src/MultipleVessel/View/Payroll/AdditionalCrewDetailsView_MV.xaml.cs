/*
 * Code-behind for a WPF user control whose content is defined wholly in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for AdditionalCrewDetailsView_MV.xaml
    /// </summary>
    public partial class AdditionalCrewDetailsView_MV : UserControl
    {
        public AdditionalCrewDetailsView_MV()
        {
            // Instantiates the markup's elements; omitting it leaves the control empty.
            InitializeComponent();
        }
    }
}
