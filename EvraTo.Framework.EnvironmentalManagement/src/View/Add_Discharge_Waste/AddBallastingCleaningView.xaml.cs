/*
 * Code-behind for a WPF user control whose only logic is loading the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste {
    /// <summary>
    /// Interaction logic for AddBallastingCleaningView.xaml
    /// </summary>
    public partial class AddBallastingCleaningView : UserControl
    {
        public AddBallastingCleaningView()
        {
            // Builds the elements declared in the XAML markup; without this call the control would
            // render empty.
            InitializeComponent();
        }
    }
}
