/*
 * Loads LubeOilMapGradesWizardView's markup in its constructor and nothing more, so the class adds
 * no state or behaviour of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOil
{
    /// <summary>
    /// Interaction logic for LubeOilMapGradesWizardView.xaml
    /// </summary>
    public partial class LubeOilMapGradesWizardView : UserControl
    {
        public LubeOilMapGradesWizardView()
        {
            InitializeComponent();
        }
    }
}
