/*
 * Backs one wizard step's user control; its layout and any bindings live in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs.MapJobComponentsWizard
{
    /// <summary>
    /// Interaction logic for MapComponentsWizardStepView.xaml
    /// </summary>
    public partial class MapComponentsWizardStepView : UserControl
    {
        public MapComponentsWizardStepView()
        {
            // Named elements declared in XAML exist only after this call.
            InitializeComponent();
        }
    }
}
