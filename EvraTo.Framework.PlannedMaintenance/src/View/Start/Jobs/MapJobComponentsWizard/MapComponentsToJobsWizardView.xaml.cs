/*
 * Backs the wizard's user control, and does nothing beyond loading the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs.MapJobComponentsWizard
{
    public partial class MapComponentsToJobsWizardView : UserControl
    {
        public MapComponentsToJobsWizardView()
        {
						InitializeComponent();			
        }



	}
}
