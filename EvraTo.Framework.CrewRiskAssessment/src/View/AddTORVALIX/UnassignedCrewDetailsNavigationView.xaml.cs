/*
 * WPF user control for navigation; its visual content and layout are declared wholly in the paired
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for UnassignedCrewDetailsNavigationView.xaml
    /// </summary>
    public partial class UnassignedCrewDetailsNavigationView : UserControl
    {
        public UnassignedCrewDetailsNavigationView()
        {
            // Loads the XAML; named elements stay null if this call is skipped.
            this.InitializeComponent();
        }
    }
}
