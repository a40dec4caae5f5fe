/*
 * A WPF UserControl with no logic of its own; all of its content is defined in the XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.EmissionSources
{
    /// <summary>
    /// Interaction logic for AddEditEmissionSourceDetailsView.xaml
    /// </summary>
    public partial class AddEditEmissionSourceDetailsView : UserControl
    {
        public AddEditEmissionSourceDetailsView()
        {
            // Loads the XAML, so named elements stay null until this call.
            InitializeComponent();
        }
    }
}
