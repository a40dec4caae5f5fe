/*
 * Code-behind for a WPF wizard-step user control whose content is defined only in XAML, with no
 * code-side behaviour.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.LubeOilConsumption
{
    /// <summary>
    /// Interaction logic for LubeOilSupplyOrderLineWizardStepView.xaml
    /// </summary>
    public partial class LubeOilSupplyOrderLineWizardStepView : UserControl
    {
        public LubeOilSupplyOrderLineWizardStepView()
        {
            // Instantiates the elements declared in this step's XAML so the wizard can display
            // them.
            InitializeComponent();
        }
    }
}
