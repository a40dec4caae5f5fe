/*
 * Code-behind for a WPF user control whose content is defined entirely in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ComponentCounter.UpdatePreviousReading
{
    /// <summary>
    /// Interaction logic for RecentWorkOrderHistoryWizardStepView.xaml
    /// </summary>
    public partial class RecentWorkOrderHistoryWizardStepView : UserControl
    {
        public RecentWorkOrderHistoryWizardStepView()
        {
            // Loads the generated XAML tree; without this call the control stays empty.
            this.InitializeComponent();
        }
    }
}
