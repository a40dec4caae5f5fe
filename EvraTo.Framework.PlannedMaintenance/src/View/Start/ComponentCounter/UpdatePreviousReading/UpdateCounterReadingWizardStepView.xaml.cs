/*
 * WPF user control code-behind with no logic of its own; all visuals and bindings come from the
 * paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// Interaction logic for UpdateCounterReadingWizardStepView.xaml
    /// </summary>
    public partial class UpdateCounterReadingWizardStepView : UserControl
    {
        public UpdateCounterReadingWizardStepView()
        {
            // Builds the XAML-declared children so they exist once construction returns.
            this.InitializeComponent();
        }
    }
}
