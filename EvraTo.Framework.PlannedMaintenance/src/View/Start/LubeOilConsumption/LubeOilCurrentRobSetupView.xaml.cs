/*
 * Code-behind for a XAML-defined WPF user control; the class only connects the markup to the
 * generated initialization code.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilCurrentRobSetupView.xaml
    /// </summary>
    public partial class LubeOilCurrentRobSetupView : UserControl
    {
        public LubeOilCurrentRobSetupView()
        {
            // Creates the visual tree declared in the matching XAML file, including any bindings
            // set there.
            InitializeComponent();
        }
    }
}
