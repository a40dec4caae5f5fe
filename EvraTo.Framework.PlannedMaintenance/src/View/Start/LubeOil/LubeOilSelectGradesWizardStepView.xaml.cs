/*
 * Code-behind for a WPF user control that holds no logic of its own and only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilSelectGradesWizardStepView.xaml
    /// </summary>
    public partial class LubeOilSelectGradesWizardStepView : UserControl
    {
        public LubeOilSelectGradesWizardStepView()
        {
            // Loads the XAML markup; any constructor code added later should follow this call so
            // named elements exist.
            InitializeComponent();
        }
    }
}
